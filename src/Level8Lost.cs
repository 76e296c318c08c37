/*
 * Calls Level8.Loss when a collider whose root object is named aiplayer enters this trigger.
 */
using UnityEngine;

public class Level8Lost : MonoBehaviour {

    public Level8 level8;
	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.transform.root.name == "aiplayer")
        {
            level8.Loss();
        }
    }
}
