/*
 * Spins the object 2 degrees about its local z axis each frame, so its speed follows the frame
 * rate.
 */
using UnityEngine;

public class TireRotation : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
		transform.Rotate(Vector3.forward*2.0f);
	}
}
