using UnityEngine;

public class Achievements : MonoBehaviour {

  public AudioClip sound;

  void Start()
  {
    if (GetComponent<AudioSource> () == null) 
    {		
      gameObject.AddComponent<AudioSource> ();	
      GetComponent<AudioSource> ().clip = sound;
      GetComponent<AudioSource> ().Stop ();
    }
	}
	public void showAchievementsUI1(){

    GetComponent<AudioSource> ().PlayOneShot (sound);
    
    if(GooglePlayConnection.state!= GPConnectionState.STATE_CONNECTED) {
			SA_Singleton<GooglePlayConnection>.Instance.connect();
		}
		
		
		SA_Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
		
		
  }
}
