/*
 * Runs one race level: Awake spawns the chosen car as myplayer, Update turns an empty fuel bar
 * into a loss, and Won or Loss closes the run. The wonlose flag lets only the first of Won or Loss
 * run. Results persist in PlayerPrefs: win count, currency, experience and this level's star digit
 * inside the StarLevel string. Afterwards the result buttons (Restart, next, Garage, menu) load
 * other scenes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;
using UnityEngine.Advertisements;

public class Level3 : MonoBehaviour {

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
    /// <summary>
    /// wonlose blocks whichever of Won or Loss comes second; won alone decides whether next shows
    /// an ad.
    /// </summary>
    private bool wonlose, won;
    private int star;
    // For Damage Calculation
    public Image damageBar;
    void Awake()
    {
         // i tracks each car's index in _cars, so the fuel and damage keys are per car; a match at
         // index 2 stores FuelPP2 and DamagePP2. If no name matches, the Inspector-assigned
         // carInUse is spawned and both keys keep earlier values; with duplicate names the last
         // match wins.
         int i = 0;
        PlayerPrefs.SetInt("starHit", 0);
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

        // Won and Loss find and destroy the clone through GameObject.Find by this name.
        carInUse = playerCarA;
        carInUse.name = "myplayer";
        playerCarA.AddComponent<HitAndRun3>();
        playerCarA.GetComponent<DisableOpponent>().enabled = false;

        // A source is added only when missing; the star methods pass sound to PlayOneShot, so a
        // source that already exists works without its clip set.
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
        // This runs every frame while the bar is empty, but Loss returns early after its first
        // call.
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
        Destroy(GameObject.Find("myplayer"));
        Destroy(GameObject.Find("aiplayer"));
        fuelDamageObject.SetActive(true);
        
        star = PlayerPrefs.GetInt("starHit");
        PlayerPrefs.SetInt("WinTotal", PlayerPrefs.GetInt("WinTotal") + 1);
        PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 500);
        // Index 2 of StarLevel holds this level's stars. The digit is written when it is 0 or when
        // star beats it, so a lower score never overwrites it. When the digit is written and index
        // 3 is 9, index 3 becomes 0. Example: "1109" with star 2 becomes "1129", then "1120".
        if (levelstar[2] == '0' && levelstar[3] == '9')
        {
            levelstar = levelstar.Remove(2, 1);
            levelstar = levelstar.Insert(2, star.ToString());
            levelstar = levelstar.Remove(3, 1);
            levelstar = levelstar.Insert(3, "0");
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (levelstar[2] == '0' && levelstar[3] != '9')
        {
            levelstar = levelstar.Remove(2, 1);
            levelstar = levelstar.Insert(2, star.ToString());
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (int.Parse(levelstar[2].ToString()) < star && levelstar[3] != '9')
        {
            levelstar = levelstar.Remove(2, 1);
            levelstar = levelstar.Insert(2, star.ToString());
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (int.Parse(levelstar[2].ToString()) < star && levelstar[3] == '9')
        {
            levelstar = levelstar.Remove(2, 1);
            levelstar = levelstar.Insert(2, star.ToString());
            levelstar = levelstar.Remove(3, 1);
            levelstar = levelstar.Insert(3, "0");
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        wonUI.SetActive(true);
                
        Camera.main.transform.position = new Vector3(1000, 1000, 1000);
        canvasObj.SetActive(false);
        Destroy(arrow);
        ColecVDTxt.text = PlayerPrefs.GetInt("CollVD").ToString();
        // Experience rises by 10, 6, 3 or 1 for 3, 2, 1 or 0 stars. The Invoke calls reveal stars
        // at 1, 1.5 and 2 seconds, and each one needs its starparticle entry. Any other starHit
        // value grants nothing and leaves xpGainTxt as it was.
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
        // A preloaded interstitial is tried first, then Unity Ads if ready; when neither is
        // available the call only starts a preload and nothing shows this time.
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
        // A loss still pays 50, against 500 for a win.
        PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 50);
        // The text comes from stored flags, not the bars: 0 under OutOfFuel selects the fuel
        // message; otherwise 0 under FullyDamage selects the damage one.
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
        // The fuel bar is checked before the damage bar, so only one dialog shows and the scene
        // reloads only when both are non-empty.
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
        // Only a win shows an ad; the level select scene loads either way.
        if (won) {
            ads();
        }
        
        Application.LoadLevel("Scene3Level");
    }
    /// <summary>
    /// Won calls star1 to star3 by name through Invoke, so renaming them silently stops the star
    /// display.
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
