/*
 * Finish trigger: a collider whose root object is named myplayer calls level6.Won, and one under
 * aiplayer calls level6.Loss.
 */
using UnityEngine;

public class Level6WinLost : MonoBehaviour {

    public Level6 level6;

	
  

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.transform.root.name == "myplayer")
        {
            Debug.Log("wo");
            level6.Won();
        }
        else if (other.gameObject.transform.root.name == "aiplayer")
        {
            level6.Loss();
        }
      
        
    }

   

}
