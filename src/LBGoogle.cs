/*
 * Submits the player's saved xP to one Google Play leaderboard and shows that leaderboard. A
 * button press connects first if needed. Then the connection callback, or the press itself when
 * already connected, loads the leaderboards. The load callback checks that the board exists, shows
 * it and submits the score. Each callback unsubscribes itself, so every press runs the chain once.
 */
using UnityEngine;

public class LBGoogle : MonoBehaviour {
	int xp;
	private string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";


	public AudioClip sound;

	void Start()
	{
		// Sends a custom analytics event with fixed values on every start.
		UnityEngine.Analytics.Analytics.CustomEvent ("gameOver", new System.Collections.Generic.Dictionary<string, object>
		                                             {
			{ "potions", 5 },
			{ "coins", 100 },
			{ "activeWeapon", "Weapon_102" }
		});
		if (GetComponent<AudioSource> () == null) 
		{		
			gameObject.AddComponent<AudioSource> ();	
			GetComponent<AudioSource> ().clip = sound;
			GetComponent<AudioSource> ().Stop ();
		}
		
		
	}



	public void SubmitScoreToGoogleLB(){
		GetComponent<AudioSource> ().PlayOneShot(sound);
		
		if(GooglePlayConnection.state!= GPConnectionState.STATE_CONNECTED) {
			GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;
			SA_Singleton<GooglePlayConnection>.Instance.connect();
			return;
		}
		
		
		
		GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
		SA_Singleton<GooglePlayManager>.Instance.LoadLeaderBoards ();
		
	}
	
	private void OnConnectionResult(GooglePlayConnectionResult result) {
		// Continues to the leaderboard load without checking whether the connection succeeded.
		GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;
		GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
		SA_Singleton<GooglePlayManager>.Instance.LoadLeaderBoards ();
	}
		
		
		
		
	private void OnLeaderBoardsLoaded(GooglePlayResult result) {
			GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;
			
			
			if(result.isSuccess) {
				
				// Stops silently when the loaded list has no board with this ID, so no score is
				// submitted.
				if(SA_Singleton<GooglePlayManager>.Instance.GetLeaderBoard(LEADERBOARD_ID) == null) {
					
					return;
				}
				
				
				GPLeaderBoard leaderBoard = SA_Singleton<GooglePlayManager>.Instance.GetLeaderBoard(LEADERBOARD_ID);
				
				
				SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(LEADERBOARD_ID);
				xp=PlayerPrefs.GetInt("xP");
				
				
				SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById(LEADERBOARD_ID, xp);

			} else {
				AndroidMessage.Create("Leader-Boards Loaded error: ", result.message);
			}
	}
	
	
}
