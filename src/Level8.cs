/*
 * Runs one level round. Awake spawns the car named by the carChoice preference, Update calls Loss
 * once the fuel bar is empty, and Won or Loss ends the round, guarded by wonlose so only the first
 * does its work. Won pays rewards into preferences, may raise this level's digit in the StarLevel
 * string and reveals stars with timed Invoke calls. The other public methods are button handlers
 * that load scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;   // Required when using Lists
using UnityEngine.Advertisements;

public class Level8 : MonoBehaviour 
{
    public GameObject fuelDamageObject;

    public VehicleFuelBar VFB;

    /// <summary>
    /// Searched by name against carChoice; the index of the match also names the FuelPP and
    /// DamagePP preference keys.
    /// </summary>
    public GameObject[] _cars;
    public GameObject carInUse;
    public GameObject spawnPointA, spawnPointB;
    public GameObject wonUI, lossUI;
	public GameObject[] starparticle;
	public Text LostTxt;
	public Text xpGainTxt;
	public Text ColecVDTxt;
	public Text ColecVDLostTxt;
	public Text starTxt;
    private GameObject playerCarA, playerCarB;
	public GameObject canvasObj;
    public GameObject CarControl;
    public GameObject arrow;
    string levelstar;
    public AudioClip sound;
    /// <summary>
    /// Set by whichever of Won or Loss runs first; later calls to either return at once.
    /// </summary>
    bool wonlose;
    bool won;

    int star = 0;

    public Image damageBar;


    void Awake()
    {
        int Count = 0;
        PlayerPrefs.SetInt("starHit", 0);

        // Every element is checked, so with duplicate names the last match wins; with no match
        // carInUse keeps its inspector value. Example: a match at index 2 stores FuelPP2 and
        // DamagePP2.
        foreach (GameObject go in _cars)
        {
            if (go.name == PlayerPrefs.GetString("carChoice"))
            {
                carInUse = go;
                PlayerPrefs.SetString("FuelPP", "FuelPP" + Count.ToString());
                PlayerPrefs.SetString("DamagePP", "DamagePP" + Count.ToString());


            }


            Count++;
        }


        playerCarA = Instantiate(carInUse, spawnPointA.transform.position, spawnPointA.transform.rotation);

        carInUse = playerCarA;
        // Won and Loss find the player car by this name, and NetwheelFix keeps children active
        // only under roots with names like this.
        carInUse.name = "myplayer";
        playerCarA.AddComponent<HitAndRun8>();
        // Throws if the car prefab lacks a DisableOpponent component.
        playerCarA.GetComponent<DisableOpponent>().enabled = false;

        // star1 to star3 play through this AudioSource, so one is added if missing.
        if (GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();

            GetComponent<AudioSource>().clip = sound;

            GetComponent<AudioSource>().Stop();
        }


    }

    void Start()
    {
        levelstar = PlayerPrefs.GetString("StarLevel");
        playerCarA.GetComponent<Customizations>().projector.gameObject.SetActive(false);

    }

    void Update()
    {
        if(VFB.verticle.fillAmount == 0)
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
        if (wonlose) return;
        won = true;
        wonlose = true;

        CarControl.SetActive(false);

        Destroy(GameObject.Find("myplayer"));
        Destroy(GameObject.Find("aiplayer"));

        fuelDamageObject.SetActive(true);


        // Awake reset starHit to 0, so only increments made during this round count.
        star = PlayerPrefs.GetInt("starHit");

        PlayerPrefs.SetInt("WinTotal", PlayerPrefs.GetInt("WinTotal") + 1);
        PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 500);

        // Character 7 holds this level's star digit: a '0' is always replaced by star, a nonzero
        // digit only when star is higher, and whenever it is replaced a '9' at index 8 becomes
        // '0'. Example: '0','9' with star 2 becomes '2','0'. A non-digit other than '0' at index 7
        // makes int.Parse throw.
        if (levelstar[7] == '0' && levelstar[8] == '9')
        {
            // Remove then Insert at one index swaps a single character, so a one-digit star keeps
            // the string length.
            levelstar = levelstar.Remove(7, 1);
            levelstar = levelstar.Insert(7, star.ToString());
            levelstar = levelstar.Remove(8, 1);

            levelstar = levelstar.Insert(8, "0");


            PlayerPrefs.SetString("StarLevel", levelstar);
        }

        
        else if (levelstar[7] == '0' && levelstar[8] != '9')
        {
            levelstar = levelstar.Remove(7, 1);
            levelstar = levelstar.Insert(7, star.ToString());

            
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if ((int.Parse(levelstar[7].ToString()) < star) && (levelstar[8] != '9'))
        {
            levelstar = levelstar.Remove(7, 1);
            levelstar = levelstar.Insert(7, star.ToString());


            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if ((int.Parse(levelstar[7].ToString()) < star) && (levelstar[8] == '9'))
        {
            levelstar = levelstar.Remove(7, 1);
            levelstar = levelstar.Insert(7, star.ToString());
            levelstar = levelstar.Remove(8, 1);

            levelstar = levelstar.Insert(8, "0");


            PlayerPrefs.SetString("StarLevel", levelstar);
        }

        wonUI.SetActive(true);
        Camera.main.transform.position = new Vector3(1000, 1000, 1000);
		canvasObj.SetActive(false);
        Destroy(arrow);


		ColecVDTxt.text = PlayerPrefs.GetInt("CollVD").ToString();

        // XP by stars: 3 gives 10, 2 gives 6, 1 gives 3, 0 gives 1, and any other value adds none.
        // The Invoke calls reveal one star each at 1, 1.5 and 2 seconds.
        if (star == 3)
        {
            xpGainTxt.text = "10";
            PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 10);


            Invoke("star1", 1f);
            Invoke("star2", 1.5f);
            Invoke("star3", 2f);
        }
        else if (star == 2)
        {
            PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 6);

            xpGainTxt.text = "6";
            Invoke("star1", 1f);
            Invoke("star2", 1.5f);
        }
        else if (star == 1)
        {
            PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 3);

            xpGainTxt.text = "3";
            Invoke("star1", 1f);
        }
        else if (star == 0)
        {
            PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 1);

            xpGainTxt.text = "1";
        }

    }
    void ads()
    {
        // Shows a preloaded AppLovin interstitial, else a ready Unity Ads ad; if neither is ready
        // it only preloads one for a later call.
        if (AppLovin.HasPreloadedInterstitial())
            AppLovin.ShowInterstitial();
        else if (Advertisement.IsReady())
            Advertisement.Show();
        else
            AppLovin.PreloadInterstitial();



    }
    public void Loss()
    {
        if (wonlose) return;
        wonlose = true;

        CarControl.SetActive(false);
        Destroy(GameObject.Find("copCar"));

                Destroy(GameObject.Find("myplayer"));
                Destroy(GameObject.Find("aiplayer"));

        fuelDamageObject.SetActive(true);
        
        PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 50);

        // GetInt returns 0 for a missing key, so the fuel text shows unless OutOfFuel holds a
        // nonzero value; the damage text needs OutOfFuel nonzero and FullyDamage zero.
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
        // While the fuel or damage bar is empty a message replaces the reload; otherwise the
        // current scene loads again.
        if (VFB.verticle.fillAmount == 0)
        {
            AndroidMessage.Create("Out of fuel", "Please refill.");
        }
        else if (damageBar.fillAmount == 0)
        {
            AndroidMessage.Create("Car has damaged", "Please repair.");
        }
        else
            Application.LoadLevel(Application.loadedLevelName);
    }

    public void Garage()
    {
        Application.LoadLevel("Scene4CarShop");
    }

    public void next()
    {
        // An ad is tried only after a win; Scene3Level loads either way.
        if (won)
        {
            ads();
        }

        Application.LoadLevel("Scene3Level");

    }

    /// <summary>
    /// Invoked by name from Won; starparticle needs at least three elements for star3 to index.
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
