/*
 * Runs a two-car race. Awake spawns the chosen car as "myplayer" at spawn point A, and at point B
 * a randomly tinted copy of it as "aiplayer" with its standard input turned off. Start schedules
 * five StartTimer calls that count 3, 2, 1, GO, releasing the AI at GO and the player's controls
 * 0.2 seconds later, and it hands the player's projector to the shadow receiver. Won and Loss
 * share one flag, so only the first takes effect, and each of them removes both cars, saves
 * rewards to PlayerPrefs and shows the result panel.
 */
using System;
using System.Collections.Generic;
using FastShadowReceiver;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Level2 : MonoBehaviour
{
    public MeshShadowReceiver meshShadowReceiver;
    public GameObject dirLight;

    public GameObject fuelDamageObject;
    public VehicleFuelBar VFB;
    public GameObject[] _cars;
    public GameObject carInUse;
    public GameObject spawnPointA;
    public GameObject spawnPointB;
    public Text Timer;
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
    string levelstar;
    /// <summary>
    /// Countdown step shown by the next StartTimer call; each call lowers it by one, from 3 down
    /// past 0.
    /// </summary>
    int timerTime = 3;
    bool wonlose;
    int star;
    bool won;
    public Image damageBar;

    #region awake-start
    private void Awake()
    {
        int count = 0;
        PlayerPrefs.SetInt("starHit",0);
        // The index of the chosen car in _cars picks the FuelPP and DamagePP keys, so index 0
        // gives "FuelPP0"; if several names match, the last one wins.
        foreach(var car in _cars)
        {
            if(car.name == PlayerPrefs.GetString("carChoice"))
            {
                carInUse = car; 
                PlayerPrefs.SetString("FuelPP","FuelPP" + count);
                PlayerPrefs.SetString("DamagePP","DamagePP" + count);
            }
            count++;
        }
        playerCarA = Instantiate(carInUse, spawnPointA.transform.position, spawnPointA.transform.rotation);
        carInUse = playerCarA;
        carInUse.name = "myplayer";
        playerCarA.AddComponent<HitAndRun2>();
        playerCarA.GetComponent<DisableOpponent>().enabled = false;
        // The AI car is cloned from the spawned player instance rather than the prefab, so it also
        // carries the HitAndRun2 component added just above.
        playerCarB = Instantiate(carInUse, spawnPointB.transform.position, spawnPointB.transform.rotation);
        carInUse = playerCarB;

        // Reading material gives this renderer its own material copy, so the random opaque tint
        // changes neither the prefab nor the player's car.
        var body =  playerCarB.gameObject.transform.Find("CarBody").GetComponent<MeshRenderer>();
        body.material.SetColor("_Color",new Color(UnityEngine.Random.Range(0.0f,1.0f),UnityEngine.Random.Range(0.0f,1.0f),UnityEngine.Random.Range(0.0f,1.0f),1.0f ));

        carInUse.name = "aiplayer";
        // Player input is switched off on the AI car, and it only starts driving when StartTimer
        // enables its VehicleRandomInput at GO.
        playerCarB.GetComponent<EVP.VehicleStandardInput>().enabled = false;
        playerCarB.GetComponent<DisableOpponent>().enabled = false;

        if (gameObject.GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
            gameObject.GetComponent<AudioSource>().clip = sound;
            gameObject.GetComponent<AudioSource>().Stop();
        }
    }
    void Start()
    {
        levelstar = PlayerPrefs.GetString("StarLevel");

        StartTimer();
        Invoke("StartTimer", 1);
        Invoke("StartTimer", 2);
        Invoke("StartTimer", 3);
        Invoke("StartTimer", 3.2f);
        // Only the player's projector stays visible: the AI's is hidden, and the player's is
        // handed to the mesh shadow receiver, while its Customizations gets dirLight as sunObject
        // before startShad is set.
        playerCarB.GetComponent<Customizations>().projector.gameObject.SetActive(false);

        meshShadowReceiver.unityProjector = playerCarA.GetComponent<Customizations>().projector;
        playerCarA.GetComponent<Customizations>().sunObject = dirLight;
        playerCarA.GetComponent<Customizations>().startShad = true;

    }
    #endregion
    
    #region update
    void Update()
    {
        if (VFB.verticle.fillAmount == 0)
        {
            Loss();
        }
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("Scene3Level");
        }

    }
    #endregion
    
    #region Win-Lost
    public void Won()
    {
        if (wonlose)
        {
            return;
        }
        won = true;
        wonlose = true;
        CarControl.SetActive(false);
        meshShadowReceiver.gameObject.SetActive(false);
        Destroy(GameObject.Find("myplayer"));
        Destroy(GameObject.Find("aiplayer"));
        fuelDamageObject.SetActive(true);

        star = PlayerPrefs.GetInt("starHit");
        PlayerPrefs.SetInt("WinTotal",PlayerPrefs.GetInt("WinTotal") + 1);
        PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar") + 500);


        // Index 1 holds this level's best star digit. '0' is always overwritten with the new count
        // and any other digit only by a higher count, so '2' with 3 stars becomes '3' while '3'
        // with 2 stays. Each time the digit is written, a '9' at index 2 is reset to '0'.
        if (levelstar[1] == '0' && levelstar[2] == '9')
        {
            levelstar = levelstar.Remove(1, 1);
            levelstar = levelstar.Insert(1, star.ToString());
            levelstar = levelstar.Remove(2, 1);
            levelstar = levelstar.Insert(2, "0");
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (levelstar[1] == '0' && levelstar[2] != '9')
        {
            levelstar = levelstar.Remove(1, 1);
            levelstar = levelstar.Insert(1, star.ToString());
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (int.Parse(levelstar[1].ToString()) < star && levelstar[2] != '9')
        {
            levelstar = levelstar.Remove(1, 1);
            levelstar = levelstar.Insert(1, star.ToString());
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (int.Parse(levelstar[1].ToString()) < star && levelstar[2] == '9')
        {
            levelstar = levelstar.Remove(1, 1);
            levelstar = levelstar.Insert(1, star.ToString());
            levelstar = levelstar.Remove(2, 1);
            levelstar = levelstar.Insert(2, "0");
            PlayerPrefs.SetString("StarLevel", levelstar);
        }

        wonUI.SetActive(true);
        Camera.main.transform.position = new Vector3(1000f, 1000f, 1000f);
        canvasObj.SetActive(false);
        Destroy(arrow);
        ColecVDTxt.text = PlayerPrefs.GetInt("CollVD").ToString();

        // XP and reveals follow the star count, from 10 XP with three reveals at 1, 1.5 and 2
        // seconds for 3 stars down to 1 XP with none for 0.
        if (star == 3)
        {
            xpGainTxt.text = "10";
            PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP") + 10);
            Invoke("star1",1);
            Invoke("star2",1.5f);
            Invoke("star3",2);
        }
        else if(star == 2)
        {         
            PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP") + 6);
            xpGainTxt.text = "6";
            Invoke("star1",1);
            Invoke("star2",1.5f);
        }
        else if(star == 1)
        {
            PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP") + 3);
            xpGainTxt.text = "3";
            Invoke("star1",1);
        }
        else if(star == 0)
        {
            PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP") + 1);
            xpGainTxt.text = "1";
        }
    }

    /// <summary>
    /// Tries a preloaded AppLovin interstitial first, then a ready Unity Ads ad, and otherwise only
    /// starts an AppLovin preload so a later win can show one.
    /// </summary>
    void ads()
    {
        if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
        }
        else if (Advertisement.IsReady())
        {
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
        {
            return;
        }
        // Same teardown as Won, but a loss adds only 50 to EarnedVDollar against 500 for a win.
        meshShadowReceiver.gameObject.SetActive(false);
        wonlose = true;
        fuelDamageObject.SetActive(true);
        CarControl.SetActive(false);
        Destroy(GameObject.Find("myplayer"));
        Destroy(GameObject.Find("aiplayer"));
        PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar") + 50);
        // A key never set reads as 0, so the fuel message comes first, then the damage message,
        // and the race-lost text appears only when both flags are non-zero.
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
            LostTxt.text = "\"You can't Beat Zak\"";
        }

        ColecVDLostTxt.text = PlayerPrefs.GetInt("CollVD").ToString();
        lossUI.SetActive(true);
        Camera.main.transform.position = new Vector3(1000f, 1000f, 1000f);
        canvasObj.SetActive(false);
        Destroy(GameObject.Find("myplayer"));
        Destroy(arrow);
    }
    #endregion

    #region buitton function
    public void menu()
    {
        Application.LoadLevel("Scene2Main");
    }
    public void Restart()
    {

        // The restart is refused with an Android message while either the fuel bar or damageBar is
        // at zero.
        if (VFB.verticle.fillAmount == 0)
        {
            AndroidMessage.Create("Out of fuel", "Please refill.");
        }
        else
        {
            if(damageBar.fillAmount == 0)
            {
                AndroidMessage.Create("Car has damaged", "Please repair.");
            }
            else{
                Application.LoadLevel(Application.loadedLevelName);
            }
        }
    }
    public void Garage()
    {
        Application.LoadLevel("Scene4CarShop");
    }
    /// <summary>
    /// An ad is tried only after a win; the level list loads either way.
    /// </summary>
    public void next()
    {
        if (won)
        {
            ads();
        }
        Application.LoadLevel("Scene3Level");
    }
    /// <summary>
    /// star1 to star3 are called only by name through Invoke in Won; each one sets starTxt,
    /// activates its starparticle entry and plays sound once.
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
    #endregion

    /// <summary>
    /// Called five times from Start, at 0, 1, 2, 3 and 3.2 seconds. timerTime 3, 2 and 1 show their
    /// digit, and 0 shows "GO" and starts the AI driving. The fifth call, at -1, clears the text
    /// and activates the player's CarControl, and any later call would do the same.
    /// </summary>
    public void StartTimer()
    {
        if (timerTime == 3)
        {
            Timer.text = "3";
        }
        else if (timerTime == 2)
        {
            Timer.text = "2";
        }
        else if (timerTime == 1)
        {
            Timer.text = "1";
        }
        else if (timerTime == 0)
        {
            Timer.text = "GO";

            playerCarB.GetComponent<EVP.VehicleRandomInput>().enabled = true;
        }
        else
        {
            Timer.text = string.Empty;
            CarControl.SetActive(true);
        }

        timerTime--;
    }
}
