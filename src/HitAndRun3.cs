using UnityEngine;

/// <summary>
/// HitAndRun bound to Level3: its damage bar and its Loss.
/// </summary>
public class HitAndRun3 : HitAndRun {
	protected override void BindLevel()
	{
		Level3 level = FindObjectOfType<Level3>();
		damageBar = level.damageBar;
		loss = level.Loss;
	}
}
