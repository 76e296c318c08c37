using UnityEngine;

/// <summary>
/// HitAndRun bound to Level14: its damage bar and its Loss.
/// </summary>
public class HitAndRun14 : HitAndRun {
	protected override void BindLevel()
	{
		Level14 level = FindObjectOfType<Level14>();
		damageBar = level.damageBar;
		loss = level.Loss;
	}
}
