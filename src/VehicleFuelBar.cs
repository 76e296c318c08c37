using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mission's fuel bar. The car named "myplayer" uses fuel for the distance it moves, saved under
/// the key the level's Awake put in "FuelPP"; an empty tank sets "OutOfFuel" to 0, and the level's
/// Update ends the mission when the bar reads 0. Nothing is used while "UnFuel" is 1.
/// </summary>
public class VehicleFuelBar : MonoBehaviour {
	public Image verticle;

	// Fuel used per unit of distance: a full tank lasts 1000 units.
	private float fuelPerUnit = 0.001f;
	private float fuel;
	private string fuelKey;
	private GameObject playerCar;
	private Vector3 lastPosition;

	void Start () {
		fuelKey = PlayerPrefs.GetString("FuelPP");
		fuel = PlayerPrefs.GetFloat(fuelKey, 1f);
		verticle.fillAmount = fuel;
		PlayerPrefs.SetInt("OutOfFuel", fuel > 0 ? 1 : 0);
	}

	void Update () {
		if(playerCar == null)
		{
			playerCar = GameObject.Find("myplayer");
			if(playerCar != null)
			{
				lastPosition = playerCar.transform.position;
			}
			return;
		}
		float distance = Vector3.Distance(playerCar.transform.position, lastPosition);
		lastPosition = playerCar.transform.position;
		if(fuel <= 0 || PlayerPrefs.GetInt("UnFuel") == 1)
		{
			return;
		}
		fuel = Mathf.Max(0, fuel - distance * fuelPerUnit);
		verticle.fillAmount = fuel;
		PlayerPrefs.SetFloat(fuelKey, fuel);
		if(fuel <= 0)
		{
			PlayerPrefs.SetInt("OutOfFuel", 0);
		}
	}
}
