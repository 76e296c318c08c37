/*
 * Runs a two-car race: Awake spawns the chosen car from _cars at spawn point A as myplayer and a
 * recoloured copy at B as aiplayer, and Start schedules StartTimer calls that count down, release
 * the AI car and then hand control to the player. Won and Loss end the race and share the wonlose
 * flag, so whichever runs first decides the result and later calls return at once. Won stores
 * currency, XP and the star count in PlayerPrefs and reveals stars on a timer, while the remaining
 * public methods load other scenes from buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;

public class Level6 : MonoBehaviour {

    public GameObject fuelDamageObject;
    /// <summary>
    /// Its verticle image serves as the fuel gauge: a fill of exactly 0 triggers Loss from Update
    /// and blocks Restart.
    /// </summary>
    public VehicleFuelBar VFB;

    //player conponents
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

    GameObject playerCarA;
    GameObject playerCarB;
    public GameObject canvasObj;

    public GameObject CarControl;
    public GameObject arrow;


    private string levelstar;

    private int timerTime = 3;
    public Text Timer;

    private bool wonlose = false;

    public AudioClip sound;

    int star;

    bool won = false;

    public Image damageBar;
    void Awake()
    {
        // Index of each car in _cars; the matching index names per-car PlayerPrefs keys, such as
        // FuelPP2 and DamagePP2 for index 2.
        int i = 0;
        // Reset on every level load; Won reads starHit back as the stars earned in this run.
        PlayerPrefs.SetInt("starHit", 0);
        foreach (GameObject car in _cars)
        {
            // If several cars share the chosen name the last one is used; if none match, carInUse
            // keeps its inspector value.
            if (car.name == PlayerPrefs.GetString("carChoice"))
            {
                carInUse = car;
                PlayerPrefs.SetString("FuelPP", "FuelPP" + i.ToString());
                PlayerPrefs.SetString("DamagePP", "DamagePP" + i.ToString());

            }
            i++;
        }

        playerCarA = Instantiate(carInUse, spawnPointA.transform.position, spawnPointA.transform.rotation);
        carInUse = playerCarA;
        carInUse.name = "myplayer";
        //for FuelDamegeFun
        playerCarA.AddComponent<HitAndRun6>();
        playerCarA.GetComponent<Customizations>().enabled=false;

        playerCarA.GetComponent<DisableOpponent>().enabled = false;

        // carInUse now points at the spawned player car, so this clones that instance, with its
        // added components and enabled states, rather than the _cars entry.
        playerCarB = Instantiate(carInUse, spawnPointB.transform.position, spawnPointB.transform.rotation);
        carInUse = playerCarB;
        carInUse.name = "aiplayer";

        // Turning off standard input keeps the second car from reading the player's controls;
        // StartTimer enables its random input at GO.
        playerCarB.GetComponent<VehicleStandardInput>().enabled = false;
        playerCarB.GetComponent<VehicleStandardInput>().enabled = false;

        MeshRenderer bodyMesh= playerCarB.gameObject.transform.Find("CarBody").GetComponent<MeshRenderer>();
        // Renderer.material gives this renderer its own material instance, so the random colour
        // tints only this car.
        bodyMesh.material.SetColor("_Color", new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1));

        playerCarB.GetComponent<DisableOpponent>().enabled = false;
        // The clip is only assigned when the AudioSource is created here; the star methods pass
        // sound to PlayOneShot directly, so they play either way.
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

        // Calls at 0, 1, 2, 3 and 3.2 seconds show 3, 2, 1 and GO, then clear the text, so the
        // player's controls appear 0.2 seconds after the AI car starts.
        StartTimer();
        Invoke("StartTimer", 1);
        Invoke("StartTimer", 2);
        Invoke("StartTimer", 3);
        Invoke("StartTimer", 3.2f);


        playerCarA.GetComponent<Customizations>().projector.gameObject.SetActive(false);
        playerCarB.GetComponent<Customizations>().projector.gameObject.SetActive(false);
    }

    void Update()
    {
        if (VFB.verticle.fillAmount == 0)
        {
            Loss();

        }
        if (Input.GetKey(KeyCode.Escape))
            Application.LoadLevel("Scene3Level");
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

        // Taken together the branches do this: if the character at index 5 is '0' or a digit below
        // star, it becomes star, and a '9' at index 6 becomes '0'; otherwise the string is
        // unchanged. Example: 'abcde09' with star 2 becomes 'abcde20'. The string needs at least 7
        // characters, and a non-digit at index 5 makes int.Parse throw.
        if (levelstar[5] == '0' && levelstar[6] == '9')
        {

            levelstar = levelstar.Remove(5, 1);
            levelstar = levelstar.Insert(5, star.ToString());

            levelstar = levelstar.Remove(6, 1);
            levelstar = levelstar.Insert(6, "0");
            PlayerPrefs.SetString("StarLevel", levelstar);

        }
        else if (levelstar[5] == '0' && levelstar[6] != '9')
        {
            levelstar = levelstar.Remove(5, 1);
            levelstar = levelstar.Insert(5, star.ToString());
            PlayerPrefs.SetString("StarLevel", levelstar);

        }
        else if (int.Parse(levelstar[5].ToString()) < star && levelstar[6] != '9')
        {
            levelstar = levelstar.Remove(5, 1);
            levelstar = levelstar.Insert(5, star.ToString());
            PlayerPrefs.SetString("StarLevel", levelstar);

        }
        else if (int.Parse(levelstar[5].ToString()) < star && levelstar[6] == '9')
        {
            levelstar = levelstar.Remove(5, 1);
            levelstar = levelstar.Insert(5, star.ToString());

            levelstar = levelstar.Remove(6, 1);
            levelstar = levelstar.Insert(6, "0");
            PlayerPrefs.SetString("StarLevel", levelstar);
        }

        wonUI.SetActive(true);
        Camera.main.transform.position = new Vector3(1000f, 1000f, 1000f);
        canvasObj.SetActive(false);
        Destroy(arrow);

        ColecVDTxt.text = PlayerPrefs.GetInt("CollVD").ToString();

        // XP by star count: 3 gives 10, 2 gives 6, 1 gives 3 and 0 gives 1, with stars lighting up
        // at 1, 1.5 and 2 seconds; any other count adds no XP.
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
    /// Prefers a preloaded AppLovin interstitial, then a ready Unity Ads ad; when neither is
    /// available it only requests a preload, so nothing shows this time.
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
        CarControl.SetActive(false);
        fuelDamageObject.SetActive(true);
        Destroy(GameObject.Find("myplayer"));
        Destroy(GameObject.Find("aiplayer"));

        PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 50);
        // Flags are checked in order, OutOfFuel then FullyDamage; a missing key reads as 0, so an
        // unset OutOfFuel picks the fuel message.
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

    public void menu()
    {
        Application.LoadLevel("Scene2Main");
    }

    public void Restart()
    {
        // Reloading is refused while the fuel gauge or damageBar is empty, with an AndroidMessage
        // popup instead; otherwise the current scene reloads and all level state starts over.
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

    public void next()
    {
        // ads
        if (won)
        {
            ads();

        }

        Application.LoadLevel("Scene3Level");
    }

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

    public void StartTimer()
    {

        // For timerTime 3 down to 0 this shows the countdown and GO, where GO also enables the AI
        // car's random input; the call after GO clears the text and enables the player controls.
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
            playerCarB.GetComponent<VehicleRandomInput>().enabled = true;
        }
        else
        {
            Timer.text = string.Empty;

            CarControl.SetActive(true);
        }
        timerTime -= 1;

    }

}
