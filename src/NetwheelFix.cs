/*
 * At start, hides every direct child unless the root object is named myplayer, aiplayer or copCar,
 * the names the level scripts search for.
 */
using UnityEngine;
using UnityEngine.Networking;

public class NetwheelFix : MonoBehaviour
{
    void Start()
    {
        if (this.transform.root.name != "myplayer" && this.transform.root.name != "aiplayer" && this.transform.root.name != "copCar")
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(false);

            }
        }
    }

}
