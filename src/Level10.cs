/*
 * Runs a race against a computer-driven copy of the player's car. Awake clones the chosen car
 * twice, the player's as "myplayer" and the rival as "aiplayer". Start then runs a 3-2-1-GO
 * countdown through Invoke that releases the rival and then the player's controls. Won and Loss
 * come from a finish trigger or an empty fuel bar and share the wonlose flag, so only the first
 * takes effect. That call destroys both cars, writes rewards to PlayerPrefs and shows a result
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level10 : MonoBehaviour {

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
	public Image damageBar;
	public GameObject arrow;
	public AudioClip sound;
	private string levelstar;
	private int star;
	public Text Timer;
	/// <summary>
	/// Countdown step shown by StartTimer, lowered by one on every call.
	/// </summary>
	private int timerTime=3;
	private bool wonlose;
	private bool won;

	void Awake(){
		// Same car lookup as Level1: the matching index names the FuelPP and DamagePP keys, and
		// the last match wins.
		int i = 0;
			PlayerPrefs.SetInt("starHit",0);
		foreach(GameObject c in _cars){
			if (c.name == PlayerPrefs.GetString("carChoice")) {
				carInUse = c;
				PlayerPrefs.SetString("FuelPP","FuelPP"+i.ToString());
				PlayerPrefs.SetString("DamagePP","DamagePP"+i.ToString());
			}
			i++;
		}
		playerCarA = Instantiate (carInUse, spawnPointA.transform.position, spawnPointA.transform.rotation);
		carInUse = playerCarA;
		carInUse.name = "myplayer";
		// HitAndRun10 is added and Customizations disabled on the player's clone before the rival
		// is made from it.
		playerCarA.AddComponent<HitAndRun10>();
		playerCarA.GetComponent<Customizations>().enabled=false;
		playerCarA.GetComponent<DisableOpponent>().enabled=false;


		// carInUse now points to playerCarA, so the rival is cloned from that instance and carries
		// its added HitAndRun10 and disabled Customizations.
		playerCarB = Instantiate (carInUse, spawnPointB.transform.position, spawnPointB.transform.rotation);
		carInUse = playerCarB;
		carInUse.name = "aiplayer";
		// The rival ignores player input; StartTimer enables its VehicleRandomInput at GO.
		playerCarB.GetComponent<EVP.VehicleStandardInput>().enabled=false;
		MeshRenderer body = playerCarB.gameObject.transform.Find("CarBody").GetComponent<MeshRenderer>();
		// Renderer.material gives this renderer its own material copy, so only the rival gets the
		// random opaque colour (alpha 1).
		body.material.SetColor("_Color", 
		new Color(UnityEngine.Random.Range(0F, 1F),
		UnityEngine.Random.Range(0F, 1F),
		UnityEngine.Random.Range(0F, 1F),1));
		playerCarB.GetComponent<DisableOpponent>().enabled=false;



		if (GetComponent<AudioSource> () == null) {
			gameObject.AddComponent<AudioSource> ();
			GetComponent<AudioSource>().clip = sound;
			GetComponent<AudioSource> ().Stop ();
		}

	}
	void Start(){
		levelstar = PlayerPrefs.GetString("StarLevel");
		// StartTimer runs at 0, 1, 2, 3 and 3.2 seconds, showing 3, 2, 1, GO and then clearing the
		// text; the five calls take timerTime from 3 down to -1.
		StartTimer();
		 Invoke("StartTimer",1f);
		 Invoke("StartTimer",2f);
		 Invoke("StartTimer",3f);
		 Invoke("StartTimer",3.2f);
		// Both cars' shadow projectors are hidden in this level.
		playerCarA.GetComponent<Customizations>().projector.gameObject.SetActive(false);
		playerCarB.GetComponent<Customizations>().projector.gameObject.SetActive(false);
	}
	
	void Update(){
	
			// Loss runs once the fuel bar is empty; wonlose turns the repeat calls into no-ops.
			if (VFB.verticle.fillAmount == 0) {
			Loss ();
			}
			if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel ("Scene3Level");
			}

	}

	public void Won(){
		if (wonlose)return;
		won=true;
		wonlose = true;
		CarControl.SetActive(false);
		// Both cars are removed at once, found by the names given in Awake.
		Destroy(GameObject.Find("myplayer"));
		Destroy(GameObject.Find("aiplayer"));
		fuelDamageObject.SetActive(true);
		star=PlayerPrefs.GetInt("starHit");
		PlayerPrefs.SetInt("WinTotal",PlayerPrefs.GetInt("WinTotal")+1);
		PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")+500);
		
		
		// Same star update as Level1 but on characters 9 and 10 of StarLevel, so the string must
		// be at least 11 characters long. Example: "09" at 9 and 10 with 3 stars becomes "30".
		if(levelstar[9]=='0' && levelstar[10]=='9'){
			levelstar=levelstar.Remove(9,1);
			levelstar=levelstar.Insert(9, star.ToString());
			levelstar=levelstar.Remove(10,1);
			levelstar=levelstar.Insert(10, "0");
			PlayerPrefs.SetString("StarLevel",levelstar);
		}else if(levelstar[9]=='0' && levelstar[10]!='9'){
			levelstar=levelstar.Remove(9,1);
			levelstar=levelstar.Insert(9, star.ToString());
			PlayerPrefs.SetString("StarLevel",levelstar);
		}else if(System.Int32.Parse(levelstar[9].ToString())<star&& levelstar[10]!='9' ){
			levelstar=levelstar.Remove(9,1);
			levelstar=levelstar.Insert(9, star.ToString());
			PlayerPrefs.SetString("StarLevel",levelstar);
		}else if(System.Int32.Parse(levelstar[9].ToString())<star&&levelstar[10]=='9'){
			levelstar=levelstar.Remove(9,1);
			levelstar=levelstar.Insert(9, star.ToString());
			levelstar=levelstar.Remove(10,1);
			levelstar=levelstar.Insert(10, "0");
			PlayerPrefs.SetString("StarLevel",levelstar);
		}
		
		wonUI.SetActive(true);
		Camera.main.transform.position = new Vector3(1000,1000,1000);
		canvasObj.SetActive(false);
		Destroy(arrow);
		ColecVDTxt.text=PlayerPrefs.GetInt("CollVD").ToString();
		
		
		// Same XP table as Level1 (10, 6, 3 and 1 for 3 down to 0 stars), with the star icons
		// staggered by Invoke.
		if(star==3){
			xpGainTxt.text="10";
			PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP")+10);
			Invoke("star1",1f);
			Invoke("star2",1.5f);
			Invoke("star3",2f);
			
		}else if(star==2){
			PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP")+6);
			xpGainTxt.text="6";
			Invoke("star1",1f);
			Invoke("star2",1.5f);
		}else if(star==1){
			PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP")+3);
			xpGainTxt.text="3";
			Invoke("star1",1f);
		}else if(star==0){
			PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP")+1);
			xpGainTxt.text="1";
		}
		
	}

	void ads()
	{
		if( AppLovin.HasPreloadedInterstitial() )
		{
			AppLovin.ShowInterstitial();
		}
		else if(UnityEngine.Advertisements.Advertisement.IsReady())
		{
			UnityEngine.Advertisements.Advertisement.Show();
		}
		else
		{
			AppLovin.PreloadInterstitial();
		}
	}
	/// <summary>
	/// Guarded by wonlose like Won, and grants 50 EarnedVDollar; no slow-motion reset or police
	/// cleanup happens here.
	/// </summary>
	public void Loss(){
		
		if (wonlose) return;
		wonlose=true;
		CarControl.SetActive(false);
		fuelDamageObject.SetActive(true);
		Destroy(GameObject.Find("myplayer"));
		Destroy(GameObject.Find("aiplayer"));
		PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")+50);
		// Message order is OutOfFuel equal to 0, then FullyDamage equal to 0, else the default
		// line about the rival.
		if( PlayerPrefs.GetInt("OutOfFuel")==0){
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
		}else if( PlayerPrefs.GetInt("FullyDamage")==0){
			LostTxt.text = "\"Fully Damage. Please Repair from Garage\"";
		}else {
			LostTxt.text = "\"You can't Beat Zak\"";
		}
		ColecVDLostTxt.text = PlayerPrefs.GetInt("CollVD").ToString();
		lossUI.SetActive(true);
		Camera.main.transform.position = new Vector3(1000,1000,1000);
		canvasObj.SetActive(false);
		Destroy(GameObject.Find("myplayer"));
		Destroy(arrow);
	}
	
	public void menu()
	{
		Application.LoadLevel("Scene2Main");
	}
	
	/// <summary>
	/// The scene reloads only when neither the fuel nor the damage bar is empty; otherwise an
	/// Android dialog is shown.
	/// </summary>
	public void Restart()
	{
		if (VFB.verticle.fillAmount == 0) {
			AndroidMessage.Create ("Out of fuel", "Please refill.");	
		}else if (damageBar.fillAmount == 0) {
			AndroidMessage.Create ("Car has damaged", "Please repair.");	
		}else{
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
	public void Garage(){
		Application.LoadLevel("Scene4CarShop");
	}
	
	/// <summary>
	/// An ad is tried only after a win, before the level list loads.
	/// </summary>
	public void next()
	{ 	if(won)ads();
		Application.LoadLevel("Scene3Level");
		
	}
	
	
	
	
	/// <summary>
	/// Each star method needs starparticle to hold at least three entries and the AudioSource added
	/// in Awake.
	/// </summary>
	public void star1(){
		starTxt.text = "★ ☆ ☆"; 
		starparticle[0].SetActive(true); 
		GetComponent<AudioSource>().PlayOneShot(sound);
	}
	public void star2(){
		starTxt.text = "★ ★ ☆"; 
		starparticle[1].SetActive(true); 
		GetComponent<AudioSource>().PlayOneShot(sound);
	}
	public void star3(){
		starTxt.text = "★ ★ ★"; 
		starparticle[2].SetActive(true); 
		GetComponent<AudioSource>().PlayOneShot(sound);
	}


	public void HomeBtn()
	{
		Application.LoadLevel("Scene2Main");
	}


	/// <summary>
	/// Maps timerTime 3, 2 and 1 to its digit, and 0 to GO while the rival's random input is
	/// switched on. Any other value blanks the text and enables the player's controls. Every branch
	/// falls through to the decrement, so each call moves one step.
	/// </summary>
	public void StartTimer(){
	if(timerTime==3){
			Timer.text="3";
		}else if(timerTime==2){
			Timer.text="2";
		}else if(timerTime==1){
			Timer.text="1";
		}else if(timerTime==0){
			Timer.text="GO";
			playerCarB.GetComponent<EVP.VehicleRandomInput>().enabled=true;
		}else{Timer.text=string.Empty;
		CarControl.SetActive(true);
			}
		timerTime--;
	}
}
