/*
 * Runs one driving level. Awake spawns the car named by the carChoice preference at spawnPointA as
 * "myplayer" and adds HitAndRun11, and Update calls Loss once the fuel bar is empty. Won and Loss
 * share the wonlose flag, so only the first of them to run takes effect. Each disables the
 * controls, removes the cars, credits currency and shows its result panel. Won also stores this
 * level's star digit in the StarLevel string, adds XP and schedules star1 to star3. The other
 * public methods serve buttons and scene changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Level11 : MonoBehaviour
{
	public GameObject fuelDamageObject;
	public VehicleFuelBar VFB;
	public GameObject[] _cars;
	public GameObject carInUse;
	public GameObject spawnPointA;
	public GameObject spawnPointB;
	public GameObject wonUI;
	public GameObject lossUI;
	public GameObject[] starparticle;
	public Text LostTxt;
	public Text xpGainTxt;
	public Text ColecVDTxt;
	public Text ColecVDLostTxt;
	public Text starTxt;
	private GameObject playerCarA;
	private GameObject playerCarB;
	public GameObject canvasObj;
	public GameObject CarControl;
	public GameObject arrow;
	public AudioClip sound;
	public GameObject SwitchCopBtn;
	public GameObject DestoryGameObject1;
	public GameObject DestoryGameObject2;
	public GameObject MoneyBus;
	string levelstar;
	/// <summary>
	/// Set by whichever of Won or Loss runs first. After that both return at once, so the repeated
	/// Loss calls from Update do nothing.
	/// </summary>
	bool wonlose;
	public GameObject btnHint;

	int star ;
	public bool switchedCar;
	/// <summary>
	/// Set only in Won. next shows an ad only when this is true.
	/// </summary>
	bool won;
	public Image damageBar;

	void Awake(){
		int i = 0;
		PlayerPrefs.SetInt ("starHit", 0);
		foreach (GameObject g in _cars) {
			// The last car whose name matches carChoice is used, and with no match carInUse keeps
			// its Inspector value. The match index names per-car keys: the third car, for example,
			// gives FuelPP2 and DamagePP2.
			if (g.name == PlayerPrefs.GetString ("carChoice")) {
				carInUse = g;
				PlayerPrefs.SetString ("FuelPP", "FuelPP" + i.ToString ());
				PlayerPrefs.SetString ("DamagePP", "DamagePP" + i.ToString ());
			}
			i++;
		}

		playerCarA = Instantiate (carInUse, spawnPointA.transform.position, spawnPointA.transform.rotation);
		carInUse = playerCarA;
		// Won, Loss and DestroyMyPlayer find the spawned car by this name.
		carInUse.name = "myplayer";
		playerCarA.AddComponent<HitAndRun11> ();
		playerCarA.GetComponent<DisableOpponent> ().enabled = false;

		// The clip is set only when the AudioSource is added here. star1 to star3 pass sound to
		// PlayOneShot themselves.
		if (GetComponent<AudioSource> () == null) {
			gameObject.AddComponent<AudioSource> ();
			GetComponent<AudioSource> ().clip = sound;
			GetComponent<AudioSource> ().Stop ();
		}
		btnHint.SetActive (false);
		arrow.SetActive (true);
	}

	void Start(){
		levelstar = PlayerPrefs.GetString ("StarLevel");
		playerCarA.GetComponent<Customizations> ().projector.gameObject.SetActive (false);
	}


	void Update(){
		if (VFB.verticle.fillAmount == 0f) {
			Loss ();
		}

		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel ("Scene3Level");
		}
	}

	public void Won(){
		if(wonlose)
			return;
		won = true;
		wonlose = true;
		CarControl.SetActive (false);
		fuelDamageObject.SetActive (true);

		Destroy (GameObject.Find ("myplayer"));
		Destroy (GameObject.Find ("CC_ME_R4"));
		Destroy (GameObject.Find ("aiplayer"));
		Destroy (GameObject.Find ("copCar"), 1f);
		// starHit was reset to 0 in Awake, so this is the count from the current run.
		star = PlayerPrefs.GetInt ("starHit");
		PlayerPrefs.SetInt ("WinTotal", PlayerPrefs.GetInt ("WinTotal") + 1);
		PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 500);
		// Index 10 holds this level's star digit. A '0' is always overwritten, while any other
		// digit is overwritten only when star is higher; when that happens, a '9' at index 11
		// becomes '0'. Example: '0' then '9' with star 2 becomes '2' then '0', and a stored '3'
		// with star 2 saves nothing. star must be one digit, since Insert adds every character.
		if (levelstar [10] == '0' && levelstar [11] == '9') {
			levelstar = levelstar.Remove (10, 1);
			levelstar = levelstar.Insert (10, star.ToString ());
			levelstar = levelstar.Remove (11, 1);
			levelstar = levelstar.Insert (11, "0");
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (levelstar [10] == '0' && levelstar [11] != '9') {
			levelstar = levelstar.Remove (10, 1);
			levelstar = levelstar.Insert (10, star.ToString ());
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (int.Parse (levelstar [10].ToString ()) < star && levelstar [11] != '9') {
			levelstar = levelstar.Remove (10, 1);
			levelstar = levelstar.Insert (10, star.ToString ());
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (int.Parse (levelstar [10].ToString ()) < star && levelstar [11] == '9') {
			levelstar = levelstar.Remove (10, 1);
			levelstar = levelstar.Insert (10, star.ToString ());
			levelstar = levelstar.Remove (11, 1);
			levelstar = levelstar.Insert (11, "0");
			PlayerPrefs.SetString ("StarLevel", levelstar);
		}
		wonUI.SetActive (true);
		Camera.main.transform.position = new Vector3 (1000f, 1000f, 1000f);
		canvasObj.SetActive (false);

		Destroy (arrow);
		ColecVDTxt.text = PlayerPrefs.GetInt ("CollVD").ToString ();
		// The star count sets the XP: 3 gives 10, 2 gives 6, 1 gives 3, and 0 gives 1 with no
		// stars shown. Any other value adds nothing. Stars appear at 1, 1.5 and 2 seconds.
		if (star == 3) {
			xpGainTxt.text = "10";
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP") + 10);
			Invoke ("star1", 1f);
			Invoke ("star2", 1.5f);
			Invoke ("star3", 2f);
		} else if (star == 2) {
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP") + 6);
			xpGainTxt.text = "6";
			Invoke ("star1", 1f);
			Invoke ("star2", 1.5f);
		} else if (star == 1) {
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP") + 3);
			xpGainTxt.text = "3";
			Invoke ("star1", 1f);
		} else if (star == 0) {
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP") + 1);
			xpGainTxt.text = "1";

		}
	}

	void ads(){
		// Tries a preloaded AppLovin interstitial first, then Unity Ads. If neither is ready, it
		// only starts an AppLovin preload and nothing is shown on this call.
		if(AppLovin.HasPreloadedInterstitial()) {
			AppLovin.ShowInterstitial();
		} else if(Advertisement.IsReady()){
			Advertisement.Show();
		}
		else {
			AppLovin.PreloadInterstitial();
		}
	}

	public void Loss(){
		if(wonlose)
			return;
		wonlose = true;
		CarControl.SetActive (false);
		fuelDamageObject.SetActive (true);
		Destroy (GameObject.Find ("copCar"), 1f);
		Destroy (GameObject.Find ("CC_ME_R4"));
		Destroy (GameObject.Find ("myplayer"));
		Destroy (GameObject.Find ("aiplayer"));
		PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 50);

		// OutOfFuel is checked first, so when both values are 0 the fuel message is shown.
		if (PlayerPrefs.GetInt ("OutOfFuel") == 0) {
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
		} else if (PlayerPrefs.GetInt ("FullyDamage") == 0) {
			LostTxt.text = "\"Fully Damage. Please Repair from Garage\"";
		} else {
			LostTxt.text = "\"Mission Failed\"";
		}

		ColecVDLostTxt.text = PlayerPrefs.GetInt ("CollVD").ToString ();
		lossUI.SetActive (true);
		Camera.main.transform.position = new Vector3 (1000f, 1000f, 1000f);
		canvasObj.SetActive (false);
		Destroy (GameObject.Find ("myplayer"));
		Destroy (arrow);
	}
		

	public void menu(){
		Application.LoadLevel ("Scene2Main");
	}

	public void Restart(){
		// A restart is refused with a native message while the fuel or damage bar is empty.
		// Otherwise the current scene reloads.
		if (VFB.verticle.fillAmount == 0f) {
			AndroidMessage.Create ("Out of fuel", "Please refill.");
			return;
		}
		else if (damageBar.fillAmount == 0f) {
			AndroidMessage.Create ("Car has damaged", "Please repair.");
			return;
		}
		Application.LoadLevel(Application.loadedLevelName);
	}

	public void Garage(){
		Application.LoadLevel ("Scene4CarShop");
	}

	public void next(){
		if (won) {
			ads ();
		}
		Application.LoadLevel ("Scene3Level");
	}

	public void star1(){
		starTxt.text = "★ ☆ ☆";
		starparticle [0].SetActive (true);
		GetComponent<AudioSource> ().PlayOneShot (sound);
	}

	public void star2(){
		starTxt.text = "★ ★ ☆";
		starparticle [1].SetActive (true);
		GetComponent<AudioSource> ().PlayOneShot (sound);
	}

	public void star3(){
		starTxt.text = "★ ★ ★";
		starparticle [2].SetActive (true);
		GetComponent<AudioSource> ().PlayOneShot (sound);
	}

	public void HomeBtn(){
		Application.LoadLevel ("Scene2Main");
	}

	public void CopCarIn(){
		SwitchCopBtn.SetActive (true);
	}
	public void CopCarOut(){
		SwitchCopBtn.SetActive (false);
	}
	/// <summary>
	/// Swaps out the player's car. It flags switchedCar, activates MoneyBus and destroys the
	/// current car, two Inspector objects and the switch button.
	/// </summary>
	public void DestroyMyPlayer(){
		switchedCar = true;
		MoneyBus.SetActive (true);

		Destroy (GameObject.Find ("myplayer"));
		Destroy (DestoryGameObject1);
		Destroy (DestoryGameObject2);
		Destroy (SwitchCopBtn);
	}
}
