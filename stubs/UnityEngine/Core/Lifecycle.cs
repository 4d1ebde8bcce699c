// Stand-in for the Unity engine (UnityEngine): the message calls (Awake, OnEnable, ...) by name, as the engine makes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, int), MethodInfo> s_cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The most derived method of that name taking paramCount parameters (-1: 0 or 1).</summary>
        internal static MethodInfo Find(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            MethodInfo found;
            if (s_cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (paramCount >= 0 ? n == paramCount : n <= 1)
                    {
                        if (found == null || n > found.GetParameters().Length) found = m;
                    }
                }
            }
            s_cache[key] = found;
            return found;
        }

        internal static object Invoke(object target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name, -1);
            if (m == null)
            {
                Debug.LogError("Method " + name + " not found on " + target.GetType().Name);
                return null;
            }
            return Run(target, m, value);
        }

        static object Run(object target, MethodInfo m, object value)
        {
            object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static void Call(Component c, string name)
        {
            MethodInfo m = Find(c.GetType(), name, 0);
            if (m == null) return;
            object result = Run(c, m, null);
            IEnumerator routine = result as IEnumerator;
            MonoBehaviour mb = c as MonoBehaviour;
            // Any message whose method returns an IEnumerator is started here as a coroutine,
            // Awake included, while Unity documents that Awake cannot act as a coroutine.
            if (routine != null && mb != null && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
                mb.StartCoroutine(routine);
        }

        internal static bool CallMessage(Component c, string name, object value)
        {
            MethodInfo m = Find(c.GetType(), name, -1);
            if (m == null) return false;
            object result = Run(c, m, value);
            IEnumerator routine = result as IEnumerator;
            MonoBehaviour mb = c as MonoBehaviour;
            if (routine != null && mb != null && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
                mb.StartCoroutine(routine);
            return true;
        }

        /// <summary>Awake (once) and OnEnable for a component whose object is active.</summary>
        internal static void Wake(Component c)
        {
            EngineLoop.Track(c);
            if (!c.m_awoken)
            {
                c.m_awoken = true;
                Call(c, "Awake");
                if (c.m_destroyed) return;
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.m_enabled && c.m_gameObject.activeInHierarchy) Call(c, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.m_components.ToArray())
            {
                if (c.m_destroyed || !go.activeInHierarchy) continue;
                Wake(c);
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
                Activate(child.m_gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            if (!go.m_activeSelf) return;
            foreach (Component c in go.m_components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.m_enabled && c.m_awoken && !c.m_destroyed) Call(c, "OnDisable");
                if (c is MonoBehaviour) EngineLoop.StopAllCoroutines((MonoBehaviour)c);
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
                Deactivate(child.m_gameObject);
        }
    }
}
