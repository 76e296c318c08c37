using UnityEngine;

/// <summary>
/// HitAndRun bound to Level8: its damage bar and its Loss.
/// </summary>
public class HitAndRun8 : HitAndRun {
	protected override void BindLevel()
	{
		Level8 level = FindObjectOfType<Level8>();
		damageBar = level.damageBar;
		loss = level.Loss;
	}
}
