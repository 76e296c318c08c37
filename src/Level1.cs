/*
 * Runs one level: at load it clones the chosen car at the spawn point as "myplayer", then Update
 * watches the fuel bar and Won or Loss ends the round. Won and Loss share the wonlose flag, so
 * whichever runs first takes effect and the other returns at once. Each restores normal time if
 * slow motion was on, writes rewards to PlayerPrefs, hides the driving UI and shows a result
 * panel. Buttons on those panels call menu, Restart, Garage, next and HomeBtn, and star1 to star3
 * run later through Invoke.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;
using System.Xml.Serialization;

public class Level1 : MonoBehaviour{

public FastShadowReceiver.MeshShadowReceiver meshShadowReceiver;
public GameObject dirLight;
public  GameObject fuelDamageObject;
public VehicleFuelBar VFB;
public GameObject[] _cars;
public GameObject carInUse;
public GameObject spawnPoint;
public GameObject wonUI;
public GameObject lossUI;
public GameObject[] starparticle;
/// <summary>
/// Factor that fixedDeltaTime and maximumDeltaTime are multiplied by when a round ends during slow
/// motion.
/// </summary>
private float slowFactor = 30;
public Text LostTxt;
public Text xpGainTxt;
public Text ColecVDTxt;
public Text ColecVDLostTxt;
public bool copBusted;
public Text starTxt;
private GameObject playerCar;
public GameObject canvasObj;
public GameObject CarControl;
public Image damageBar;
public GameObject arrow;
public AudioClip sound;
/// <summary>
/// Copy of the StarLevel preference read in Start; Won edits characters 0 and 1 and writes it back.
/// </summary>
private string levelstar;
private int star;
/// <summary>
/// Set by whichever of Won or Loss runs first; later calls to either return at once.
/// </summary>
private bool wonlose;
/// <summary>
/// True only after Won, so next shows an ad only after a win.
/// </summary>
private bool won;

void Awake(){
int i = 0;
// Clears the star count for this run, since Won reads starHit back as the round's star total.
PlayerPrefs.SetInt("starHit",0);
		// The index i of the matching car names its fuel and damage keys: the third car in _cars
		// gives FuelPP2 and DamagePP2. If several names match, the last one is kept; if none
		// match, carInUse keeps its inspector value.
		foreach(GameObject c in _cars){
		if (c.name == PlayerPrefs.GetString("carChoice")) {
			carInUse = c;
			PlayerPrefs.SetString("FuelPP","FuelPP"+i.ToString());
			PlayerPrefs.SetString("DamagePP","DamagePP"+i.ToString());
		}
		i++;
}
		playerCar = Instantiate (carInUse, spawnPoint.transform.position, spawnPoint.transform.rotation);
		// The clone is renamed so Won and Loss can find and destroy it with GameObject.Find.
		carInUse = playerCar;
		carInUse.name = "myplayer";
		playerCar.AddComponent<HitAndRun>().enabled=true;
		playerCar.GetComponent<DisableOpponent>().enabled=false;


// A source is added only when none exists; star1 to star3 play the clip through it with
// PlayOneShot.
if (GetComponent<AudioSource> () == null) {
			gameObject.AddComponent<AudioSource> ();
		 	GetComponent<AudioSource>().clip = sound;
			GetComponent<AudioSource> ().Stop ();
		}

}
void Start(){
levelstar = PlayerPrefs.GetString("StarLevel");
// Start runs after every Awake in the scene, so playerCar already exists here.
meshShadowReceiver.unityProjector=playerCar.GetComponent<Customizations>().projector;
playerCar.GetComponent<Customizations>().sunObject=dirLight;
playerCar.GetComponent<Customizations>().startShad=true; // give me start shadow flag true by default

}

void Update(){

	// Loss fires once the bar is exactly empty; because of wonlose, the per-frame calls after the
	// first do nothing.
	if (VFB.verticle.fillAmount == 0) {
	Loss ();
		}
	if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel ("Scene3Level");
		}
}

public void Won(){
	if (wonlose) return;
	won=true;
	wonlose = true;
	fuelDamageObject.SetActive(true);


// If slow motion was on, timeScale goes back to 1 and both deltas are multiplied by 30. This has
// to happen before the Invoke calls below, because Invoke waits in scaled time.
if(playerCar.GetComponent<HitAndRun>().slowMotionON)
	{
		Time.timeScale = 1;
		Time.fixedDeltaTime *= slowFactor;
		Time.maximumDeltaTime *= slowFactor;
	}




	// Raises LevelComp by one step per win: below 1 becomes 1, 1 to 4 becomes 5, 5 to 19 becomes
	// 20, and 20 or more stays.
	if (PlayerPrefs.GetInt ("LevelComp") < 1) {
		PlayerPrefs.SetInt ("LevelComp", 1);

	} else if (PlayerPrefs.GetInt ("LevelComp") < 5) {
		PlayerPrefs.SetInt ("LevelComp", 5);
	} else if (PlayerPrefs.GetInt ("LevelComp") < 20) {
		PlayerPrefs.SetInt ("LevelComp", 20);
	}



star=PlayerPrefs.GetInt("starHit");
PlayerPrefs.SetInt("WinTotal",PlayerPrefs.GetInt("WinTotal")+1);
PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")+500);


	// Character 0 of StarLevel keeps this level's best star count, and character 1 is set to '0'
	// when it is '9'. A stored '0' is always overwritten; otherwise only a higher count replaces
	// it. Example: "09" with 2 stars becomes "20", while "25" with 1 star stays. A non-digit at
	// index 0 makes Int32.Parse throw.
	if(levelstar[0]=='0' && levelstar[1]=='9'){
			levelstar=levelstar.Remove(0,1);
			levelstar=levelstar.Insert(0, star.ToString());
			levelstar=levelstar.Remove(1,1);
			levelstar=levelstar.Insert(1, "0");
	PlayerPrefs.SetString("StarLevel",levelstar);
	}else if(levelstar[0]=='0' && levelstar[1]!='9'){
			levelstar=levelstar.Remove(0,1);
			levelstar=levelstar.Insert(0, star.ToString());
	PlayerPrefs.SetString("StarLevel",levelstar);
	}else if(System.Int32.Parse(levelstar[0].ToString())<star&& levelstar[1]!='9' ){
			levelstar=levelstar.Remove(0,1);
			levelstar=levelstar.Insert(0, star.ToString());
	PlayerPrefs.SetString("StarLevel",levelstar);
	}else if(System.Int32.Parse(levelstar[0].ToString())<star&&levelstar[1]=='9'){
			levelstar=levelstar.Remove(0,1);
			levelstar=levelstar.Insert(0, star.ToString());
			levelstar=levelstar.Remove(1,1);
			levelstar=levelstar.Insert(1, "0");
	PlayerPrefs.SetString("StarLevel",levelstar);
	}


wonUI.SetActive(true);
Camera.main.transform.position = new Vector3(1000,1000,1000);
canvasObj.SetActive(false);
CarControl.SetActive(false);
meshShadowReceiver.gameObject.SetActive(false);
// Found by the name given in Awake.
Destroy(GameObject.Find("myplayer"));
Destroy(arrow);
 ColecVDTxt.text=PlayerPrefs.GetInt("CollVD").ToString();


// XP by stars is 3 gives 10, 2 gives 6, 1 gives 3 and 0 gives 1; any other count adds nothing. The
// star icons appear through Invoke at 1, 1.5 and 2 seconds, called by name, so renaming star1 to
// star3 breaks them.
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

/// <summary>
/// Shows an AppLovin interstitial if one is loaded, else a Unity Ads ad if ready; with neither, it
/// only preloads AppLovin and shows nothing this time.
/// </summary>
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
/// Uses the same guard as Won, so a loss after a win, or a second loss, is ignored. It grants 50
/// EarnedVDollar, against 500 for a win.
/// </summary>
public void Loss(){

	if (wonlose) return;
	wonlose=true;
	fuelDamageObject.SetActive(true);
	CarControl.SetActive(false);
if(playerCar.GetComponent<HitAndRun>().slowMotionON)
	{
		Time.timeScale = 1;
		Time.fixedDeltaTime *= slowFactor;
		Time.maximumDeltaTime *= slowFactor;
	}
	Destroy(GameObject.Find("copCar"));
	Destroy(GameObject.Find("Cop_1"));
	Destroy(GameObject.Find("Cop_2"));
	PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")+50);
	// Messages are tried in order: OutOfFuel equal to 0, then FullyDamage equal to 0, then
	// copBusted, else the generic retry line.
	if( PlayerPrefs.GetInt("OutOfFuel")==0){
		LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
	}else if( PlayerPrefs.GetInt("FullyDamage")==0){
	LostTxt.text = "\"Fully Damage. Please Repair from Garage\"";
	}else if(copBusted==true){
		LostTxt.text = "\"Busted\"";
		}else{
		LostTxt.text = "\"Try again\"";
	}
	ColecVDLostTxt.text = PlayerPrefs.GetInt("CollVD").ToString();
	lossUI.SetActive(true);
	Camera.main.transform.position = new Vector3(1000,1000,1000);//Store at far position
	canvasObj.SetActive(false);
	meshShadowReceiver.gameObject.SetActive(false);
	Destroy(GameObject.Find("myplayer"));
	Destroy(arrow);
}

public void menu()
{
	Application.LoadLevel("Scene2Main");
}

/// <summary>
/// Reloads the current scene only when both the fuel and damage bars are above zero; otherwise an
/// Android dialog asks the player to refill or repair.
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
{ if(won)ads();
	Application.LoadLevel("Scene3Level");
	
}




/// <summary>
/// Each star method sets the icon text, turns on the particle at its own index and plays the clip,
/// so starparticle needs at least three entries.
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

}
