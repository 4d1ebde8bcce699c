// Stand-in for the Unity engine (UnityEngine): the player loop. Stand-in only: the host calls
// EngineLoop.Tick / Run to advance game time; each frame runs Start, Update, coroutines, Invoke,
// the tween update, LateUpdate, scene loads, Destroy and the end-of-frame coroutines, in that order.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>Called once a frame after Update and coroutines (DOTween's replacement hooks it).</summary>
        public static Action TweenUpdate;

        /// <summary>Exceptions that game code threw inside engine calls, as Unity logs them.</summary>
        public static readonly List<Exception> LoggedExceptions = new List<Exception>();

        static readonly List<GameObject> s_roots = new List<GameObject>();
        static readonly List<Component> s_tracked = new List<Component>();
        static readonly HashSet<Component> s_trackedSet = new HashSet<Component>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
        }

        public const float FrameTime = 1f / 60f;

        /// <summary>Runs frames of 1/60 s until the given game time (unscaled) has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Tick(FrameTime);
        }

        /// <summary>Runs one frame that lasts the given (unscaled) seconds.</summary>
        public static void Tick(float seconds)
        {
            // No FixedUpdate or physics step runs in a frame here, unlike Unity's player loop.
            Time.Advance(seconds);

            RunStarts();
            foreach (Component c in s_tracked.ToArray())
                if (c.m_started && IsLive(c)) Lifecycle.Call(c, "Update");

            ResumeCoroutines(false);
            RunInvokes();
            if (TweenUpdate != null) TweenUpdate();

            foreach (Component c in s_tracked.ToArray())
                if (c.m_started && IsLive(c)) Lifecycle.Call(c, "LateUpdate");

            SceneManagement.SceneManager.ProcessLoads();
            ProcessDestroys();
            ResumeCoroutines(true);
            ProcessDestroys();
        }

        /// <summary>Drops every object, coroutine and timer and resets time, as a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (GameObject root in s_roots.ToArray()) MarkDestroyed(root);
            s_roots.Clear();
            s_tracked.Clear();
            s_trackedSet.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_destroys.Clear();
            LoggedExceptions.Clear();
            Time.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            SceneManagement.SceneManager.Reset();
            EventSystems.EventSystem.current = null;
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.m_transform.m_children) MarkDestroyed(child.m_gameObject);
            foreach (Component c in go.m_components) c.m_destroyed = true;
            go.m_destroyed = true;
        }

        static bool IsLive(Component c)
        {
            Behaviour b = c as Behaviour;
            return !c.m_destroyed && (b == null || b.m_enabled) && c.m_gameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Component c in s_tracked.ToArray())
                {
                    if (c.m_started || !IsLive(c) || !(c is Behaviour)) continue;
                    c.m_started = true;
                    any = true;
                    Lifecycle.Call(c, "Start");
                }
            }
        }

        internal static void AddRoot(GameObject go) { if (!s_roots.Contains(go)) s_roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { s_roots.Remove(go); }

        internal static GameObject[] Roots()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in s_roots) if (!go.m_destroyed) list.Add(go);
            return list.ToArray();
        }

        internal static void Track(Component c)
        {
            if (s_trackedSet.Add(c)) s_tracked.Add(c);
        }

        internal static void Forget(Component c)
        {
            if (s_trackedSet.Remove(c)) s_tracked.Remove(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopAllCoroutines(mb);
                s_invokes.RemoveAll(e => e.owner == (object)mb);
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void ProcessDestroys()
        {
            foreach (var pair in s_destroys.ToArray())
            {
                if (pair.Value > Time.time) continue;
                s_destroys.Remove(pair);
                if (!pair.Key.m_destroyed) pair.Key.DestroyNow();
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.m_owner = owner;
            co.m_stack.Push(routine);
            s_coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine co)
        {
            if (co != null && co.m_owner == (object)owner) Finish(co);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
                if (c.m_owner == (object)owner) Finish(c);
        }

        static void Finish(Coroutine co)
        {
            co.m_done = true;
            co.m_stack.Clear();
            s_coroutines.Remove(co);
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done) continue;
                if (co.m_owner.m_destroyed) { Finish(co); continue; }
                if (endOfFrame != (co.m_wait is WaitForEndOfFrame)) continue;
                if (co.m_readyFrame > Time.frameCount) continue;
                if (!Ready(co)) continue;
                Step(co);
            }
        }

        static bool Ready(Coroutine co)
        {
            object w = co.m_wait;
            if (w is WaitForSeconds) return Time.time >= co.m_waitUntil;
            Coroutine other = w as Coroutine;
            if (other != null) return other.m_done;
            AsyncOperation op = w as AsyncOperation;
            if (op != null) return op.isDone;
            return true;
        }

        static void Step(Coroutine co)
        {
            co.m_wait = null;
            while (co.m_stack.Count > 0)
            {
                IEnumerator top = co.m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.m_done) return;
                if (!moved)
                {
                    co.m_stack.Pop();
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    co.m_stack.Push(nested);
                    continue;
                }
                co.m_wait = y;
                WaitForSeconds wfs = y as WaitForSeconds;
                if (wfs != null) co.m_waitUntil = Time.time + wfs.m_seconds;
                co.m_readyFrame = y is WaitForEndOfFrame ? Time.frameCount : Time.frameCount + 1;
                Coroutine other = y as Coroutine;
                if (other != null && other.m_done) co.m_readyFrame = Time.frameCount + 1;
                return;
            }
            co.m_done = true;
            s_coroutines.Remove(co);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (e.time > Time.time || !s_invokes.Contains(e)) continue;
                if (e.repeat > 0f) e.time += e.repeat;
                else s_invokes.Remove(e);
                if (!e.owner.m_destroyed) Lifecycle.Invoke(e.owner, e.method, null);
            }
        }
    }
}
