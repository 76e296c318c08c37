/*
 * Puts this particle system's renderer in the Particles sorting layer at start.
 */
using UnityEngine;

public class ParticleCamera : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        Renderer pr = GetComponent<ParticleSystemRenderer>();

        pr.sortingLayerName = "Particles";
	}
}
