using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The car shop's cars, in the order of the levels' _cars: a car's index is its number in
/// "CarUnlock", "FuelPP", "DamagePP", VDForCar and XPForCar. One car is shown at a time.
/// </summary>
public class CarSelect : MonoBehaviour {
	public GameObject[] cars;
	public Image fuelBar;
	public Image DamageBar;

	private int carNo;

	void Start () {
		showCar(PlayerPrefs.GetInt("CarInUse"));
	}

	public void showNextBIKE()
	{
		showCar((carNo + 1) % cars.Length);
	}

	public void showPreviousBIKE()
	{
		showCar((carNo + cars.Length - 1) % cars.Length);
	}

	// Shows only this car, stores it as "CarInUse" and "carChoice", and sets the bars from its
	// stored fuel and damage (full when never stored).
	void showCar(int carIndex)
	{
		carNo = carIndex;
		for(int i = 0; i < cars.Length; i++)
		{
			cars[i].SetActive(i == carNo);
		}
		PlayerPrefs.SetInt("CarInUse", carNo);
		cars[carNo].GetComponent<Customizations>().chkSelectingCar();
		fuelBar.fillAmount = PlayerPrefs.GetFloat("FuelPP" + carNo.ToString(), 1f);
		DamageBar.fillAmount = PlayerPrefs.GetFloat("DamagePP" + carNo.ToString(), 1f);
	}
}
