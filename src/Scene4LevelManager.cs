/*
 * Drives the car-select screen: browsing cars, opening settings or the shop, and the Go button
 * that decides whether the chosen car can start the selected level. Car choice, XP, currency,
 * unlocks, fuel and damage are read from and written to PlayerPrefs, so other scenes see the
 * result. Go checks unlock, car level range, fuel and damage in that order, and opens a buy,
 * refill or repair popup for the first check that fails. The refill and repair popups compute a
 * price from how empty the bar is, and the pay buttons charge that price and save a full bar for
 * the car in use.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Scene4LevelManager : MonoBehaviour {
	public AudioClip sound;
	public CarSelect carSelect;
	public CashManager cashManager;

	public GameObject colorPicker;
	public GameObject buyCar;
	public GameObject InsufficientVD;
	public GameObject RefillPopUp;
	public GameObject RepairPopUp;
	public GameObject NeedHigherCar;

	public Text VDReq;
	public Text XPRem;
	public Text FuelAmount;
	public Text DamageAmount;

	public string[] VDForCar;
	public string[] XPForCar;

	public Image fuelBar;
	public Image DamageBar;
	public GameObject LoadingTxt;


	private float refillPrice;
	private float repairPrice;
	
	private bool ColorBool = false;
	
	private string backLevel;
	
	private int carNo;
	private int LevelNo;
	
	public GameObject btnOffer;
	
	// Use this for initialization
	void Start () {
	
		// A clip source is added only when none exists, so every button handler can call
		// PlayOneShot on it.
		if(GetComponent<AudioSource>()== null)
		{
			gameObject.AddComponent<AudioSource>();
			GetComponent<AudioSource>().clip = sound;
			GetComponent<AudioSource>().Stop();
		}
		
		iTween.PunchScale(btnOffer, iTween.Hash("amount", new Vector3(0.1f, 0.1f, 0.1f), "time", 1, "looptype", iTween.LoopType.pingPong));
	}
	
	// Update is called once per frame
	void Update () {
	if(Input.GetKey(KeyCode.Escape))
	{
		backBtn();
	}
	}
	
	public void next()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		carSelect.showNextBIKE();
		// carNo is cached here because RefillUsingADs and RepairUsingAds save under it without
		// re-reading CarInUse.
		carNo = PlayerPrefs.GetInt("CarInUse");
	}
	
	public void previous()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		carSelect.showPreviousBIKE();
		carNo = PlayerPrefs.GetInt("CarInUse");
	}
	
	public void setting()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		Application.LoadLevel("Scene7Setting");
		
	}
	public void shop()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		Application.LoadLevel("Scene6Buy");
	}
	public void Go()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		int myXP = PlayerPrefs.GetInt("xP");
		carNo = PlayerPrefs.GetInt("CarInUse");
		LevelNo = PlayerPrefs.GetInt("LevelNo");
		
		// Enough XP unlocks the car for free by setting its flag before the unlock check below.
		if(int.Parse(XPForCar[carNo]) <= myXP)
		{
			PlayerPrefs.SetInt("CarUnlock" + carNo.ToString(), 1);
		}
		// Each car covers six levels: car 1 gives higherCarNo 2, so LevelNo 12 or above is refused
		// with that car.
		int higherCarNo = carNo+1;
		
		if(PlayerPrefs.GetInt("CarUnlock" + carNo.ToString()) == 0)
		{
			buyCar.SetActive(true);
			VDReq.text = VDForCar[carNo];
			// Shows how much XP is still needed; a requirement of 500 with 320 XP gives 180.
			XPRem.text = (int.Parse(XPForCar[carNo]) - myXP).ToString();
		}
		else if(LevelNo >= higherCarNo*6)
		{
			Debug.Log("You need next higher car for this Level");
			AndroidMessage.Create ("Unlock New Car", "You need next higher car for this Level.");
		}
		else if(fuelBar.fillAmount <= 0.1f)
		{
			RefillUI();
		}
		else if(DamageBar.fillAmount <= 0.1f)
		{
			RepairUI();
		}
		else
		{
			LoadingTxt.SetActive(true);
			// LevelSeleced is written by the level-select screen as "level" followed by a 1-based
			// number.
			Application.LoadLevel(PlayerPrefs.GetString("LevelSeleced"));
		}
	}
	public void ColorPicker()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		if(!ColorBool)
		{
			colorPicker.SetActive(true);
		}
		else
		{
			colorPicker.SetActive(false);
		}
		// ColorBool mirrors the picker's visibility, so each press toggles it.
		ColorBool = !ColorBool;
	}
	
	public void backBtn()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		Application.LoadLevel("Scene3Level");
	}
	//---------------------------------------------------------
	//Buy Car Manager
	//---------------------------------------------------------
	public void closeBuyCarUI()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		buyCar.SetActive(false);
	}
	public void closeInsufficient()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		InsufficientVD.SetActive(false);
	}
	
	public void BuyVD()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		Application.LoadLevel("Scene6Buy");
	}
	// Get Free VD
	public void FreeVD()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		Application.LoadLevel("Scene5FreeVD");
	}
	
	public void BuyCar()
	{
		carNo = PlayerPrefs.GetInt("CarInUse");
		// VDForCar holds prices as strings, parsed on each use; the purchase is refused unless the
		// balance covers it.
		if(PlayerPrefs.GetInt("EarnedVDollar") >= int.Parse(VDForCar[carNo]))
		{
			PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") - int.Parse(VDForCar[carNo]));
			PlayerPrefs.SetInt("CarUnlock" + carNo.ToString(), 1);
			// Only cars 2 and 4 record an achievement value.
			if(carNo == 2)
			{
				PlayerPrefs.SetInt("CarUnlockAchiv", 2);
			}
			else if(carNo == 4)
			{
				PlayerPrefs.SetInt("CarUnlockAchiv", 4);
			}
			
			buyCar.SetActive(false);
			cashManager.VDUpdate();
		}
		else
		{
			InsufficientVD.SetActive(true);
		}
	}
	
	//---------------------------------------------------------
	//Refill and Repair PopUp
	//---------------------------------------------------------
	
	//Refill
	//---------------------------------------------------------
	//Refill Popup open
	
	public void RefillUI()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		// The price scales with the empty part of the bar: a fill of 0.4 gives (1 - 0.4) * 250 =
		// 150.
		refillPrice = (1 - fuelBar.fillAmount) * 250.0f;
		// The shown price is truncated toward zero; RefillUsingVD checks and charges that value.
		int amountPrint = (int)refillPrice;
		
		
		FuelAmount.text = amountPrint.ToString() + " V$:";
		
		RefillPopUp.SetActive(true);
	}
	
	//Repair
	//---------------------------------------------------------
	//Repair Popup open
	
	public void RepairUI()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		// Repair costs twice the refill rate: a fill of 0.7 gives 0.3 * 500 = 150.
		repairPrice = (1 - DamageBar.fillAmount) * 500.0f;
		int amountPrint = (int)repairPrice;
		DamageAmount.text = amountPrint.ToString() + " V$:";
		
		RepairPopUp.SetActive(true);
	}
	
	// refill VD Close
	public void RefillUIClose()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		RefillPopUp.SetActive(false);
	}
	//Repair VD Close
	public void RepairUIClose()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		RepairPopUp.SetActive(false);
	}
	//Need Higher Car Close
	public void NeedhigherCarClose()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		NeedHigherCar.SetActive(false);
	}
	// Refill Using VD
	public void RefillUsingVD()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		carNo = PlayerPrefs.GetInt("CarInUse");
		// refillPrice is only set by RefillUI, so that popup must have been opened first.
		if(PlayerPrefs.GetInt("EarnedVDollar") >= (int)refillPrice)
		{
			PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")-(int)refillPrice);
			fuelBar.fillAmount = 1.0f;
			// Saving under FuelPP plus the car number stores the full tank for that car only.
			PlayerPrefs.SetFloat("FuelPP" + carNo.ToString(), fuelBar.fillAmount);
			cashManager.VDUpdate();
			RefillPopUp.SetActive(false);
		}
		else
			InsufficientVD.SetActive(true);
	}
	// Refill Using Ads
	public void RefillUsingADs()
	{
		// No currency is checked or charged here; the bar is filled and saved under the cached
		// carNo.
		fuelBar.fillAmount = 1.0f;
		
		PlayerPrefs.SetFloat("FuelPP"+ carNo.ToString(), fuelBar.fillAmount);
		cashManager.VDUpdate();
		RefillPopUp.SetActive(false);
	}
	// Repair Using VD
	public void RepairUsingVD()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		carNo = PlayerPrefs.GetInt("CarInUse");
		// repairPrice is only set by RepairUI, so the repair popup must have been opened first.
		if(PlayerPrefs.GetInt("EarnedVDollar") >= (int)repairPrice)
		{
			PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")-(int)repairPrice);
			DamageBar.fillAmount = 1.0f;
			PlayerPrefs.SetFloat("DamagePP" + carNo.ToString(), DamageBar.fillAmount);
			cashManager.VDUpdate();
			RepairPopUp.SetActive(false);
		}
		else
			InsufficientVD.SetActive(true);
	}
	//Repair using ads
	public void RepairUsingAds()
	{
		DamageBar.fillAmount = 1.0f;
		
		PlayerPrefs.SetFloat("DamagePP"+ carNo.ToString(), DamageBar.fillAmount);
		cashManager.VDUpdate();
		RepairPopUp.SetActive(false);
	}
}
