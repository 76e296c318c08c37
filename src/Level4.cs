/*
 * Runs a race level that can start from either of two spawn points, chosen by the stored
 * level4Spawn value. Awake picks the spawn point and the player's car, and Update or a Level4Lost
 * trigger reports a loss. Won and Loss share the wonlose guard, so only the first one takes
 * effect. Rewards, experience and the star digit at index 3 of StarLevel are stored in
 * PlayerPrefs. resetClick returns later runs to the first spawn point.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;
using UnityEngine.Advertisements;

public class Level4 : MonoBehaviour {

    public GameObject fuelDamageObject;
    public VehicleFuelBar VFB;
    public GameObject[] _cars;
    public GameObject carInUse;
    public GameObject spawnPointA, spawnPointB;
    public GameObject wonUI, lossUI;
    public GameObject[] starparticle;
    public Text LostTxt, xpGainTxt, ColecVDTxt, ColecVDLostTxt;
    public GameObject resetBtn;
    public Text starTxt;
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
        // On a first run the key is created as 0. A stored 1 makes Awake show the reset button and
        // spawn at spawnPointB.
        if (!PlayerPrefs.HasKey("level4Spawn"))
        {
            PlayerPrefs.SetInt("level4Spawn", 0);
        }
        if (PlayerPrefs.GetInt("level4Spawn") == 1)
        {
            resetBtn.SetActive(true);
        }
        // The index i names the per-car keys: a match at _cars[1] stores FuelPP1 and DamagePP1.
        // When nothing matches, the carInUse set in the Inspector is spawned and the keys are left
        // unchanged.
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
        if (PlayerPrefs.GetInt("level4Spawn") == 0)
        {
            playerCarA = GameObject.Instantiate(carInUse, spawnPointA.transform.position, spawnPointA.transform.rotation);
        }
        else if (PlayerPrefs.GetInt("level4Spawn") == 1)
        {
            playerCarA = GameObject.Instantiate(carInUse, spawnPointB.transform.position, spawnPointB.transform.rotation);
        }

        // The spawned clone replaces the prefab reference and is renamed myplayer; Won, Loss and
        // Level4Lost all identify it by that name.
        carInUse = playerCarA;
        carInUse.name = "myplayer";
        playerCarA.AddComponent<HitAndRun4>();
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
        // Loss runs its body only once, even though this check repeats every frame while the bar
        // stays empty.
        if (VFB.verticle.fillAmount == 0)
        {
            Loss();
        }
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("Scene3Level");
        }
    }
    /// <summary>
    /// The spawn choice is cleared before Restart runs, so it stays 0 even when Restart refuses
    /// because a bar is empty.
    /// </summary>
    public void resetClick()
    {
        PlayerPrefs.SetInt("level4Spawn", 0);
        Restart();
    }
    public void Won()
    {
        if (wonlose)
            return;
        won = true;
        wonlose = true;
        fuelDamageObject.SetActive(true);
        CarControl.SetActive(false);
        Destroy(GameObject.Find("myplayer"));
        Destroy(GameObject.Find("aiplayer"));
        
        star = PlayerPrefs.GetInt("starHit");
        PlayerPrefs.SetInt("WinTotal", PlayerPrefs.GetInt("WinTotal") + 1);
        PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 500);
        // Index 3 of StarLevel is this level's digit and index 4 the one after. The digit is
        // replaced when it is 0 or lower than star, and a 9 at index 4 then becomes 0. Example:
        // "11109" with star 3 gives "11139", then "11130". An equal or higher stored digit leaves
        // the string unsaved.
        if (levelstar[3] == '0' && levelstar[4] == '9')
        {
            levelstar = levelstar.Remove(3, 1);
            levelstar = levelstar.Insert(3, star.ToString());
            levelstar = levelstar.Remove(4, 1);
            levelstar = levelstar.Insert(4, "0");
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (levelstar[3] == '0' && levelstar[4] != '9')
        {
            levelstar = levelstar.Remove(3, 1);
            levelstar = levelstar.Insert(3, star.ToString());
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (int.Parse(levelstar[3].ToString()) < star && levelstar[4] != '9')
        {
            levelstar = levelstar.Remove(3, 1);
            levelstar = levelstar.Insert(3, star.ToString());
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (int.Parse(levelstar[3].ToString()) < star && levelstar[4] == '9')
        {
            levelstar = levelstar.Remove(3, 1);
            levelstar = levelstar.Insert(3, star.ToString());
            levelstar = levelstar.Remove(4, 1);
            levelstar = levelstar.Insert(4, "0");
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        wonUI.SetActive(true);
                
        Camera.main.transform.position = new Vector3(1000, 1000, 1000);
        canvasObj.SetActive(false);
        Destroy(arrow);
        ColecVDTxt.text = PlayerPrefs.GetInt("CollVD").ToString();
        // Three stars give 10 experience and three timed reveals, two give 6, one gives 3, none
        // gives 1. Each reveal reads starparticle at index 0 to 2. Values above 3 add nothing.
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
        // When no ad source is ready, this only requests an interstitial preload for a later call.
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
        // The consolation payment of 50 is added before the loss message is chosen.
        PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 50);
        // A stored 0 under OutOfFuel wins over a 0 under FullyDamage; when neither is 0, the
        // generic failure text shows.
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
        // An empty fuel bar or damage bar blocks the reload and shows an Android dialog instead.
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
        // An ad plays only after a win, and the level list loads after it either way.
        if (won) {
            ads();
        }
        
        Application.LoadLevel("Scene3Level");
    }
    /// <summary>
    /// Each star method plays sound on this object's AudioSource, which Awake makes sure exists.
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
