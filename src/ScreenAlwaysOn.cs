/*
 * Stops the device screen from dimming or sleeping once this object starts.
 */
using UnityEngine;

public class ScreenAlwaysOn : MonoBehaviour {

	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

}
