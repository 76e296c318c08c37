using UnityEngine;

/// <summary>
/// HitAndRun bound to Level10: its damage bar and its Loss.
/// </summary>
public class HitAndRun10 : HitAndRun {
	protected override void BindLevel()
	{
		Level10 level = FindObjectOfType<Level10>();
		damageBar = level.damageBar;
		loss = level.Loss;
	}
}
