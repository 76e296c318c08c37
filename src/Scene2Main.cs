/*
 * Drives the main menu: its buttons play a click sound, then quit, load scenes, toggle panels,
 * share or open links. Start also counts launches to show the MoreGame panel once. It reads the
 * previous BackLevel value and then stores this scene's name there.
 */
using UnityEngine;

public class Scene2Main : MonoBehaviour {
	private string backLevel;
	public GameObject howToPlay,DailyReward;
	public AudioClip sound;
	public GameObject LoadingTxt, MoreGame;
	public GameObject btnOffer, btnPreRegister;


	// Use this for initialization
	void Start () {
		

		// Launch counter: the first start sets 1, the second sets 2, and the third sets 3 and
		// shows the MoreGame panel. After that the value stays at 3 and this code never shows the
		// panel again.
		if (!PlayerPrefs.HasKey("MoreGame")) {

			PlayerPrefs.SetInt("MoreGame", 1);

		}else if(PlayerPrefs.GetInt("MoreGame")==1){
			PlayerPrefs.SetInt("MoreGame", 2);
		}else if(PlayerPrefs.GetInt("MoreGame")==2){
			PlayerPrefs.SetInt("MoreGame", 3);
			this.MoreGame.SetActive(true);

		}

		if (GetComponent<AudioSource> () == null) 
        {		
            gameObject.AddComponent<AudioSource> ();	
            GetComponent<AudioSource> ().clip = sound;
            GetComponent<AudioSource> ().Stop ();
        }
		// The value is read before it is overwritten, so backLevel holds the previously saved
		// name.
		backLevel = PlayerPrefs.GetString("BackLevel");
		PlayerPrefs.SetString("BackLevel", Application.loadedLevelName);


		// Both buttons pulse by 0.1 in scale, one second per cycle, looping back and forth.
		iTween.PunchScale(btnOffer, iTween.Hash("amount", new Vector3(0.1f,0.1f,0.1f), "time", 1, "looptype", iTween.LoopType.pingPong));
		iTween.PunchScale(btnPreRegister, iTween.Hash("amount", new Vector3(0.1f,0.1f,0.1f), "time", 1, "looptype", iTween.LoopType.pingPong));

	
		
	}
	
	// Update is called once per frame
	void Update () {
		// On Android the back button reports as Escape, so pressing it quits from the menu.
		if (Input.GetKey(KeyCode.Escape)) {
			Application.Quit();
		}

	}

	public void exit(){

		GetComponent<AudioSource> ().PlayOneShot(sound);
		Application.Quit ();
	}
	public void rateUs(){
		
		GetComponent<AudioSource> ().PlayOneShot(sound);

		Application.LoadLevel ("Scene8RateUs");
		
	}
	public void play(){

		GetComponent<AudioSource> ().PlayOneShot (sound);
		LoadingTxt.SetActive(true);
		Application.LoadLevel ("Scene3Level");
	}
	public void HowToPlay(){
		GetComponent<AudioSource> ().PlayOneShot (sound);
		howToPlay.SetActive(true);
	}
	public void CloseHowToPlay(){
		GetComponent<AudioSource> ().PlayOneShot (sound);
		howToPlay.SetActive(false);
	}

	public void share(){
		GetComponent<AudioSource> ().PlayOneShot (sound);
        AndroidSocialGate.StartShareIntent("Best Game", "Play Car Simulator Most Wonted https://play.google.com/store/apps/developer?id=Selrovia", string.Empty );
	}

	public void CloseDailyReward(){
		
		GetComponent<AudioSource> ().PlayOneShot (sound);
		DailyReward.SetActive(false);
		
	}

	public void OpenPreRegister(){
		
		Application.OpenURL("https://docs.google.com/forms/d/e/YOUR_FORM_ID/viewform?c=0&w=1");
		
	}

	public void OpenFbPage(){
			
		Application.OpenURL("https://www.facebook.com/Selrovia/");
		
	}
	}
