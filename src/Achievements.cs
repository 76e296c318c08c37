/*
 * Plays a click sound and opens the Google Play achievements screen. When Google Play is not
 * connected, it connects first and opens the screen from a one-time connection callback.
 */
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
			GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;
			SA_Singleton<GooglePlayConnection>.Instance.connect();
			return;
		}
		
		
		SA_Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
		
		
  }

  /// <summary>
  /// Removes itself before acting, so each connect request opens the screen once, whatever the
  /// result says.
  /// </summary>
  void OnConnectionResult(GooglePlayConnectionResult result) {
		GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;
		SA_Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
  }
}
