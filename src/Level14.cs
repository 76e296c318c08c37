/*
 * Runs a two-car race level. Awake spawns the car saved under "carChoice" as "myplayer" and an
 * opponent copy as "aiplayer". Start runs a 3-2-1-GO countdown through repeated StartTimer calls.
 * The level ends through Won or Loss, called from an empty fuel bar in Update or from
 * Level14WinLost, which checks those names. A shared wonlose flag lets only the first of them run,
 * results go to PlayerPrefs, and the UI buttons call the scene-loading methods.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using EVP;

public class Level14 : MonoBehaviour
{
		public GameObject fuelDamageObject;
		public VehicleFuelBar VFB;
		public GameObject[] _cars;
		public GameObject carInUse;
		public GameObject spawnPointA, spawnPointB;
		public GameObject wonUI, lossUI;
		public GameObject[] starparticle;
		public Text LostTxt, xpGainTxt, ColecVDTxt, ColecVDLostTxt, starTxt;
		private GameObject playerCarA, playerCarB;
		public GameObject canvasObj, CarControl, arrow;
		public AudioClip sound;
		private string levelstar;
		public Text Timer;
		/// <summary>
		/// Each StartTimer call counts this down by one: 3, 2, 1 and 0 show text, and any value
		/// below 0 clears the text and hands control to the player.
		/// </summary>
		private int timerTime = 3;
		/// <summary>
		/// Set by whichever of Won or Loss runs first; both return at once when it is already true,
		/// so a level ends only once.
		/// </summary>
		bool wonlose;
		int star;
		/// <summary>
		/// True only after Won; next uses it to decide whether to try an ad.
		/// </summary>
		bool won;
		public Image damageBar;

		void Awake ()
		{
				// Tracks the position in _cars, and the matching position names the per-car keys:
				// the third entry stores "FuelPP2" and "DamagePP2". If several names match, the
				// last one wins.
				int i = 0;
				// Reset so that Won reads only the value written during this run.
				PlayerPrefs.SetInt ("starHit", 0);
				foreach (GameObject _car in _cars) {
						if (_car.name == PlayerPrefs.GetString ("carChoice")) {
								carInUse = _car;
								PlayerPrefs.SetString ("FuelPP", "FuelPP" + i);
								PlayerPrefs.SetString ("DamagePP", "DamagePP" + i);
						}
						i++;
				}

				playerCarA = Instantiate (carInUse, spawnPointA.transform.position, spawnPointA.transform.rotation);
				// carInUse now points at the spawned player, so the second Instantiate clones this
				// configured instance, with HitAndRun14 added and two components disabled, rather
				// than the prefab.
				carInUse = playerCarA;
				// Won, Loss and Level14WinLost find the cars by these exact names.
				carInUse.name = "myplayer";
				playerCarA.AddComponent<HitAndRun14> ();
				playerCarA.GetComponent<Customizations> ().enabled = false;
				playerCarA.GetComponent<DisableOpponent> ().enabled = false;

				playerCarB = Instantiate (carInUse, spawnPointB.transform.position, spawnPointB.transform.rotation);
				carInUse = playerCarB;
				carInUse.name = "aiplayer";
				// The opponent gets no player input; VehicleRandomInput drives it, and StartTimer
				// enables that at "GO".
				playerCarB.GetComponent<VehicleStandardInput> ().enabled = false;
				playerCarB.GetComponent<VehicleStandardInput> ().enabled = false;
				MeshRenderer body = playerCarB.gameObject.transform.Find ("CarBody").GetComponent<MeshRenderer> ();
				// Reading material gives this renderer its own material instance, so the random
				// opaque colour changes only the opponent.
				body.material.SetColor ("_Color", new Color (Random.Range (0.0f, 1.0f), Random.Range (0.0f, 1.0f), Random.Range (0.0f, 1.0f), 1f));
				playerCarB.GetComponent<DisableOpponent> ().enabled = false;
				// star1 to star3 play the sound through this AudioSource, so one is added when the
				// object has none.
				if (GetComponent<AudioSource> () == null) {
						gameObject.AddComponent<AudioSource> ();
						GetComponent<AudioSource> ().clip = sound;
						GetComponent<AudioSource> ().Stop ();
				}
		}
	
		// Use this for initialization
		void Start ()
		{	
				levelstar = PlayerPrefs.GetString ("StarLevel");
				// Called now and at 1, 2, 3 and 3.2 seconds. The five calls step timerTime through
				// 3, 2, 1, 0 and -1, showing "3", "2", "1", "GO" and then an empty text with the
				// controls enabled.
				StartTimer ();
				Invoke ("StartTimer", 1);
				Invoke ("StartTimer", 2);
				Invoke ("StartTimer", 3);
				Invoke ("StartTimer", 3.2f);
				playerCarA.GetComponent<Customizations> ().projector.gameObject.SetActive (false);
				playerCarB.GetComponent<Customizations> ().projector.gameObject.SetActive (false);
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Runs every frame while the fuel bar is empty; the wonlose guard in Loss keeps
				// the repeated calls from doing anything.
				if (VFB.verticle.fillAmount == 0) {
						Loss ();
				}
				if (Input.GetKey (KeyCode.Escape)) {
						Application.LoadLevel ("Scene3Level");
				}
	
		}

		public void Won ()
		{
				if (wonlose) {
						return;
				}
				won = true;
				wonlose = true;
				CarControl.SetActive (false);
				Destroy (GameObject.Find ("myplayer"));
				Destroy (GameObject.Find ("aiplayer"));
				fuelDamageObject.SetActive (true);
				// Read before the StarLevel update, which inserts this value as one character.
				star = PlayerPrefs.GetInt ("starHit");
				PlayerPrefs.SetInt ("WinTotal", PlayerPrefs.GetInt ("WinTotal") + 1);
				PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 500);

				// Position 13 of StarLevel holds this level's star digit, and position 14 is
				// tested against '9'. A stored '0' is always replaced by star, and a lower stored
				// digit is replaced by a higher star. In either case a '9' at 14 becomes '0'.
				// Example: '0','9' at 13 and 14 with star 2 become '2','0'; a stored '3' with star
				// 2 matches no branch and stays.
				if (levelstar [13] == '0' && levelstar [14] == '9') {
						levelstar = levelstar.Remove (13, 1);
						levelstar = levelstar.Insert (13, star.ToString ());
						levelstar = levelstar.Remove (14, 1);
						levelstar = levelstar.Insert (14, "0");
						PlayerPrefs.SetString ("StarLevel", levelstar);
				} else if (levelstar [13] == '0' && levelstar [14] != '9') {
						levelstar = levelstar.Remove (13, 1);
						levelstar = levelstar.Insert (13, star.ToString ());
						PlayerPrefs.SetString ("StarLevel", levelstar);
				} else if (int.Parse (levelstar [13].ToString ()) < star && levelstar [14] != '9') {
						levelstar = levelstar.Remove (13, 1);
						levelstar = levelstar.Insert (13, star.ToString ());
						PlayerPrefs.SetString ("StarLevel", levelstar);
				} else if (int.Parse (levelstar [13].ToString ()) < star && levelstar [14] == '9') {
						levelstar = levelstar.Remove (13, 1);
						levelstar = levelstar.Insert (13, star.ToString ());
						levelstar = levelstar.Remove (14, 1);
						levelstar = levelstar.Insert (14, "0");
						PlayerPrefs.SetString ("StarLevel", levelstar);
				}
				// The result panel replaces the play canvas and the main camera is moved away from
				// the play area.
				wonUI.SetActive (true);
				Camera.main.transform.position = new Vector3 (1000, 1000, 1000);
				canvasObj.SetActive (false);
				Destroy (arrow);
				ColecVDTxt.text = PlayerPrefs.GetInt ("CollVD").ToString ();

				// The star count sets the XP award (10, 6, 3 or 1) and how many star reveals are
				// scheduled, starting at 1 s and half a second apart. Any other value awards
				// nothing.
				if (star == 3) {
						xpGainTxt.text = "10";
						PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP") + 10);
						Invoke ("star1", 1.0f);
						Invoke ("star2", 1.5f);
						Invoke ("star3", 2.0f);
				} else if (star == 2) {
						PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP") + 6);
						xpGainTxt.text = "6";
						Invoke ("star1", 1.0f);
						Invoke ("star2", 1.5f);
				} else if (star == 1) {
						PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP") + 3);
						xpGainTxt.text = "3";
						Invoke ("star1", 1.0f);
				} else if (star == 0) {
						PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP") + 1);
						xpGainTxt.text = "1";
				}
		}

		/// <summary>
		/// Shows a preloaded AppLovin interstitial if there is one, else a ready Unity Ads ad. If
		/// neither is available it only requests a preload, so nothing is shown this time.
		/// </summary>
		void ads ()
		{
				if (AppLovin.HasPreloadedInterstitial ()) {
						AppLovin.ShowInterstitial ();
				} else if (Advertisement.IsReady ()) {
						Advertisement.Show ();
				} else {
						AppLovin.PreloadInterstitial ();
				}
				
		}

		public void Loss ()
		{
				if (wonlose) {
						return;
				}
				wonlose = true;
				CarControl.SetActive (false);
				fuelDamageObject.SetActive (true);
				Destroy (GameObject.Find ("myplayer"));
				Destroy (GameObject.Find ("aiplayer"));
				// A loss still pays 50, against 500 for a win.
				PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 50);
				// The first of the OutOfFuel and FullyDamage flags that reads 0 picks the message;
				// otherwise a generic failure text is shown.
				if (PlayerPrefs.GetInt ("OutOfFuel") == 0) {
						LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
				} else if (PlayerPrefs.GetInt ("FullyDamage") == 0) {
						LostTxt.text = "\"Fully Damage. Please Repair from Garage\"";
				} else {
						LostTxt.text = "\"Mission Failed\"";
				}
				ColecVDLostTxt.text = PlayerPrefs.GetInt ("CollVD").ToString ();

				lossUI.SetActive (true);
				Camera.main.transform.position = new Vector3 (1000, 1000, 1000);
				canvasObj.SetActive (false);
				Destroy (GameObject.Find ("myplayer"));
				Destroy (arrow);
		}

		public void menu ()
		{
				Application.LoadLevel ("Scene2Main");
		}

		public void Restart ()
		{
				// Reloads the scene only when neither the fuel bar nor the damage bar is empty;
				// otherwise a native message is shown and the scene stays.
				if (VFB.verticle.fillAmount == 0) {
						AndroidMessage.Create ("Out of fuel", "Please refill.");//out of fuel
				} else if (damageBar.fillAmount == 0) {
						AndroidMessage.Create ("Car has damaged", "Please repair.");
				} else {
						Application.LoadLevel (Application.loadedLevelName);  
				}
		}

		public void Garage ()
		{
				Application.LoadLevel ("Scene4CarShop");
		}

		public void next ()
		{
				// An ad is tried only after a win, before "Scene3Level" is loaded.
				if (won) {
						ads ();
				}
				Application.LoadLevel ("Scene3Level");
		}

		public void star1 ()
		{
				// Each star method writes the full star string for its count, so the last one
				// invoked is what stays shown. The particle index is the star number minus one.
				starTxt.text = "★ ☆ ☆";
				starparticle [0].SetActive (true);
				GetComponent<AudioSource> ().PlayOneShot (sound);
		}

		public void star2 ()
		{
				starTxt.text = "★ ★ ☆";
				starparticle [1].SetActive (true);
				GetComponent<AudioSource> ().PlayOneShot (sound);
		}

		public void star3 ()
		{
				starTxt.text = "★ ★ ★";
				starparticle [2].SetActive (true);
				GetComponent<AudioSource> ().PlayOneShot (sound);
		}

		public void HomeBtn ()
		{
				Application.LoadLevel ("Scene2Main");
		}

		public void StartTimer ()
		{
				// The branch follows the value before the decrement at the end; any call after the
				// fifth also lands in the last branch.
				if (timerTime == 3) {
						Timer.text = "3";
				} else if (timerTime == 2) {
						Timer.text = "2";
				} else if (timerTime == 1) {
						Timer.text = "1";
				} else if (timerTime == 0) {
						Timer.text = "GO";
						playerCarB.GetComponent<VehicleRandomInput> ().enabled = true;
				} else {
						Timer.text = string.Empty;
						CarControl.SetActive (true);
				}
				timerTime--;
		}
	
}
