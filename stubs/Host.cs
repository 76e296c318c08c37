// Stand-in for the Unity engine: the host's part that Unity's player loop does. Tests and the
// example use Host to run frames, hold a key and start afresh; the scripts never see it.
// Physics is not simulated: the host delivers OnTriggerEnter / OnCollisionEnter with SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        class PendingInvoke
        {
            public MonoBehaviour target;
            public string methodName;
            public double due;
        }

        class PendingDestroy
        {
            public Object target;
            public double due;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
        internal static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

        // Plug-in stand-ins clear their static state here.
        internal static event Action resetting;

        // What the game asked of the device: Application.Quit, Application.OpenURL,
        // Physics.IgnoreCollision.
        public static bool quitCalled;
        public static string openedURL;
        public static readonly List<KeyValuePair<Collider, Collider>> ignoredCollisions = new List<KeyValuePair<Collider, Collider>>();

        internal static double time;

        public static void HoldKey(KeyCode key) { heldKeys.Add(key); }

        // No objects, time 0, no keys held. PlayerPrefs are kept, as on a device between scenes.
        public static void Reset()
        {
            foreach (GameObject go in objects) MarkDestroyed(go);
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
            heldKeys.Clear();
            ignoredCollisions.Clear();
            quitCalled = false;
            openedURL = null;
            time = 0;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.maximumDeltaTime = 1f / 3f;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            resetting?.Invoke();
        }

        // Runs frames of the given length until the seconds have passed.
        public static void Run(float seconds, float step = 1f / 60f)
        {
            int frames = (int)Math.Ceiling(seconds / step - 1e-4);
            for (int i = 0; i < frames; i++) Step(step);
        }

        // One frame: pending Starts, FixedUpdate, Update, due Invokes, LateUpdate, then due Destroys
        // (a destroyed object's scripts that woke get OnDestroy).
        public static void Step(float seconds = 1f / 60f)
        {
            // The frame length is scaled by timeScale with no cap; Unity limits Time.deltaTime to
            // Time.maximumDeltaTime, so Step(1f) gives a deltaTime of 1 here where Unity would
            // give about 0.333.
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            for (int guard = 0; guard < 10; guard++)
            {
                List<MonoBehaviour> pending = Scripts().Where(s => !s.started && s.enabled).ToList();
                if (pending.Count == 0) break;
                foreach (MonoBehaviour s in pending)
                {
                    if (s.destroyed || s.started || !s.enabled || !s.gameObject.activeInHierarchy) continue;
                    s.started = true;
                    Call(s, "Start", null);
                }
            }
            // FixedUpdate runs exactly once per frame whatever the frame's length, unlike Unity,
            // which runs it as many times as whole Time.fixedDeltaTime steps fit in the elapsed
            // time, which can be zero or several.
            Broadcast("FixedUpdate");
            Broadcast("Update");
            RunInvokes();
            Broadcast("LateUpdate");
            RunDestroys();
        }

        static void Broadcast(string methodName)
        {
            foreach (MonoBehaviour s in Scripts().ToList())
            {
                if (!s.destroyed && s.started && s.enabled && s.gameObject.activeInHierarchy) Call(s, methodName, null);
            }
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            return objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>())
                .Where(s => s.awoken && !s.destroyed);
        }

        static void RunInvokes()
        {
            while (true)
            {
                PendingInvoke next = invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).FirstOrDefault();
                if (next == null) return;
                invokes.Remove(next);
                if (!next.target.destroyed) Call(next.target, next.methodName, null);
            }
        }

        static void RunDestroys()
        {
            foreach (PendingDestroy d in destroys.Where(d => d.due <= time + 1e-6).ToList())
            {
                destroys.Remove(d);
                if (d.target is GameObject go)
                {
                    if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                    MarkDestroyed(go);
                }
                else if (d.target is Component c && !(c is Transform))
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
                else
                {
                    d.target.destroyed = true;
                }
            }
            objects.RemoveAll(go => go.destroyed);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour s && s.awoken && !c.destroyed) Call(s, "OnDestroy", null);
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        internal static IEnumerable<GameObject> Objects() { return objects.Where(go => !go.destroyed).ToList(); }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            destroys.Add(new PendingDestroy { target = target, due = time + delay });
        }

        internal static void ScheduleInvoke(MonoBehaviour target, string methodName, float delay)
        {
            invokes.Add(new PendingInvoke { target = target, methodName = methodName, due = time + delay });
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour s && !s.awoken)
            {
                s.awoken = true;
                Call(s, "Awake", null);
            }
        }

        // Wakes every script of an object that has just become active, and of its active children.
        internal static void Awaken(GameObject go)
        {
            foreach (Component c in go.components.ToList()) Awake(c);
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf) Awaken(child.gameObject);
            }
        }

        internal static void Call(Component target, string methodName, object value)
        {
            MethodInfo m = Messages.Find(target.GetType(), methodName);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown by a script leaves Step and ends the run, whereas Unity logs
                // it and goes on with the rest of the frame.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        // A deep copy of the object, its children and their components with their field values;
        // references into the copied hierarchy point at the copies. Returns original -> copy.
        internal static Dictionary<Object, Object> Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Object clone in map.Values)
            {
                if (clone is Component c && !(c is Transform)) Remap(c, map);
            }
            if (copy.activeInHierarchy) Awaken(copy);
            return map;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.SetActive(false);
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component clone = (Component)c.ShallowCopy();
                clone.owner = copy;
                if (clone is MonoBehaviour s)
                {
                    s.awoken = false;
                    s.started = false;
                }
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in original.transform.children) CloneTree(child.gameObject, copy.transform, map);
            copy.SetActiveSilently(original.activeSelf);
            return copy;
        }

        static void Remap(Component clone, Dictionary<Object, Object> map)
        {
            for (Type t = clone.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(clone);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                    {
                        f.SetValue(clone, mapped);
                    }
                    else if (value is Object[] array)
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            if (array[i] != null && map.TryGetValue(array[i], out Object item)) copy.SetValue(item, i);
                        }
                        f.SetValue(clone, copy);
                    }
                }
            }
        }
    }
}
