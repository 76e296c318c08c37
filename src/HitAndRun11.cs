using UnityEngine;

/// <summary>
/// HitAndRun bound to Level11: its damage bar and its Loss.
/// </summary>
public class HitAndRun11 : HitAndRun {
	protected override void BindLevel()
	{
		Level11 level = FindObjectOfType<Level11>();
		damageBar = level.damageBar;
		loss = level.Loss;
	}
}
