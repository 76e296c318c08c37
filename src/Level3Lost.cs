/*
 * Ends the Level3 race as a loss when anything rooted at aiplayer enters this trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level3Lost : MonoBehaviour {
    public Level3 level3;
    void Start () {
	
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.transform.root.name == "aiplayer")
        {
            level3.Loss();
        }
    }
}
