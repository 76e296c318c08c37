/*
 * Ends the Level4 run as a loss once anything rooted at myplayer enters this trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level4Lost : MonoBehaviour {
    public Level4 level4;
    void Start () {
	
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.transform.root.name == "myplayer")
        {
            level4.Loss();
        }
    }
}
