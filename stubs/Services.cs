// Stand-in for the Unity engine's services: Analytics records each custom event; Advertisements is
// an ad service that is never ready here. Events, EventSystems and Networking are only imported by
// the scripts, so they hold nothing.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static readonly List<string> sentEvents = new List<string>();

        static Analytics() { Host.resetting += sentEvents.Clear; }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            sentEvents.Add(customEventName);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() { return false; }

        public static void Show() { }
    }
}

namespace UnityEngine.Events
{
    static class NamespaceHolder { }
}

namespace UnityEngine.EventSystems
{
    static class NamespaceHolder { }
}

namespace UnityEngine.Networking
{
    static class NamespaceHolder { }
}
