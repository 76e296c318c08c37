/*
 * An empty component that Level8 and Level9 disable on the spawned player car.
 */
using UnityEngine;
using UnityEngine.Networking;

[AddComponentMenu("Networking/DisableOpponent.cs")]
public class DisableOpponent : MonoBehaviour
{
}
