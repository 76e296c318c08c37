using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Damage of the player's car; Level1 adds it to the car it spawns, and HitAndRun2 .. HitAndRun16
/// bind it to their own level. Each hit takes a step off, saved under the key the level's Awake put
/// in "DamagePP"; a wrecked car sets "FullyDamage" to 0 and the level's Loss is called. Only the car
/// named "myplayer" takes damage, so a race's cloned rival stays inert, and none while "UnRepair" is 1.
/// </summary>
public class HitAndRun : MonoBehaviour {
	public bool slowMotionON;

	protected Image damageBar;
	protected System.Action loss;

	// Damage per hit: eight hits wreck a sound car.
	private float damagePerHit = 0.125f;
	private float damage;
	private string damageKey;

	void Start () {
		if(gameObject.name != "myplayer")
		{
			return;
		}
		BindLevel();
		damageKey = PlayerPrefs.GetString("DamagePP");
		damage = PlayerPrefs.GetFloat(damageKey, 1f);
		damageBar.fillAmount = damage;
		PlayerPrefs.SetInt("FullyDamage", damage > 0 ? 1 : 0);
	}

	protected virtual void BindLevel()
	{
		Level1 level = FindObjectOfType<Level1>();
		damageBar = level.damageBar;
		loss = level.Loss;
	}

	void OnCollisionEnter(Collision collision)
	{
		if(gameObject.name != "myplayer" || damage <= 0 || PlayerPrefs.GetInt("UnRepair") == 1)
		{
			return;
		}
		damage = Mathf.Max(0, damage - damagePerHit);
		damageBar.fillAmount = damage;
		PlayerPrefs.SetFloat(damageKey, damage);
		if(damage <= 0)
		{
			PlayerPrefs.SetInt("FullyDamage", 0);
			loss();
		}
	}
}
