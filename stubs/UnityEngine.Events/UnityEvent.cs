// Stand-in for Unity's UnityEventBase, UnityEvent and UnityEvent<T0> (UnityEngine.Events): runtime listeners,
// called in the order added; an invoke works on the listeners present when it starts.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> _calls = new List<Delegate>();

        internal void AddCall(Delegate call)
        {
            if (call != null)
            {
                _calls.Add(call);
            }
        }

        // As Unity: removes every listener with the same target and method.
        internal void RemoveCall(Delegate call)
        {
            if (call == null)
            {
                return;
            }
            _calls.RemoveAll(c => ReferenceEquals(c.Target, call.Target) && c.Method == call.Method);
        }

        internal Delegate[] Calls()
        {
            return _calls.ToArray();
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddCall(call);
        }

        public void RemoveListener(UnityAction call)
        {
            RemoveCall(call);
        }

        public void Invoke()
        {
            foreach (Delegate call in Calls())
            {
                ((UnityAction)call)();
            }
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddCall(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            RemoveCall(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in Calls())
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}
