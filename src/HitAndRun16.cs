using UnityEngine;

/// <summary>
/// HitAndRun bound to Level16: its damage bar and its Loss.
/// </summary>
public class HitAndRun16 : HitAndRun {
	protected override void BindLevel()
	{
		Level16 level = FindObjectOfType<Level16>();
		damageBar = level.damageBar;
		loss = level.Loss;
	}
}
