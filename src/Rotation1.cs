/*
 * Rolls the object about its local z axis at 10 degrees per second.
 */
using UnityEngine;

public class Rotation1 : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
        transform.Rotate(0,0, 10 * Time.deltaTime);
    }
}
