using UnityEngine;

/// <summary>
/// HitAndRun bound to Level5: its damage bar and its Loss.
/// </summary>
public class HitAndRun5 : HitAndRun {
	protected override void BindLevel()
	{
		Level5 level = FindObjectOfType<Level5>();
		damageBar = level.damageBar;
		loss = level.Loss;
	}
}
