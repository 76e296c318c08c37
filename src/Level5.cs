/*
 * Runs a race level whose win also raises the stored LevelComp value through fixed steps. Awake
 * spawns the chosen car as myplayer at spawnPointA, and Update sends an empty fuel bar to Loss.
 * Won and Loss close the run once through the shared wonlose flag and store currency, experience
 * and the star digit at index 4 of StarLevel in PlayerPrefs. The result buttons then load other
 * scenes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;
using UnityEngine.Advertisements;

public class Level5 : MonoBehaviour {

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
    private bool wonlose, won; 
    private int star;
    // For Damage Calculation
    public Image damageBar;

    void Awake()
    {
         int i = 0;
        PlayerPrefs.SetInt("starHit", 0);
        // Each _cars index becomes part of the fuel and damage key names; a match at index 0
        // stores FuelPP0 and DamagePP0. With no match, the Inspector's carInUse is spawned and the
        // old keys stay.
        foreach (GameObject c in _cars)
        {
            if (c.name == PlayerPrefs.GetString("carChoice"))
            {
                carInUse = c;
                PlayerPrefs.SetString("FuelPP", "FuelPP" + i);
                PlayerPrefs.SetString("DamagePP", "DamagePP" + i);
            }
            i++;
        }

        playerCarA = GameObject.Instantiate(carInUse, spawnPointA.transform.position, spawnPointA.transform.rotation);

        // The clone takes the name myplayer so Won and Loss can find and destroy it.
        carInUse = playerCarA;
        carInUse.name = "myplayer";
        playerCarA.AddComponent<HitAndRun5>();
        playerCarA.GetComponent<DisableOpponent>().enabled = false;

        if (GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
            GetComponent<AudioSource>().clip = sound;
            GetComponent<AudioSource>().Stop();
        }
    }

    void Start () {
        levelstar = PlayerPrefs.GetString("StarLevel");
        playerCarA.GetComponent<Customizations>().projector.gameObject.SetActive(false);
    }
	
	void Update () {
        // The empty-bar check repeats every frame, but wonlose makes Loss act only once.
        if (VFB.verticle.fillAmount == 0)
        {
            Loss();
        }
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("Scene3Level");
        }
    }
    public void Won()
    {
        if (wonlose)
            return;
        won = true;
        wonlose = true;
        CarControl.SetActive(false);
        fuelDamageObject.SetActive(true);
        Destroy(GameObject.Find("myplayer"));
        Destroy(GameObject.Find("aiplayer"));
        
        // LevelComp climbs one step per win along 1, 5, 20: a stored 0 becomes 1, 3 becomes 5 and
        // 12 becomes 20. A value of 20 or more is left unchanged.
        if (PlayerPrefs.GetInt("LevelComp") < 1)
        {
            PlayerPrefs.SetInt("LevelComp", 1);
        }
        else if (PlayerPrefs.GetInt("LevelComp") < 5)
        {
            PlayerPrefs.SetInt("LevelComp", 5);
        }
        else if (PlayerPrefs.GetInt("LevelComp") < 20)
        {
            PlayerPrefs.SetInt("LevelComp", 20);
        }
        star = PlayerPrefs.GetInt("starHit");
        PlayerPrefs.SetInt("WinTotal", PlayerPrefs.GetInt("WinTotal") + 1);
        PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 500);
        // Index 4 of StarLevel holds this level's digit. It is replaced when it is 0 or beaten by
        // star, and a 9 at index 5 then becomes 0. Example: "111109" with star 1 gives "111119",
        // then "111110". A stored digit equal to or above star leaves StarLevel unchanged.
        if (levelstar[4] == '0' && levelstar[5] == '9')
        {
            levelstar = levelstar.Remove(4, 1);
            levelstar = levelstar.Insert(4, star.ToString());
            levelstar = levelstar.Remove(5, 1);
            levelstar = levelstar.Insert(5, "0");
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (levelstar[4] == '0' && levelstar[5] != '9')
        {
            levelstar = levelstar.Remove(4, 1);
            levelstar = levelstar.Insert(4, star.ToString());
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (int.Parse(levelstar[4].ToString()) < star && levelstar[5] != '9')
        {
            levelstar = levelstar.Remove(4, 1);
            levelstar = levelstar.Insert(4, star.ToString());
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (int.Parse(levelstar[4].ToString()) < star && levelstar[5] == '9')
        {
            levelstar = levelstar.Remove(4, 1);
            levelstar = levelstar.Insert(4, star.ToString());
            levelstar = levelstar.Remove(5, 1);
            levelstar = levelstar.Insert(5, "0");
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        wonUI.SetActive(true);
                
        Camera.main.transform.position = new Vector3(1000, 1000, 1000);
        canvasObj.SetActive(false);
        Destroy(arrow);
        ColecVDTxt.text = PlayerPrefs.GetInt("CollVD").ToString();
        // Three stars give 10 experience, two give 6, one gives 3 and none gives 1, with one timed
        // star reveal per star earned. Any other value adds no experience and leaves xpGainTxt as
        // it was.
        if (star == 3)
        {
            xpGainTxt.text = "10";
            PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 10);
            Invoke("star1", 1);
            Invoke("star2", 1.5f);
            Invoke("star3", 2);
        }
        else if (star == 2)
        {
            PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 6);
            xpGainTxt.text = "6";
            Invoke("star1", 1);
            Invoke("star2", 1.5f);
        }
        else if (star == 1)
        {
            PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 3);
            xpGainTxt.text = "3";
            Invoke("star1", 1);
        }
        else if (star == 0)
        {
            PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 1);
            xpGainTxt.text = "1";
        }
    }
    void ads()
    {
        // A preloaded interstitial is shown first, then Unity Ads if ready; otherwise only a
        // preload starts and no ad appears.
        if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
        }
        else if (Advertisement.IsReady()) {
            Advertisement.Show();
        }
        else
        {
            AppLovin.PreloadInterstitial();
        }
        
    }
    public void Loss()
    {
        if (wonlose)
            return;
        wonlose = true;
        fuelDamageObject.SetActive(true);
        CarControl.SetActive(false);
        Destroy(GameObject.Find("copCar"));
        Destroy(GameObject.Find("myplayer"));
        Destroy(GameObject.Find("aiplayer"));
        PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 50);
        // The stored flags, not the bars, pick the message: 0 under OutOfFuel selects the fuel
        // message, then 0 under FullyDamage selects the damage message, and otherwise the generic
        // failure message shows.
        if (PlayerPrefs.GetInt("OutOfFuel") == 0)
        {
            LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
        }
        else if (PlayerPrefs.GetInt("FullyDamage") == 0)
        {
            LostTxt.text = "\"Fully Damage. Please Repair from Garage\"";
        }
        else
        {
            LostTxt.text = "\"Mission Failed\"";
        }
        ColecVDLostTxt.text = PlayerPrefs.GetInt("CollVD").ToString();
        lossUI.SetActive(true);
        Camera.main.transform.position = new Vector3(1000, 1000, 1000);
        canvasObj.SetActive(false);
        Destroy(GameObject.Find("myplayer"));
        Destroy(arrow);
    }
    public void menu()
    {
        Application.LoadLevel("Scene2Main");
    }
    public void Restart()
    {
        // The reload happens only when both bars are non-empty; the fuel message takes priority
        // over the damage one.
        if (VFB.verticle.fillAmount == 0)
        {
            AndroidMessage.Create("Out of fuel", "Please refill.");
        }
        else if (damageBar.fillAmount == 0)
        {
            AndroidMessage.Create("Car has damaged", "Please repair.");
        }
        else
        {
            Application.LoadLevel(Application.loadedLevelName);
        }
    }
    public void Garage()
    {
        Application.LoadLevel("Scene4CarShop");
    }
    public void next()
    {
        // The won flag keeps ads off the loss screen's path to the level list.
        if (won) {
            ads();
        }
        
        Application.LoadLevel("Scene3Level");
    }
    /// <summary>
    /// star1 to star3 are reached through Invoke by name from Won; renaming any of them silently
    /// stops its reveal.
    /// </summary>
    public void star1()
    {
        starTxt.text = "★ ☆ ☆";
        starparticle[0].SetActive(true);
        GetComponent<AudioSource>().PlayOneShot(sound);
    }
    public void star2()
    {
        starTxt.text = "★ ★ ☆";
        starparticle[1].SetActive(true);
        GetComponent<AudioSource>().PlayOneShot(sound);
    }
    public void star3()
    {
        starTxt.text = "★ ★ ★";
        starparticle[2].SetActive(true);
        GetComponent<AudioSource>().PlayOneShot(sound);
    }
    public void HomeBtn()
    {
        Application.LoadLevel("Scene2Main");
    }
}
