using UnityEngine;

/// <summary>
/// HitAndRun bound to Level12: its damage bar and its Loss.
/// </summary>
public class HitAndRun12 : HitAndRun {
	protected override void BindLevel()
	{
		Level12 level = FindObjectOfType<Level12>();
		damageBar = level.damageBar;
		loss = level.Loss;
	}
}
