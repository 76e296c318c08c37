/*
 * Runs one driving level. Awake spawns the chosen car at spawnPointA as "myplayer" and adds
 * HitAndRun12, and Update calls Loss once the fuel bar is empty. Won and Loss are guarded by
 * wonlose, so only the first to run takes effect. Each removes the player, the AI car and the
 * destroy1 and destroy2 objects, credits currency in PlayerPrefs and shows a result panel. Won
 * also records this level's stars at index 11 of StarLevel, adds XP and schedules star1 to star3
 * through Invoke.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Level12 : MonoBehaviour
{
	public GameObject fuelDamageObject;
	public VehicleFuelBar VFB;
	public GameObject destroy1;
	public GameObject destroy2;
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
	/// <summary>
	/// Read from StarLevel in Start, so Won depends on Start having run first. Only indexes 11 and
	/// 12 are ever changed.
	/// </summary>
	string levelstar;
	bool wonlose;
	/// <summary>
	/// Set only by Won. next shows an ad only when this is true.
	/// </summary>
	bool won;
	int star;
	public Image damageBar;

	void Awake(){
		int i = 0;
		PlayerPrefs.SetInt ("starHit", 0);
		foreach (GameObject g in _cars) {
			// The last matching car is used, and its index i names the per-car keys: index 0, for
			// example, gives FuelPP0 and DamagePP0. With no match, the Inspector value of carInUse
			// is spawned.
			if (g.name == PlayerPrefs.GetString ("carChoice")) {
				carInUse = g;
				PlayerPrefs.SetString ("FuelPP", "FuelPP" + i.ToString ());
				PlayerPrefs.SetString ("DamagePP", "DamagePP" + i.ToString ());
			}
			i++;
		}
		playerCarA = Instantiate (carInUse, spawnPointA.transform.position, spawnPointA.transform.rotation);
		carInUse = playerCarA;
		// The GameObject.Find calls in Won and Loss rely on this name.
		carInUse.name = "myplayer";
		playerCarA.AddComponent<HitAndRun12> ();
		playerCarA.GetComponent<DisableOpponent> ().enabled = false;

		if (GetComponent<AudioSource> () == null) {
			gameObject.AddComponent<AudioSource> ();
			GetComponent<AudioSource> ().clip = sound;
			GetComponent<AudioSource> ().Stop ();
		}
			
	}

	void Start(){
		levelstar = PlayerPrefs.GetString ("StarLevel");
		playerCarA.GetComponent<Customizations> ().projector.gameObject.SetActive (false);
	}

	void Update(){
		// Runs every frame while the bar is empty. wonlose turns every call after the first into
		// an immediate return.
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
		Destroy (GameObject.Find ("myplayer"));
		fuelDamageObject.SetActive (true);
		Destroy (GameObject.Find ("aiplayer"));
		Destroy (destroy1);
		Destroy (destroy2);
		star = PlayerPrefs.GetInt ("starHit");
		PlayerPrefs.SetInt ("WinTotal", PlayerPrefs.GetInt ("WinTotal") + 1);
		PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 500);
		// The star digit sits at index 11. A '0' is always replaced by star, and any other digit
		// is replaced only by a higher star; when either happens, a '9' at index 12 is reset to
		// '0'. Example: '1' then '9' with star 3 gives '3' then '0', while '2' with star 1 leaves
		// the string unchanged.
		if (levelstar [11] == '0' && levelstar [12] == '9') {
			levelstar = levelstar.Remove (11, 1);
			levelstar = levelstar.Insert (11, star.ToString ());
			levelstar = levelstar.Remove (12, 1);
			levelstar = levelstar.Insert (12, "0");
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (levelstar [11] == '0' && levelstar [12] != '9') {
			levelstar = levelstar.Remove (11, 1);
			levelstar = levelstar.Insert (11, star.ToString ());
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (int.Parse (levelstar [11].ToString ()) < star && levelstar [12] != '9') {
			levelstar = levelstar.Remove (11, 1);
			levelstar = levelstar.Insert (11, star.ToString ());
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (int.Parse (levelstar [11].ToString ()) < star && levelstar [12] == '9') {
			levelstar = levelstar.Remove (11, 1);
			levelstar = levelstar.Insert (11, star.ToString ());
			levelstar = levelstar.Remove (12, 1);
			levelstar = levelstar.Insert (12, "0");
			PlayerPrefs.SetString ("StarLevel", levelstar);
		}
		wonUI.SetActive (true);
		Camera.main.transform.position = new Vector3 (1000f, 1000f, 1000f);
		canvasObj.SetActive (false);

		Destroy (arrow);
		ColecVDTxt.text = PlayerPrefs.GetInt ("CollVD").ToString ();
		// Three stars add 10 XP, two add 6, one adds 3 and zero adds 1. The first star is revealed
		// at 1 second and each later one half a second after the last.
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
		// Uses a preloaded AppLovin ad first and Unity Ads second. If neither is available, it
		// only makes a preload request.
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
		// Unlike Won, Loss also removes copCar, and does so without a delay.
		Destroy (GameObject.Find ("copCar"));
		Destroy (GameObject.Find ("myplayer"));
		Destroy (GameObject.Find ("aiplayer"));
		fuelDamageObject.SetActive (true);
		Destroy (destroy1);
		Destroy (destroy2);
		PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 50);

		// Messages are chosen in order: fuel first, then damage, then a generic failure.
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
		// Refuses the reload while either bar is at zero, so a run cannot restart with an empty
		// fuel or damage bar.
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

	/// <summary>
	/// Called by name through Invoke in Won, so renaming it breaks the reveal.
	/// </summary>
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
}
