/*
 * Spins the object about its local up axis at rotSpeed degrees per second.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{

    public float rotSpeed;

    void Update()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * rotSpeed);
    }
}
