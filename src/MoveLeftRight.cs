/*
 * Bobs the object up and down by one unit without end: each 2.5-second linear iTween move calls
 * the opposite move when it completes.
 */
using UnityEngine;

public class MoveLeftRight : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        moveDown();
    }

    void MoveUp()
    {
        iTween.MoveBy(gameObject, iTween.Hash("y", 1f, "time", 2.5f, "easetype", "linear", "oncomplete", "moveDown"));
    }

    void moveDown()
    {
        iTween.MoveBy(gameObject, iTween.Hash("y", -1f, "time", 2.5f, "easetype", "linear", "oncomplete", "MoveUp"));
    }
}
