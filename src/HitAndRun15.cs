using UnityEngine;

/// <summary>
/// HitAndRun bound to Level15: its damage bar and its Loss.
/// </summary>
public class HitAndRun15 : HitAndRun {
	protected override void BindLevel()
	{
		Level15 level = FindObjectOfType<Level15>();
		damageBar = level.damageBar;
		loss = level.Loss;
	}
}
