/*
 * Runs a timed bomb level: Awake spawns the chosen car from _cars at spawn point A as myplayer,
 * and Update runs a 90-second clock and fills a bomb bar while the bomb button is held. A full bar
 * calls Won; an empty fuel gauge, or the clock passing zero followed by a 3-second delay, calls
 * Loss. Both share the wonlose flag, so whichever runs first decides the result and later calls
 * return at once. Won stores currency, XP and the star count in PlayerPrefs and reveals stars on a
 * timer.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;

public class Level7 : MonoBehaviour {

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

    public GameObject BombBarObject;
    public Image BombBar;
    public GameObject Bomb;
    public GameObject BombBtn;


    public Text starTxt;

    GameObject playerCarA;
    GameObject playerCarB;
    public GameObject canvasObj;

    public GameObject CarControl;
    public GameObject arrow;

   
    private string levelstar;

    public Text Timer;

    /// <summary>
    /// Enabled once when the clock runs out; Loss destroys this component.
    /// </summary>
    public CameraShake cameraShake;

    int star;
    /// <summary>
    /// Seconds left on the level clock; Update subtracts frame time every frame, so it keeps
    /// falling below 0.
    /// </summary>
    private float time =90;
    /// <summary>
    /// True while the bomb button is held; Update fills BombBar only then.
    /// </summary>
    bool bombBool = false;

    bool timeUp = false;

    private bool wonlose = false;

    bool won = false;

    public Image damageBar;

    public AudioClip sound;

    void Awake()
    {
        // Matches the chosen car by name; the matching index builds the FuelPP and DamagePP key
        // names, and a later duplicate overrides an earlier one.
        int i = 0;
        PlayerPrefs.SetInt("starHit", 0);
        foreach (GameObject car in _cars)
        {
            if (car.name == PlayerPrefs.GetString("carChoice"))
            {
                carInUse = car;
                PlayerPrefs.SetString("FuelPP", "FuelPP" + i.ToString());
                PlayerPrefs.SetString("DamagePP", "DamagePP" + i.ToString());

            }
            i++;
        }

        // Only the player car is spawned here; this script creates no aiplayer for Won and Loss to
        // find.
        playerCarA = Instantiate(carInUse, spawnPointA.transform.position, spawnPointA.transform.rotation);
        carInUse = playerCarA;
        carInUse.name = "myplayer";
        //for FuelDamegeFun
        
        playerCarA.AddComponent<HitAndRun7>();

        playerCarA.GetComponent<DisableOpponent>().enabled = false;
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
        if (VFB.verticle.fillAmount == 0)
        {
            Loss();

        }
        if (Input.GetKey(KeyCode.Escape))
            Application.LoadLevel("Scene3Level");

        //timer 
        time -= Time.deltaTime;
        int secs = (int)(time % 60);//Use the euclidean division for the seconds.
        // Example: time 75.437 gives mins 1, secs 15 and hundredths 43, shown as 01 : 15 : 043.
        int mins = (int)time / 60;

        mins = mins % 60;

        int hundredths = (int)((time * 100) % 100);
        if (!timeUp)
            Timer.text = string.Format("{0:00} : {1:00} : {2:000}", mins, secs, hundredths);
        // timeUp makes the timeout run once. It shakes the camera unless a result is already
        // shown, and Loss follows 3 seconds later unless a win has already set wonlose.
        if ( time <= 0 && timeUp == false)
        {
            timeUp = true;
            Timer.text = "0";
            if (!wonlose)
                cameraShake.enabled = true;
            Invoke("Loss", 3f);

        }



        // bomb floatBar
        if (bombBool)
        {
            // Grows 0.004 per frame, so a full bar takes 250 frames of holding, about 4.2 seconds
            // at 60 frames per second; the fill time depends on frame rate.
            BombBar.fillAmount = BombBar.fillAmount + .004f;
            // The bomb objects are hidden even if a result already exists, since Won then returns
            // early.
            if (BombBar.fillAmount >= 1f)
            {
                BombBarObject.SetActive(false);
                BombBtn.SetActive(false);
                Bomb.SetActive(false);
                Won();

            }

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

        star = PlayerPrefs.GetInt("starHit");

        PlayerPrefs.SetInt("WinTotal", PlayerPrefs.GetInt("WinTotal") + 1);
        PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 500);

        // Same rule at indices 6 and 7: a '0' or a digit below star at index 6 becomes star, and a
        // '9' at index 7 becomes '0'. Example: 'abcdef09' with star 3 becomes 'abcdef30'. The
        // string needs at least 8 characters.
        if (levelstar[6] == '0' && levelstar[7] == '9')
        {

            levelstar = levelstar.Remove(6, 1);
            levelstar = levelstar.Insert(6, star.ToString());

            levelstar = levelstar.Remove(7, 1);
            levelstar = levelstar.Insert(7, "0");
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (levelstar[6] == '0' && levelstar[7] != '9')
        {
            levelstar = levelstar.Remove(6, 1);
            levelstar = levelstar.Insert(6, star.ToString());
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (int.Parse(levelstar[6].ToString()) < star && levelstar[7] != '9')
        {
            levelstar = levelstar.Remove(6, 1);
            levelstar = levelstar.Insert(6, star.ToString());
            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (int.Parse(levelstar[6].ToString()) < star && levelstar[7] == '9')
        {
            levelstar = levelstar.Remove(6, 1);
            levelstar = levelstar.Insert(6, star.ToString());

            levelstar = levelstar.Remove(7, 1);
            levelstar = levelstar.Insert(7, "0");
            PlayerPrefs.SetString("StarLevel", levelstar);
        }

        wonUI.SetActive(true);
        Camera.main.transform.position = new Vector3(1000f, 1000f, 1000f);
        canvasObj.SetActive(false);
        Destroy(arrow);

        ColecVDTxt.text = PlayerPrefs.GetInt("CollVD").ToString();

        // 3 stars give 10 XP, 2 give 6, 1 gives 3 and 0 gives 1; stars light up at 1, 1.5 and 2
        // seconds, and any other count adds nothing.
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

    /// <summary>
    /// Shows a preloaded AppLovin interstitial or else a ready Unity Ads ad; with neither, it only
    /// starts an AppLovin preload and shows nothing now.
    /// </summary>
    void ads()
    {
        if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
        }
        else if (UnityEngine.Advertisements.Advertisement.IsReady())
            UnityEngine.Advertisements.Advertisement.Show();
        else
            AppLovin.PreloadInterstitial();


    }

    public void Loss()
    {
       

        if (wonlose)
            return;

        wonlose = true;
        fuelDamageObject.SetActive(true);
        CarControl.SetActive(false);
        // Also removes the CameraShake component and any object named copCar before the loss panel
        // appears.
        Destroy(cameraShake);
        Destroy(GameObject.Find("copCar"));
        Destroy(GameObject.Find("myplayer"));
        Destroy(GameObject.Find("aiplayer"));

        PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 50);

        // OutOfFuel is checked before FullyDamage, and a missing key reads as 0.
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

    public void menu()
    {
        Application.LoadLevel("Scene2Main");
    }
    /// <summary>
    /// Refused with an AndroidMessage popup while the fuel gauge or damageBar is empty; otherwise
    /// the current scene reloads from scratch.
    /// </summary>
    public void Restart()
    {
        if (VFB.verticle.fillAmount == 0)
        {
            AndroidMessage.Create("Out of fuel", "Please refill.");
            return;

        }
        else if (damageBar.fillAmount == 0)
        {
            AndroidMessage.Create("Car has damaged", "Please repair.");
            return;

        }



        Application.LoadLevel(Application.loadedLevelName);
    }

    public void Garage()
    {
        Application.LoadLevel("Scene4CarShop");
    }

    /// <summary>
    /// An ad is attempted only after a win.
    /// </summary>
    public void next()
    {
        // ads
        if(won)
        {
            ads();

        }

        Application.LoadLevel("Scene3Level");
    }

    /// <summary>
    /// Needs starparticle to have at least three entries; each step plays the sound clip once on
    /// the AudioSource ensured in Awake.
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

    /// <summary>
    /// Pressing restarts the bar from empty, so releasing early through BombUpClick loses the
    /// progress and the button must stay held for the whole fill.
    /// </summary>
    public void BombDownClick()
    {
        BombBar.fillAmount = 0f;
        BombBarObject.SetActive(true);
        bombBool = true;
    }

    /// <summary>
    /// Hides the bar and stops the fill; fillAmount stays as is until the next press resets it.
    /// </summary>
    public void BombUpClick()
    {
        BombBarObject.SetActive(false);
        bombBool = false;
    }
}
