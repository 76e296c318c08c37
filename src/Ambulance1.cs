/*
 * Follows the same waypoint driving as Ambulance, but with four waypoints and no loss trigger;
 * each AMBTag trigger advances the index at most once per second.
 */
using UnityEngine;

public class Ambulance1 : MonoBehaviour {
 public Level15 MainScript;
	private Vector3 target;
	private Quaternion rot;
	
	public Transform wp1;
	public Transform wp2;
	public Transform wp3;
	public Transform wp4;

	private bool onetime = false;
	
	public int wp;
	private float timeTake;
	
	private float turnSpeed = 1.5f;
	 
	 private Rigidbody rb;
	 
	void Start () {
		rb = GetComponent<Rigidbody>();
	}

	void Update () {
	
	Vector3 dir = target-transform.position;
	transform.Translate(Vector3.forward*0.2f);
	rot = Quaternion.LookRotation(dir);
	
	transform.rotation = Quaternion.Slerp(transform.rotation,rot,turnSpeed*Time.deltaTime);
	
	
	
	if(wp == 1)
	{
		target = wp1.position;
	}
	else if(wp == 2)
	{
		target = wp2.position;
	}
	else if(wp == 3)
	{
		target = wp3.position;
	}
	else if(wp == 4)
	{
		target = wp4.position;
	}
	
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "AMBTag")
		{
			if(!onetime)
			{
				onetime = true;
				// Entries within one second of the last counted one are ignored, so a waypoint
				// that triggers repeatedly advances wp only once.
				timeTake = Time.time + 1.0f;
				wp++;
			}
			else if(Time.time >= timeTake)
			{
				timeTake = Time.time + 1.0f;
				wp++;
			}
			
		}
	}
}
