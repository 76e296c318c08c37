/*
 * Drives this object along up to nine assigned waypoints. Each frame it moves forward a fixed step
 * and turns gradually toward the current waypoint. Entering a trigger tagged AMBTag advances the
 * waypoint index, while entering the object named WP9 calls Loss on the level script instead.
 */
using UnityEngine;

public class Ambulance : MonoBehaviour {
public Level11 MainScript;
	private Vector3 target;
	private Quaternion rot;
	
	public Transform wp1;
	public Transform wp2;
	public Transform wp3;
	public Transform wp4;
	public Transform wp5;
	public Transform wp6;
	public Transform wp7;
	public Transform wp8;
	public Transform wp9;

	private bool onetime = false;
	
	/// <summary>
	/// 1-based index of the waypoint being chased; values outside 1 to 9 leave target unchanged.
	/// </summary>
	public int wp;
	private float timeTake;
	
	private float turnSpeed = 1.5f;
	 
	 private Rigidbody rb;
	 
	void Start () {
		rb = GetComponent<Rigidbody>();
	}

	void Update () {
	
	// The direction uses the target from the previous frame, since target is refreshed below after
	// the move and turn.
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
	else if(wp == 5)
	{
		target = wp5.position;
	}
	else if(wp == 6)
	{
		target = wp6.position;
	}
	else if(wp == 7)
	{
		target = wp7.position;
	}
	else if(wp == 8)
	{
		target = wp8.position;
	}
	else if(wp == 9)
	{
		target = wp9.position;
	}
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.name == "WP9")
		{
			MainScript.Loss();
		}
		else if(other.gameObject.tag == "AMBTag")
		{
			// Ignoring further contact with this waypoint's collider keeps it from being counted
			// again.
			Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
			Debug.Log(wp.ToString());
			Debug.Log(other.name);
		wp++;
		}
	}
}
