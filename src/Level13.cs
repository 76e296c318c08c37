/*
 * Runs one level in which the player's car is carried by another object. Awake spawns the chosen
 * car at TransformForCar as "myplayer" and adds HitAndRun13. GetMyCar, invoked 0.1 seconds after
 * Start, then parents the car to that object and makes it kinematic. Update calls Loss once the
 * fuel bar is empty. Won and Loss are guarded by wonlose. Each removes the car and destroy1,
 * credits currency and shows a result panel, and Won also records this level's stars at index 12
 * of StarLevel and awards XP.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Level13 : MonoBehaviour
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
	public GameObject TransformForCar;
	/// <summary>
	/// A copy of StarLevel. Won edits only indexes 12 and 13.
	/// </summary>
	string levelstar;
	public GameObject destroy1;
	bool wonlose;
	bool won;
	int star;
	public Image damageBar;

	void Awake(){
		// i counts every car, matched or not, so it equals the match's index in _cars.
		int i = 0;

		PlayerPrefs.SetInt ("starHit", 0);
		foreach (GameObject g in _cars) {
			if (g.name == PlayerPrefs.GetString ("carChoice")) {
				carInUse = g;
				PlayerPrefs.SetString ("FuelPP", "FuelPP" + i.ToString ());
				PlayerPrefs.SetString ("DamagePP", "DamagePP" + i.ToString ());

			}
			i++;
		}
		// Spawned with identity rotation rather than the rotation of TransformForCar.
		playerCarA = Instantiate (carInUse, TransformForCar.transform.position, Quaternion.identity);
		carInUse = playerCarA;
		carInUse.name = "myplayer";
		playerCarA.AddComponent<HitAndRun13> ();
		playerCarA.GetComponent<DisableOpponent> ().enabled = false;

		if (GetComponent<AudioSource> () == null) {
			gameObject.AddComponent<AudioSource> ();
			GetComponent<AudioSource> ().clip = sound;
			GetComponent<AudioSource> ().Stop ();
		}
	}

	void Start(){
		levelstar = PlayerPrefs.GetString ("StarLevel");
		Invoke ("GetMyCar", 0.1f);

		playerCarA.GetComponent<Customizations> ().projector.gameObject.SetActive (false);
	}

	void Update(){
		// Checked every frame. wonlose stops Loss from doing anything after its first run.
		if (VFB.verticle.fillAmount == 0f) {
			Loss ();
		}

		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel ("Scene3Level");
		}
	}

	/// <summary>
	/// Parenting plus isKinematic makes the car follow TransformForCar instead of being moved by
	/// physics.
	/// </summary>
	void GetMyCar(){
		playerCarA.transform.parent = TransformForCar.transform;
		playerCarA.GetComponent<Rigidbody> ().isKinematic = true;
	}

	public void Won(){
		if(wonlose)
			return;
		won = true;
		wonlose = true;
		CarControl.SetActive (false);
		fuelDamageObject.SetActive (true);
		Destroy (destroy1);
		Destroy (GameObject.Find ("myplayer"));
		star = PlayerPrefs.GetInt ("starHit");
		PlayerPrefs.SetInt ("WinTotal", PlayerPrefs.GetInt ("WinTotal") + 1);
		PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 500);
		// The star digit sits at index 12. It is replaced when it is '0' or lower than star, and a
		// '9' at index 13 is reset to '0' at the same time. Example: '0' then '5' with star 1
		// becomes '1' then '5', while '3' with star 3 is left alone because star is not higher.
		if (levelstar [12] == '0' && levelstar [13] == '9') {
			levelstar = levelstar.Remove (12, 1);
			levelstar = levelstar.Insert (12, star.ToString ());
			levelstar = levelstar.Remove (13, 1);
			levelstar = levelstar.Insert (13, "0");
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (levelstar [12] == '0' && levelstar [13] != '9') {
			levelstar = levelstar.Remove (12, 1);
			levelstar = levelstar.Insert (12, star.ToString ());
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (int.Parse (levelstar [12].ToString ()) < star && levelstar [13] != '9') {
			levelstar = levelstar.Remove (12, 1);
			levelstar = levelstar.Insert (12, star.ToString ());
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (int.Parse (levelstar [12].ToString ()) < star && levelstar [13] == '9') {
			levelstar = levelstar.Remove (12, 1);
			levelstar = levelstar.Insert (12, star.ToString ());
			levelstar = levelstar.Remove (13, 1);
			levelstar = levelstar.Insert (13, "0");
			PlayerPrefs.SetString ("StarLevel", levelstar);
		}
		wonUI.SetActive (true);
		Camera.main.transform.position = new Vector3 (1000f, 1000f, 1000f);
		canvasObj.SetActive (false);

		Destroy (arrow);
		ColecVDTxt.text = PlayerPrefs.GetInt ("CollVD").ToString ();
		// Only star values 0 to 3 award XP (1, 3, 6 or 10). The Invoke delays show the stars at 1,
		// 1.5 and 2 seconds.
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
		// If no ad is ready, this call only preloads an AppLovin interstitial.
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
		Destroy (destroy1);
		Destroy (GameObject.Find ("myplayer"));
		// A loss still credits 50, against 500 for a win.
		PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 50);

		// Messages are chosen in order: out of fuel, then full damage, then a generic failure.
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
		// The reload is refused while the fuel or damage bar reads zero, with a native message
		// saying which one.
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
		// Ads are tried only after a win.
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
}
