/*
 * Rocks the object about its z axis: starting up or down according to i, it picks a random roll
 * every three seconds, alternating sign, and Update eases toward it.
 */
using UnityEngine;

public class Flight : MonoBehaviour {

public int i;
	private Quaternion target;

	// Use this for initialization
	void Start () {
		if(i==1)
		{
			UpMethod();
		}
		else
		{
			DownMethod();
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime);
	}
	
	void UpMethod()
	{
		target = Quaternion.Euler(0,0, Random.Range(1f,7f));
		Invoke("DownMethod",3.0f);
	}
	
	void DownMethod()
	{
		target = Quaternion.Euler(0,0, Random.Range(-1f,-7f));
		Invoke("UpMethod",3.0f);
	}
}
