using UnityEngine;

/// <summary>
/// HitAndRun bound to Level6: its damage bar and its Loss.
/// </summary>
public class HitAndRun6 : HitAndRun {
	protected override void BindLevel()
	{
		Level6 level = FindObjectOfType<Level6>();
		damageBar = level.damageBar;
		loss = level.Loss;
	}
}
