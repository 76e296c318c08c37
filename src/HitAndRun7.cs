using UnityEngine;

/// <summary>
/// HitAndRun bound to Level7: its damage bar and its Loss.
/// </summary>
public class HitAndRun7 : HitAndRun {
	protected override void BindLevel()
	{
		Level7 level = FindObjectOfType<Level7>();
		damageBar = level.damageBar;
		loss = level.Loss;
	}
}
