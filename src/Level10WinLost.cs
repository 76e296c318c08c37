/*
 * Finish trigger that reports to Level10 which car arrived.
 */
using UnityEngine;

public class Level10WinLost : MonoBehaviour {

	public Level10 level10;
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// The root's name is checked, so any child collider of a car counts.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.transform.root.name == "myplayer") {
			Debug.Log("wo");
			level10.Won();
		} else if(other.gameObject.transform.root.name == "aiplayer"){
			level10.Loss();
		}
	}

}
