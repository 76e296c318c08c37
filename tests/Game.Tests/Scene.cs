// Builds what a scene file would hold, the way Unity loads it: a script on an inactive object,
// every empty public field wired with a blank placeholder of its type, then the object activated.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
    // Start afresh: no objects, time 0, no keys held, empty prefs.
    public static void Fresh()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
    }

    public static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public static T Make<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    // Panels and other GameObject fields start switched off, texts and images on; arrays get 17.
    public static T Build<T>(Action<T> wire = null) where T : MonoBehaviour
    {
        return (T)Build(typeof(T), s => wire?.Invoke((T)s));
    }

    public static MonoBehaviour Build(Type type, Action<MonoBehaviour> wire)
    {
        GameObject go = Inactive(type.Name);
        MonoBehaviour script = (MonoBehaviour)Add(go, type);
        Fill(script);
        wire(script);
        go.SetActive(true);
        return script;
    }

    static Component Add(GameObject go, Type type)
    {
        return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
    }

    static void Fill(object script)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(script) != null) continue;
            Type t = f.FieldType;
            if (t.IsArray && t != typeof(string[]))
            {
                Array items = Array.CreateInstance(t.GetElementType(), 17);
                for (int i = 0; i < items.Length; i++) items.SetValue(Placeholder(t.GetElementType(), f.Name + i), i);
                f.SetValue(script, items);
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(t))
            {
                f.SetValue(script, Placeholder(t, f.Name));
            }
        }
    }

    static object Placeholder(Type t, string name)
    {
        if (t == typeof(GameObject)) return Inactive(name);
        if (t == typeof(Sprite)) return new Sprite();
        if (t == typeof(AudioClip)) return new AudioClip();
        if (t == typeof(Transform)) return new GameObject(name).transform;
        // A mission script is never a placeholder: it spawns cars when it wakes. Tests wire it.
        if (!typeof(Component).IsAssignableFrom(t) || t.Name.StartsWith("Level")) return null;
        Component c = Add(new GameObject(name), t);
        if (c is CameraShake shake) shake.enabled = false;
        if (c is MonoBehaviour && t.Assembly == typeof(Level1).Assembly) Fill(c);
        return c;
    }

    // A car prefab as the levels' _cars hold it, kept under an inactive parent.
    public static GameObject Car(string name)
    {
        GameObject car = new GameObject(name);
        car.transform.parent = Inactive("Prefabs").transform;
        car.AddComponent<Customizations>().projector = Make<Projector>("Projector");
        car.GetComponent<Customizations>().projector.transform.parent = car.transform;
        car.AddComponent<DisableOpponent>();
        car.AddComponent<EVP.VehicleStandardInput>();
        car.AddComponent<EVP.VehicleRandomInput>().enabled = false;
        car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>();
        MeshRenderer body = Make<MeshRenderer>("CarBody");
        body.sharedMaterial = new Material();
        body.transform.parent = car.transform;
        return car;
    }

    // A mission scene with the main camera and two cars; "Car_1" (index 1) is the one chosen.
    public static dynamic Mission(Type level)
    {
        if (!PlayerPrefs.HasKey("carChoice")) PlayerPrefs.SetString("carChoice", "Car_1");
        if (!PlayerPrefs.HasKey("StarLevel")) PlayerPrefs.SetString("StarLevel", "09999999999999999");
        Make<Camera>("Main Camera").tag = "MainCamera";
        dynamic mission = Build(level, s => s.GetType().GetField("_cars").SetValue(s, new[] { Car("Car_0"), Car("Car_1") }));
        Host.Step();
        return mission;
    }

    public static T Mission<T>() where T : MonoBehaviour { return (T)Mission(typeof(T)); }

    public static GameObject Player() { return GameObject.Find("myplayer"); }

    // What the physics engine would report: a trigger entered by that object's collider.
    public static void Enter(Component trigger, GameObject other)
    {
        trigger.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>() ?? other.AddComponent<Collider>());
    }

    // The title of the oldest message on screen, which the player then dismisses.
    public static string Message()
    {
        AndroidMessage message = UnityEngine.Object.FindObjectOfType<AndroidMessage>();
        if (message == null) return null;
        message.gameObject.SetActive(false);
        return message.title;
    }
}
