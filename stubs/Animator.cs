// Stand-in for the Unity engine: Animator. No animation plays; it keeps its parameters and speed, and sends the
// events the host attached with AddClipEvent, as the clips would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        sealed class ClipEvent
        {
            public string name;
            public string method;
            public float delay;
            public object arg;
        }

        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly List<ClipEvent> clipEvents = new List<ClipEvent>();

        public float speed { get; set; } = 1f;

        // Host only: when the trigger or parameter parameterName is set (a bool: from false to true), methodName is sent to the
        // components of this GameObject (SendMessage-like, with arg if given) after delay seconds of scaled time.
        public void AddClipEvent(string parameterName, string methodName, float delay, object arg = null)
        {
            clipEvents.Add(new ClipEvent { name = parameterName, method = methodName, delay = delay, arg = arg });
        }

        void Fire(string name)
        {
            foreach (ClipEvent e in clipEvents.ToArray())
            {
                if (e.name == name) Engine.QueueClipEvent(this, e.delay, e.method, e.arg);
            }
        }

        public void SetTrigger(string name) { bools[name] = true; Fire(name); }
        public void SetBool(string name, bool value) { bool was = GetBool(name); bools[name] = value; if (value && !was) Fire(name); }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool b) && b; }
        public void SetInteger(string name, int value) { Fire(name); }
        public void SetFloat(string name, float value) { Fire(name); }
        public void Play(string stateName, int layer, float normalizedTime) { }
    }
}
