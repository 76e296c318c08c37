using UnityEngine;

/// <summary>
/// HitAndRun bound to Level4: its damage bar and its Loss.
/// </summary>
public class HitAndRun4 : HitAndRun {
	protected override void BindLevel()
	{
		Level4 level = FindObjectOfType<Level4>();
		damageBar = level.damageBar;
		loss = level.Loss;
	}
}
