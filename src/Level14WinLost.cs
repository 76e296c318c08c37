/*
 * Ends the Level14 race when a car enters this trigger: the player's root object calls Won and the
 * opponent's calls Loss.
 */
using UnityEngine;

public class Level14WinLost : MonoBehaviour {
	
	public Level14 level14;
	
	// Use this for initialization
	void Start () {
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.transform.root.name == "myplayer") {
			level14.Won();
		} 
		else if (other.gameObject.transform.root.name == "aiplayer") {
			level14.Loss();
		} 
	}
}
