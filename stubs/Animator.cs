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
            public object whenValue;
        }

        List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
        List<ClipEvent> clipEvents = new List<ClipEvent>();

        public float speed { get; set; } = 1f;

        // Host only: when the trigger or parameter `parameterOrStateName` is set (a bool: to true), or Play is
        // called with that state, `methodName` is sent to the components of this GameObject (SendMessage-like,
        // with arg if given) after `delay` seconds of scaled time. whenValue, if given, limits it to that value
        // (e.g. SetInteger("x", 2) only). Pending events are dropped if the animator is destroyed.
        public void AddClipEvent(string parameterOrStateName, string methodName, float delay, object arg = null, object whenValue = null)
        {
            clipEvents.Add(new ClipEvent { name = parameterOrStateName, method = methodName, delay = delay, arg = arg, whenValue = whenValue });
        }

        void Fire(string name, object value, bool isBool)
        {
            foreach (ClipEvent e in clipEvents.ToArray())
            {
                if (e.name != name) continue;
                if (e.whenValue == null ? isBool && !(bool)value : !Same(e.whenValue, value)) continue;
                Engine.QueueClipEvent(this, e.delay, e.method, e.arg);
            }
        }

        static bool Same(object a, object b)
        {
            if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string) && !(a is bool) && !(b is bool))
            {
                return Convert.ToDouble(a) == Convert.ToDouble(b);
            }
            return Equals(a, b);
        }

        object Get(string name)
        {
            foreach (var p in parameters) if (p.Key == name) return p.Value;
            return null;
        }

        void Set(string name, object value)
        {
            int i = parameters.FindIndex(p => p.Key == name);
            if (i >= 0) parameters[i] = new KeyValuePair<string, object>(name, value);
            else parameters.Add(new KeyValuePair<string, object>(name, value));
        }

        public void SetTrigger(string name) { Set(name, true); Fire(name, true, true); }
        public void ResetTrigger(string name) { Set(name, false); }
        public void SetBool(string name, bool value) { Set(name, value); Fire(name, value, true); }
        public bool GetBool(string name) { return Get(name) is bool b && b; }
        public void SetInteger(string name, int value) { Set(name, value); Fire(name, value, false); }
        public int GetInteger(string name) { return Get(name) is int i ? i : 0; }
        public void SetFloat(string name, float value) { Set(name, value); Fire(name, value, false); }
        public float GetFloat(string name) { return Get(name) is float f ? f : 0f; }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            foreach (ClipEvent e in clipEvents.ToArray())
            {
                if (e.name == stateName) Engine.QueueClipEvent(this, e.delay, e.method, e.arg);
            }
        }
    }
}
