using UnityEngine;

/// <summary>
/// HitAndRun bound to Level2: its damage bar and its Loss.
/// </summary>
public class HitAndRun2 : HitAndRun {
	protected override void BindLevel()
	{
		Level2 level = FindObjectOfType<Level2>();
		damageBar = level.damageBar;
		loss = level.Loss;
	}
}
