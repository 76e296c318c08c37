// Stand-in for the Unity engine: parts that only hold state here (Rigidbody, Collider, Collision,
// Physics, AudioSource, AudioClip, Renderer, MeshRenderer, Material, ParticleSystem,
// ParticleSystemRenderer, Projector, Sprite). Nothing is simulated, rendered or played aloud.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    public class Collider : Component
    {
    }

    // What the physics engine hands to OnCollisionEnter; the host makes one for each hit it delivers.
    public class Collision
    {
    }

    public static class Physics
    {
        public static void IgnoreCollision(Collider collider1, Collider collider2)
        {
            Host.ignoredCollisions.Add(new KeyValuePair<Collider, Collider>(collider1, collider2));
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        // The clips played with PlayOneShot, in order.
        public readonly List<AudioClip> playedOneShots = new List<AudioClip>();

        public AudioClip clip { get; set; }

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { playedOneShots.Add(clip); }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material() { }

        public Material(Material source) { colors = new Dictionary<string, Color>(source.colors); }

        public void SetColor(string name, Color value) { colors[name] = value; }

        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
    }

    public class Renderer : Component
    {
        Material m_Shared;
        Renderer m_Owner;

        public string sortingLayerName { get; set; } = "Default";

        public Material sharedMaterial { get { return m_Shared; } set { m_Shared = value; } }

        // Reading material gives this renderer its own copy the first time, as Unity does; a copied
        // renderer shares the material until it reads its own.
        public Material material
        {
            get
            {
                if (m_Owner != this)
                {
                    m_Shared = m_Shared == null ? new Material() : new Material(m_Shared);
                    m_Owner = this;
                }
                return m_Shared;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public class Projector : Behaviour
    {
    }

    public class Sprite : Object
    {
    }
}
