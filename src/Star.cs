/*
 * Collects a star when the player touches it: it counts the hit in PlayerPrefs, removes itself,
 * plays effects and redraws a three-star display from the running count.
 */
using UnityEngine;
using UnityEngine.UI;

public class Star : MonoBehaviour {
	public GameObject particleManager;
	public GameObject soundManager;
	
	public Text StarCount;
	  
	public GameObject starTxt;
	
	private int xP;
	
	void Start () {
		
	}
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.transform.root.name == "myplayer")
		{
			PlayerPrefs.SetInt("starHit",PlayerPrefs.GetInt("starHit")+1);
		// Destroy takes effect at the end of the frame, so the effects and the display update
		// below still run.
		Destroy(gameObject);
		particleManager.GetComponent<ParticleSystem>().Play();
		soundManager.GetComponent<AudioSource>().Play();
		iTween.PunchScale(starTxt, iTween.Hash("amount", new Vector3(2, 2, 0), "time", 2f, "delay", 0f));
		}
		
		// The display refresh runs on any trigger entry, and counts above 3 leave the text
		// unchanged.
		if(PlayerPrefs.GetInt("starHit") == 0)
		{
			StarCount.text = "☆" + " " + "☆" + " " + "☆";
		}
		else if(PlayerPrefs.GetInt("starHit") == 1)
		{
			StarCount.text = "★" + " " + "☆" + " " + "☆";
		}
		else if(PlayerPrefs.GetInt("starHit") == 2)
		{
			StarCount.text = "★" + " " + "★" + " " + "☆";
		}
		else if(PlayerPrefs.GetInt("starHit") == 3)
		{
			StarCount.text = "★" + " " + "★" + " " + "★";
		}
	}	
}
