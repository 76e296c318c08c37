/*
 * Runs the level-select screen. Start reads the StarLevel string, one character per level, to lock
 * levels, draw star ratings and total the stars, and on every fifth visit it may ask for a rating.
 * Clicking a level button records its name, then shows that level's mission card and stores the
 * chosen level number and scene name, which play or the car shop use next. The rating dialogs save
 * the player's answer in the rated key.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarLevelManager : MonoBehaviour {
	public AudioClip sound;
	public Text[] starLevel;
	public GameObject[] Lock;
	public GameObject[] LevelNo;
	public GameObject MissionUI;
	public Image MissionUISprite;
	
	public GameObject LoadingTxt;
	public GameObject playBtn;
	
	public Text StarCountAmount;
	
	private string backLevel;
	
	public Sprite[] MissionDetail;
	
	private string levelStar;
	private string btnName;
	
	private int countStar;
	
	// "Rate Us" logic intiated
	private string rateText = "How about a rating on the Store, then?";
    private string rateUrl = "https://play.google.com/store/apps/details?id=com.Selrovia.CarSimulatorMW";
	
	
	void Awake () {
		
		// Counts visits to this screen; Start uses the count to show the rating prompt on every
		// fifth one.
		PlayerPrefs.SetInt("rateUs",PlayerPrefs.GetInt("rateUs")+1);
		if(GetComponent<AudioSource>() == null)
		{
			gameObject.AddComponent<AudioSource>();
			GetComponent<AudioSource>().clip = sound;
			GetComponent<AudioSource>().Stop();
		}
		
	}
	
	void Start()
	{
		// StarLevel needs at least as many characters as there are starLevel texts, or the
		// indexing below throws.
		levelStar = PlayerPrefs.GetString("StarLevel");
		int counter = 0;
		foreach (Text starText in starLevel)
		{
			Debug.Log(levelStar[counter].ToString());
			// '9' marks a locked level: the lock shows, the number hides and the star text is
			// cleared.
			if(levelStar[counter] == '9')
			{
				Lock[counter].SetActive(true);
				LevelNo[counter].SetActive(false);
				starText.text = string.Empty;
			}
			if(levelStar[counter] == '0')
			{
				starText.text = "☆" + "  " + "☆" + "  " + "☆";
			}
			else  if(levelStar[counter] == '1')
			{
				// Digits 1 to 3 add that many stars; a StarLevel of 3209 totals 5.
				countStar = countStar+1;
				starText.text = "★" + "  " + "☆" + "  " + "☆";
			}
			else  if(levelStar[counter] == '2')
			{
				countStar = countStar+2;
				starText.text = "★" + "  " + "★" + "  " + "☆";
			}
			else  if(levelStar[counter] == '3')
			{
				countStar = countStar+3;
				starText.text = "★" + "  " + "★" + "  " + "★";
			}
			counter++;
		}
		
		PlayerPrefs.SetInt("countStar", countStar);
		StarCountAmount.text = countStar.ToString() + "/45";
		
		//Rate us popUp
		if(PlayerPrefs.GetInt("rateUs") % 5 == 0 && PlayerPrefs.GetInt("rated") == 2)
		{
			AndroidDialog myPopUp = AndroidDialog.Create("Car Simulator 3D","Enjoying This Game?","Yes!","Not Really");
			//Register popup message response event listener
			myPopUp.ActionComplete += OnDialogClose;
		}
	}
	
	
	public void OnClicked(Button button)
	{
		// The button's name must be its level index as digits, since ShowMissionDetail parses it.
		btnName = button.name;
	}
	
	
	void Update () {
		if(Input.GetKey(KeyCode.Escape))
		{
			back();
		}
	}
	
	public void BtnClick()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		// Invoke looks up the method by name, so the string must match ShowMissionDetail.
		Invoke("ShowMissionDetail" , 0.1f);
	}
	
	void ShowMissionDetail()
	{
		// levelNolock is the 0-based index into StarLevel, so a locked level shows nothing.
		int levelNolock = int.Parse(btnName);
		if(levelStar[levelNolock] != '9')
		{
			MissionUI.SetActive(true);
			playBtn.SetActive(true);
			if(btnName == "0")
			{
				MissionUISprite.sprite = MissionDetail[0];
			}
			else if(btnName == "1")
			{
				MissionUISprite.sprite = MissionDetail[1];
			}
			else if(btnName == "2")
			{
				MissionUISprite.sprite = MissionDetail[2];
			}
			else if(btnName == "3")
			{
				MissionUISprite.sprite = MissionDetail[3];
			}
			else if(btnName == "4")
			{
				MissionUISprite.sprite = MissionDetail[4];
			}
			else if(btnName == "5")
			{
				MissionUISprite.sprite = MissionDetail[5];
			}
			else if(btnName == "6")
			{
				MissionUISprite.sprite = MissionDetail[6];
			}
			else if(btnName == "7")
			{
				MissionUISprite.sprite = MissionDetail[7];
			}
			else if(btnName == "8")
			{
				MissionUISprite.sprite = MissionDetail[8];
			}
			else if(btnName == "9")
			{
				MissionUISprite.sprite = MissionDetail[9];
			}
			else if(btnName == "10")
			{
				
				MissionUISprite.sprite = MissionDetail[10];
			}
			else if(btnName == "11")
			{
				
				MissionUISprite.sprite = MissionDetail[11];
			}
			else if(btnName == "12")
			{
				MissionUISprite.sprite = MissionDetail[12];
			}
			else if(btnName == "13")
			{
				MissionUISprite.sprite = MissionDetail[13];
			}
			else if(btnName == "14")
			{
				MissionUISprite.sprite = MissionDetail[14];
			}
			else if(btnName == "15")
			{
				MissionUISprite.sprite = MissionDetail[15];
			}
			else if(btnName == "16")
			{
				// Level 16's card is shown without a play button.
				playBtn.SetActive(false);
				MissionUISprite.sprite = MissionDetail[16];
			}
			
			// Stored numbers are 1-based: button 4 saves LevelNo 5 and the scene name level5.
			int selectedLevel = levelNolock + 1;
			PlayerPrefs.SetInt("LevelNo",selectedLevel);
			PlayerPrefs.SetString("LevelSeleced", "level" + selectedLevel.ToString());
		}
	}
	
	public void back()
	{
		
		Application.LoadLevel("Scene2Main");
	}
	
	public void play()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		LoadingTxt.SetActive(true);
		// The first level skips the car shop and starts with the first car.
		if(btnName ==  "0")
		{
			PlayerPrefs.SetString("carChoice","Car_1");
			Application.LoadLevel("Level1");
		}
		else
		{
		Application.LoadLevel("Scene4CarShop");
		}
	}
	
	public void closeDetail()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		MissionUI.SetActive(false);
	}
	
	private void onRatePopUpClose(AndroidDialogResult result)
    {
        switch (result) {
            case AndroidDialogResult.RATED:
                // Rated stores 1, remind stores 2 and decline stores 3; only 2 lets the prompt
                // return.
                PlayerPrefs.SetInt("rated",1);
                break;
            case AndroidDialogResult.REMIND:
                 PlayerPrefs.SetInt("rated",2);
                break;
            case AndroidDialogResult.DECLINED:
                 PlayerPrefs.SetInt("rated",3);
                break;
        }
       
    }
	
	
	private void OnDialogClose(AndroidDialogResult result)
	{
		switch (result) {
            case AndroidDialogResult.YES:
				
				// A yes answer opens the store rating popup, whose result is handled by
				// onRatePopUpClose.
				AndroidRateUsPopUp myPopup = AndroidRateUsPopUp.Create("Rate Us", rateText, rateUrl, "Ok, sure", "Later", "No, thanks");
                myPopup.ActionComplete += onRatePopUpClose;
                break;
            case AndroidDialogResult.NO:
                 // A no answer stores 3, the same value as declining to rate, so the prompt stops
                 // appearing.
                 PlayerPrefs.SetInt("rated",3);
                break;
		}
	}
}
