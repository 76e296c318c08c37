/*
 * Ends the race on trigger entry: the player's root car wins and the AI's root car loses.
 */
using UnityEngine;

public class Level2WinLost : MonoBehaviour {
	public Level2 level2;

	void Start () 
	{
	
	}
	
	void OnTriggerEnter (Collider other) 
	{
		if(other.gameObject.transform.root.name == "myplayer")
		{
        	level2.Won();
		}
		else if(other.gameObject.transform.root.name == "aiplayer")
		{
			level2.Loss();
		}
    }
}
