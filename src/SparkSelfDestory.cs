/*
 * Destroys this object one second after it starts, unless its hierarchy root is named myplayer.
 */
using UnityEngine;

public class SparkSelfDestory : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke("destorySelf",1);
	}
	public void destorySelf()
	{
		if(transform.root.name != "myplayer")
		{
			Destroy(gameObject);
		}
	}
}
