using UnityEngine;

public class MoveForward : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Fixed step per frame with no deltaTime, so speed changes with frame rate.
        transform.Translate(Vector3.right * 0.5f);
    }

}
