// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent and UnityAction. Listeners added by the
// host stand for the inspector's wiring, so Instantiate copies them and points them at the copy.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<Delegate> m_calls = new List<Delegate>();

        internal UnityEventBase CloneWith(Func<object, object> remap)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Delegate d in m_calls)
            {
                object target = d.Target;
                object mapped = target is Object ? remap(target) : target;
                copy.m_calls.Add(mapped == target ? d : Delegate.CreateDelegate(d.GetType(), mapped, d.Method));
            }
            return copy;
        }

        protected void AddCall(Delegate call) { m_calls.Add(call); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }

        public void Invoke()
        {
            foreach (Delegate d in m_calls.ToArray()) ((UnityAction)d)();
        }
    }
}
