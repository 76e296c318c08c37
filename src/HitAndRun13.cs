using UnityEngine;

/// <summary>
/// HitAndRun bound to Level13: its damage bar and its Loss.
/// </summary>
public class HitAndRun13 : HitAndRun {
	protected override void BindLevel()
	{
		Level13 level = FindObjectOfType<Level13>();
		damageBar = level.damageBar;
		loss = level.Loss;
	}
}
