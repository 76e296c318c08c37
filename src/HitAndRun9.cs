using UnityEngine;

/// <summary>
/// HitAndRun bound to Level9: its damage bar and its Loss.
/// </summary>
public class HitAndRun9 : HitAndRun {
	protected override void BindLevel()
	{
		Level9 level = FindObjectOfType<Level9>();
		damageBar = level.damageBar;
		loss = level.Loss;
	}
}
