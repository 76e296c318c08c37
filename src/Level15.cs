/*
 * Runs a single-car level in which the player holds a button to fill a bar and plant a bomb, then
 * a 15-second countdown destroys two scene objects. Awake spawns the chosen car as "myplayer".
 * Update checks for an empty fuel bar, fills the bomb bar while the button is held and runs the
 * countdown. UI callbacks drive the bomb flow in order: TreasureClick, then BombDownClick and
 * BombUpClick. Won and Loss share the wonlose guard, so only the first ending runs, and both write
 * results to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Level15 : MonoBehaviour
{

		public GameObject fuelDamageObject;
		public VehicleFuelBar VFB;
		public GameObject[] _cars;
		public GameObject carInUse;
		public GameObject spawnPointA, destory1, destory2;
		public GameObject wonUI, lossUI;
		public GameObject[] starparticle;
		public Text LostTxt, xpGainTxt, ColecVDTxt, ColecVDLostTxt, starTxt;
		public GameObject Bomb, BombBtn, BombBarObject;
		public Image BombBar;
		private GameObject playerCarA, playerCarB;
		public GameObject canvasObj, CarControl, arrow;
		public AudioClip sound;
		private string levelstar;
		public Text Timer;
		private int timerTime = 3;
		public CameraShake cameraShake;
		/// <summary>
		/// Latches once the countdown reaches zero so that the detonation steps and the timer text
		/// stop after one pass.
		/// </summary>
		bool timeUp;
		int star;
		/// <summary>
		/// True while the bomb button is held; BombDownClick sets it and BombUpClick clears it.
		/// </summary>
		bool bombBool;
		/// <summary>
		/// Latches when the bomb bar first fills, because bombBool can stay true afterwards and the
		/// placement must happen only once.
		/// </summary>
		public bool oneTime3;
		/// <summary>
		/// Set once the bomb is placed; from then on Update counts time down.
		/// </summary>
		public bool startTimer;
		/// <summary>
		/// Seconds left on the bomb countdown. It keeps decreasing past zero, and timeUp stops the
		/// effects from repeating.
		/// </summary>
		private float time = 15.0f;
		bool wonlose;
		bool won;
		public Image damageBar;

		void Awake ()
		{
				// Tracks the position in _cars, and the chosen car's position names its fuel and
				// damage keys: the first entry stores "FuelPP0". If several names match, the last
				// one wins.
				int i = 0;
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
				carInUse = playerCarA;
				// Won and Loss look up the player by this name to remove it.
				carInUse.name = "myplayer";
				playerCarA.AddComponent<HitAndRun15> ();
				playerCarA.GetComponent<DisableOpponent> ().enabled = false;
				// star1 to star3 play the sound through this AudioSource, so one is added when it
				// is missing.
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
				playerCarA.GetComponent<Customizations> ().projector.gameObject.SetActive (false);
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Checked every frame; the wonlose guard keeps Loss from acting more than once.
				if (VFB.verticle.fillAmount == 0) {
						Loss ();
				}
				if (Input.GetKey (KeyCode.Escape)) {
						Application.LoadLevel ("Scene3Level");
				}
				if (startTimer) {
						// Timer format: with time 75.5, minutes is 1, seconds is 15 and
						// hundredths is 50. The first frame shows about "00 : 14 : 098".
						time -= Time.deltaTime;
						int seconds = (int)(time % 60);
						int totalMinutes = (int)(time / 60);
						int minutes = totalMinutes % 60;
						int hundredths = (int)((time * 100) % 100);
						if (timeUp == false) {
								Timer.text = string.Format ("{0:00} : {1:00} : {2:000}", minutes, seconds, hundredths);
								
						}
						// timeUp makes the detonation run once. The bomb itself is destroyed 1 s
						// later by DestroyBomb.
						if (time <= 0 && timeUp == false) {
								timeUp = true;
								Timer.text = "0";
								cameraShake.enabled = true;
								Destroy (destory1);
								Destroy (destory2);
								Destroy (Timer.gameObject);
								Invoke ("DestroyBomb", 1);
						}
				}
				if (bombBool) {
						// Grows by 0.004 per frame while the button is held, so a full bar takes
						// 250 frames, about 4.2 seconds at 60 frames per second. The real time
						// depends on the frame rate.
						BombBar.fillAmount = BombBar.fillAmount + 0.004f;

						// When full, the bar and button are hidden, the bomb appears and the
						// countdown starts.
						if (BombBar.fillAmount >= 1 && oneTime3 == false) {
								oneTime3 = true;
								BombBarObject.SetActive (false);
								BombBtn.SetActive (false);
								Bomb.SetActive (true);
								startTimer = true;
								Timer.gameObject.SetActive (true);
						}
				}
		
		
		}

		void DestroyBomb ()
		{
				Destroy (Bomb);
		}

		public void Won ()
		{
				if (wonlose) {
						return;
				}
				won = true;
				wonlose = true;
				CarControl.SetActive (false);
				fuelDamageObject.SetActive (true);
				Destroy (GameObject.Find ("myplayer"));
				Destroy (GameObject.Find ("aiplayer"));
				// Read before the StarLevel update, which inserts this value as one character.
				star = PlayerPrefs.GetInt ("starHit");
				PlayerPrefs.SetInt ("WinTotal", PlayerPrefs.GetInt ("WinTotal") + 1);
				PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 500);

				// Uses the same rule as Level14 but at positions 14 and 15. A stored '0', or a
				// digit lower than star, is replaced by star, and in either case a '9' at 15
				// becomes '0'. Example: '1','5' with star 3 become '3','5'; a stored '2' with star
				// 1 is left alone.
				if (levelstar [14] == '0' && levelstar [15] == '9') {
						levelstar = levelstar.Remove (14, 1);
						levelstar = levelstar.Insert (14, star.ToString ());
						levelstar = levelstar.Remove (15, 1);
						levelstar = levelstar.Insert (15, "0");
						PlayerPrefs.SetString ("StarLevel", levelstar);
				} else if (levelstar [14] == '0' && levelstar [15] != '9') {
						levelstar = levelstar.Remove (14, 1);
						levelstar = levelstar.Insert (14, star.ToString ());
						PlayerPrefs.SetString ("StarLevel", levelstar);
				} else if (int.Parse (levelstar [14].ToString ()) < star && levelstar [15] != '9') {
						levelstar = levelstar.Remove (14, 1);
						levelstar = levelstar.Insert (14, star.ToString ());
						PlayerPrefs.SetString ("StarLevel", levelstar);
				} else if (int.Parse (levelstar [14].ToString ()) < star && levelstar [15] == '9') {
						levelstar = levelstar.Remove (14, 1);
						levelstar = levelstar.Insert (14, star.ToString ());
						levelstar = levelstar.Remove (15, 1);
						levelstar = levelstar.Insert (15, "0");
						PlayerPrefs.SetString ("StarLevel", levelstar);
				}
				// The result panel replaces the play canvas and the main camera is moved away from
				// the play area.
				wonUI.SetActive (true);
				Camera.main.transform.position = new Vector3 (1000, 1000, 1000);
				canvasObj.SetActive (false);
				Destroy (arrow);
				ColecVDTxt.text = PlayerPrefs.GetInt ("CollVD").ToString ();
		
				// Awards 10, 6, 3 or 1 XP by star count and schedules that many star reveals,
				// starting at 1 s and half a second apart.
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
		/// Tries a preloaded AppLovin interstitial, then a ready Unity Ads ad. If neither is
		/// available it only requests a preload, so nothing is shown now.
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
				// A loss pays 50, against 500 for a win.
				PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 50);
				// The first of the two flags that reads 0 picks the message; otherwise this
				// level's own failure text is shown.
				if (PlayerPrefs.GetInt ("OutOfFuel") == 0) {
						LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
				} else if (PlayerPrefs.GetInt ("FullyDamage") == 0) {
						LostTxt.text = "\"Fully Damage. Please Repair from Garage\"";
				} else {
						LostTxt.text = "\"They Spotted You\"";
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
		
				// The scene reloads only when neither the fuel bar nor the damage bar is empty;
				// otherwise a native message is shown instead.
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
				// An ad is tried only after a win.
				if (won) {
						ads ();
				}
				Application.LoadLevel ("Scene3Level");
		}

		public void star1 ()
		{
				// Each star method writes the whole star string for its count, so the last one
				// invoked is what stays shown. Each also plays the sound once.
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

		public void TreasureClick ()
		{
				// Only reveals the bomb button; filling the bar starts from BombDownClick.
				BombBtn.SetActive (true);
		}

		public void BombDownClick ()
		{
				// Each press starts the fill from empty, so releasing the button early loses the
				// progress.
				BombBar.fillAmount = 0;
				BombBarObject.SetActive (true);
				bombBool = true;
		}

		public void BombUpClick ()
		{
				BombBarObject.SetActive (false);
				// Stops the fill in Update; the value stays until the next press resets it.
				bombBool = false;
		}
}
