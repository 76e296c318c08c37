// Stand-in for the Fast Shadow Receiver asset: a renderer that draws a projector's shadow on a
// mesh. Nothing is drawn; it holds the projector it is given.
using UnityEngine;

namespace FastShadowReceiver
{
    public class MeshShadowReceiver : MonoBehaviour
    {
        public Projector unityProjector;
    }
}
