/*
 * Runs a single-car level. Awake spawns the car chosen in PlayerPrefs at spawn point A and names
 * it "myplayer", and Update ends the run as lost once the fuel bar is empty. Won and Loss share
 * one flag, so only the first call takes effect. Each of them removes the car and controls, saves
 * rewards and progress to PlayerPrefs and shows its result panel. On a win the star count read
 * from "starHit" sets the XP and schedules the star reveals, and the remaining public methods are
 * buttons that load scenes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Level16 : MonoBehaviour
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
    /// <summary>
    /// Set by whichever of Won or Loss runs first; both return at once afterwards, so Update
    /// calling Loss on every frame with an empty tank has no further effect.
    /// </summary>
    bool wonlose;
    /// <summary>
    /// Copy of "StarLevel"; Won edits its characters at index 15 and 16 and saves it back.
    /// </summary>
    string levelstar;
    bool won;
    int star;
    public Image damageBar;


    #region awake-start
    private void Awake()
    {
        int count = 0;
        // Reset here so Won counts only the stars gathered in this run.
        PlayerPrefs.SetInt("starHit",0);
        // count is the car's index in _cars, so the third entry stores "FuelPP2" and "DamagePP2".
        // With no break the last matching name wins, and with no match carInUse keeps its
        // inspector value.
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
        // Won and Loss look the car up by this name through GameObject.Find.
        carInUse.name = "myplayer";
        playerCarA.AddComponent<HitAndRun16>();
        playerCarA.GetComponent<DisableOpponent>().enabled = false;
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

        playerCarA.GetComponent<Customizations>().projector.gameObject.SetActive(false);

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
        fuelDamageObject.SetActive(true);
        Destroy(GameObject.Find("myplayer"));
        // Raises LevelComp to the next of 1, 5 or 20 and never lowers it: 0 becomes 1, 3 becomes
        // 5, 7 becomes 20, and 20 or more is left as is.
        if(PlayerPrefs.GetInt("LevelComp") < 1)
        {
            PlayerPrefs.SetInt("LevelComp", 1);
        }
        else if(PlayerPrefs.GetInt("LevelComp") < 5)
        {
            PlayerPrefs.SetInt("LevelComp", 5);
        }
        else if(PlayerPrefs.GetInt("LevelComp") < 20)
        {
            PlayerPrefs.SetInt("LevelComp", 20);
        }


        star = PlayerPrefs.GetInt("starHit");
        PlayerPrefs.SetInt("WinTotal",PlayerPrefs.GetInt("WinTotal") + 1);
        PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar") + 500);

        // Index 15 holds this level's best star digit. A stored '0' is always replaced by the new
        // count, any other digit only by a higher one: '1' with 3 stars becomes '3', while '2'
        // with 1 star stays. Whenever the digit is written, a '9' at index 16 also becomes '0'.
        if (levelstar[15] == '0' && levelstar[16] == '9')
        {
            levelstar = levelstar.Remove(15, 1);
            levelstar = levelstar.Insert(15, star.ToString());
            levelstar = levelstar.Remove(16, 1);
            levelstar = levelstar.Insert(16, "0");
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (levelstar[15] == '0' && levelstar[16] != '9')
        {
            levelstar = levelstar.Remove(15, 1);
            levelstar = levelstar.Insert(15, star.ToString());
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (int.Parse(levelstar[15].ToString()) < star && levelstar[16] != '9')
        {
            levelstar = levelstar.Remove(15, 1);
            levelstar = levelstar.Insert(15, star.ToString());
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (int.Parse(levelstar[15].ToString()) < star && levelstar[16] == '9')
        {
            levelstar = levelstar.Remove(15, 1);
            levelstar = levelstar.Insert(15, star.ToString());
            levelstar = levelstar.Remove(16, 1);
            levelstar = levelstar.Insert(16, "0");
            PlayerPrefs.SetString("StarLevel", levelstar);
        }

        wonUI.SetActive(true);
        Camera.main.transform.position = new Vector3(1000f, 1000f, 1000f);
        canvasObj.SetActive(false);
        Destroy(arrow);
        ColecVDTxt.text = PlayerPrefs.GetInt("CollVD").ToString();

        // 3 stars give 10 XP, 2 give 6, 1 gives 3 and 0 gives 1, and Invoke staggers one reveal
        // per star at 1, 1.5 and 2 seconds.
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
    /// Shows a preloaded AppLovin interstitial, or else a ready Unity Ads ad; if neither is
    /// available it only starts an AppLovin preload for a later call.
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
        wonlose = true;
        CarControl.SetActive(false);
        fuelDamageObject.SetActive(true);
        Destroy(GameObject.Find("myplayer"));
        PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar") + 50);

        // PlayerPrefs.GetInt returns 0 for a key never set. OutOfFuel at 0 takes priority over
        // FullyDamage at 0, and the generic text appears only when both are non-zero.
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

        // Reloads the current scene only when both the fuel bar and damageBar are non-zero;
        // otherwise a native Android message is shown and the result screen stays.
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
    public void next()
    {
        if (won)
        {
            ads();
        }
        Application.LoadLevel("Scene3Level");
    }
    /// <summary>
    /// Reached only by name through Invoke in Won, as are star2 and star3, so renaming any of them
    /// silently drops its reveal.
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

}
