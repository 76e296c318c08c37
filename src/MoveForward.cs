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
        transform.Translate(new Vector3(1, 0, 0) * 0.5f);
    }

}
