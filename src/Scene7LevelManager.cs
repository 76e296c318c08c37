/*
 * Runs the settings screen: it shows and toggles the background sound flag, stores the chosen
 * control scheme, and navigates back, to the main menu, or to a privacy page, all through
 * PlayerPrefs and scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scene7LevelManager : MonoBehaviour {
	public AudioClip sound;
	private string backLevel;
	public Sprite[] SoundOnOff;
	public Image soundBtn;
	
	public GameObject CreditsUi;
	public GameObject LoadingTxt;
	
	// Use this for initialization
	void Start () {
		// Values of SoundON other than 0 or 1 leave the button's sprite as set in the scene.
		if(PlayerPrefs.GetInt("SoundON") == 1)
		{
			soundBtn.sprite = SoundOnOff[0];
		}
		else if(PlayerPrefs.GetInt("SoundON") == 0)
		{
			soundBtn.sprite = SoundOnOff[1];
		}
		if(GetComponent<AudioSource>()== null)
		{
			gameObject.AddComponent<AudioSource>();
			GetComponent<AudioSource>().clip = sound;
			GetComponent<AudioSource>().Stop();
		}
		
		
	}
	void Update () {
		if(Input.GetKey(KeyCode.Escape))
		{
			back();
		}
	}
	
	public void back()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		Application.LoadLevel("Scene3Level");
	}
	
	public void menu()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		LoadingTxt.SetActive(true);
		Application.LoadLevel("Scene2Main");
	}
	public void tilt()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		// The control scheme is stored as one of the strings tilt, steer or slider.
		PlayerPrefs.SetString("control","tilt");
	}
	public void steer()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		PlayerPrefs.SetString("control","steer");
	}
	public void slider()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		PlayerPrefs.SetString("control","slider");
	}
	
	public void bgSoundOnOff()
	{
		if(PlayerPrefs.GetInt("SoundON") == 1)
		{
			PlayerPrefs.SetInt("SoundON",0);			
			soundBtn.sprite = SoundOnOff[0];
		}
		else if(PlayerPrefs.GetInt("SoundON") == 0)
		{
			PlayerPrefs.SetInt("SoundON",1);			
			soundBtn.sprite = SoundOnOff[1];
		}
		
		// Reloading the settings scene makes Start redraw the button from the new flag.
		Application.LoadLevel("Scene7Setting");
		
	}
	
	public void CreditsUiOn()
	{
		CreditsUi.SetActive(true);
	}
	
	public void CreditsUiOf()
	{
		CreditsUi.SetActive(false);
	}
	
	public void PP()
	{
		// Opens the privacy policy page in the external browser.
		Application.OpenURL("http://www.oneaudience.com/privacy/?package_name=com.Selrovia.CarSimulatorMW");
	}
}
