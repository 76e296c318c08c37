/*
 * Runs a round built like Level8's, with a bomb sequence added. TreasureClick, allowed once,
 * removes the treasure and shows the bomb button; holding that button fills a bar each frame, and
 * a full bar places the bomb and starts a 90-second countdown. When the countdown ends the camera
 * shakes and Loss follows after a delay unless the round has already ended. Won and Loss do their
 * work only once via wonlose, store rewards in preferences and swap the HUD for a result panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;   // Required when using Lists
using UnityEngine.Advertisements;

public class Level9 : MonoBehaviour {
    
    public GameObject fuelDamageObject;

    public VehicleFuelBar VFB;

    public GameObject[] _cars;
    public GameObject carInUse;
    public GameObject spawnPointA, spawnPointB;
    public GameObject wonUI, lossUI;
    /// <summary>
    /// Bomb stays inactive until BombBar fills; Treasure is destroyed by TreasureClick.
    /// </summary>
    public GameObject Bomb, Treasure, BombBtn, BombBarObject;

    public Image BombBar;

    public GameObject TreasureBtn;
    public Text Timer;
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
    public AudioClip sound;
    bool wonlose;
    string levelstar;
    public CameraShake cameraShake;
    bool timeUp;
    int star = 0;

    /// <summary>
    /// True between BombDownClick and BombUpClick; Update grows BombBar only while it is set.
    /// </summary>
    bool bombBool;

    /// <summary>
    /// oneTime3 limits TreasureClick to one run; startTimer begins the countdown once the bar
    /// fills.
    /// </summary>
    public bool oneTime3, startTimer;

    bool won;

    public Image damageBar;

    /// <summary>
    /// Seconds left; stays at 90 until startTimer is set, then drops by Time.deltaTime each frame.
    /// </summary>
    float time = 90f;


    void Awake()
    {
        int Count = 0;
        PlayerPrefs.SetInt("starHit", 0);

        // The last matching name wins and its index names the FuelPP and DamagePP keys, so a match
        // at index 2 stores FuelPP2.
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
        // Won and Loss find the player car by this name.
        carInUse.name = "myplayer";
        playerCarA.AddComponent<HitAndRun9>();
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
        if(VFB.verticle.fillAmount == 0)
        {
            Loss();
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("Scene3Level");
        }

        if(startTimer)
        {
            time -= Time.deltaTime;

            // Example: time 75.5 gives seconds 15, hundredths 50 and minutes 1, shown as 01 : 15 :
            // 050.
            var seconds = (int)(time % 60);//Use the euclidean division for the seconds.
            var hundredths = (int)((time * 100) % 100);
            int totalMinutes = (int)time / 60;
            int minutes = totalMinutes % 60;

            if(!timeUp)
                Timer.text = string.Format("{0:00} : {1:00} : {2:000}", minutes, seconds, hundredths);

            // timeUp freezes the display at "0" and schedules Loss only once; the 3 s delay
            // leaves time for the camera shake.
            if(time <= 0 && !timeUp)
            {
                timeUp = true;
                Timer.text = "0";
                // No shake if Won or Loss has already ended the round.
                if (!wonlose)
                    cameraShake.enabled = true;
                // If Won runs during the delay, wonlose makes this Loss return at once.
                Invoke("Loss", 3f);
            }
        }
      

        if (bombBool)
        {
            // Grows 0.004 per frame, so a full bar takes 250 frames, about 4.2 s at 60 fps; the
            // fill time follows the frame rate.
            BombBar.fillAmount = BombBar.fillAmount + 0.004f;

            // Image caps fillAmount at 1, so this test becomes true exactly when the bar is full.
            if(BombBar.fillAmount >= 1)
            {
                BombBarObject.SetActive(false);
                BombBtn.SetActive(false);
                Bomb.SetActive(true);
                startTimer = true;
                Timer.gameObject.SetActive(true);
            }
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

        // Awake reset starHit to 0, so only this round's increments count.
        star = PlayerPrefs.GetInt("starHit");

        PlayerPrefs.SetInt("WinTotal", PlayerPrefs.GetInt("WinTotal") + 1);
        PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 500);

        // Same rule as Level8 at characters 8 and 9: a '0' at index 8 is always replaced by star,
        // a nonzero digit only when star is higher, and each rewrite turns a '9' at index 9 into
        // '0'. Example: '3','9' with star 1 stays as is.
        if (levelstar[8] == '0' && levelstar[9] == '9')
        {
            levelstar = levelstar.Remove(8, 1);
            levelstar = levelstar.Insert(8, star.ToString());
            levelstar = levelstar.Remove(9, 1);

            levelstar = levelstar.Insert(9, "0");


            PlayerPrefs.SetString("StarLevel", levelstar);
        }

        else if (levelstar[8] == '0' && levelstar[9] != '9')
        {
            levelstar = levelstar.Remove(8, 1);
            levelstar = levelstar.Insert(8, star.ToString());


            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if ((int.Parse(levelstar[8].ToString()) < star) && (levelstar[9] != '9'))
        {
            levelstar = levelstar.Remove(8, 1);
            levelstar = levelstar.Insert(8, star.ToString());


            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if ((int.Parse(levelstar[8].ToString()) < star) && (levelstar[9] == '9'))
        {
            levelstar = levelstar.Remove(8, 1);
            levelstar = levelstar.Insert(8, star.ToString());
            levelstar = levelstar.Remove(9, 1);

            levelstar = levelstar.Insert(9, "0");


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

        fuelDamageObject.SetActive(true);
        
        // Unlike Level8's Loss, this one moves the camera to 50000 on each axis and leaves
        // aiplayer in place.
        Camera.main.transform.position = new Vector3(50000, 50000, 50000);

        Destroy(GameObject.Find("myplayer"));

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


    public void TreasureClick()
    {
        // oneTime3 is never cleared in this class, so only the first click swaps the treasure for
        // the bomb button.
        if(!oneTime3)
        {
            oneTime3 = true;
            Destroy(Treasure);
            TreasureBtn.SetActive(false);
            BombBtn.SetActive(true);
        }
        
    }

    public void BombDownClick()
    {
       
        // Each press restarts the bar from empty, so releasing early loses the progress.
        BombBar.fillAmount = 0;
        BombBarObject.SetActive(true);
        bombBool = true;
    }

    public void BombUpClick()
    {
        // Releasing hides the bar and stops its growth.
        BombBarObject.SetActive(false);
        bombBool = false;
    }
}
