using UnityEngine;

/// <summary>
/// While enabled, shakes this transform around where it stood for shakeDuration seconds, then puts
/// it back and disables itself. The bomb levels enable it when their timer runs out.
/// </summary>
public class CameraShake : MonoBehaviour {
	private float shakeDuration = 1f;
	private float shakeAmount = 0.7f;
	private float timeLeft;
	private bool shaking;
	private Vector3 originalPos;

	void Update () {
		if(!shaking)
		{
			shaking = true;
			timeLeft = shakeDuration;
			originalPos = transform.localPosition;
		}
		if(timeLeft > 0)
		{
			transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			timeLeft -= Time.deltaTime;
		}
		else
		{
			transform.localPosition = originalPos;
			shaking = false;
			enabled = false;
		}
	}
}
