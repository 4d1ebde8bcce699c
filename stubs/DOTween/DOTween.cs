// Replaces DOTween (DG.Tweening): the tween list, driven once a frame by the engine loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();
        static readonly Action s_Update = Update;

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        // Kills every tween without running its callbacks.
        public static void Clear(bool destroy = false)
        {
            foreach (Tween t in s_Tweens.ToArray())
                Remove(t);
            s_Tweens.Clear();
        }

        // A tween of one float, for the shortcuts.
        internal static Tweener To(UnityEngine.Object target, Func<float> get, Action<float> set, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            Tweener t = null;
            return t = new Tweener(target, duration, () => { start = get(); if (t.isRelative) endValue += start; }, e => {
                float v = start + (endValue - start) * e;
                set(snapping ? Mathf.Round(v) : v);
            });
        }

        // A tween of one Vector3, for the shortcuts.
        internal static Tweener To(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            Tweener t = null;
            return t = new Tweener(target, duration, () => { start = get(); if (t.isRelative) endValue += start; }, e => {
                Vector3 v = start + (endValue - start) * e;
                set(snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v);
            });
        }

        internal static void Add(Tween t)
        {
            if (EngineLoop.TweenUpdate == null || Array.IndexOf(EngineLoop.TweenUpdate.GetInvocationList(), s_Update) < 0)
                EngineLoop.TweenUpdate += s_Update;
            s_Tweens.Add(t);
        }

        // Takes a tween out of the list when a sequence takes it over.
        internal static void Detach(Tween t)
        {
            s_Tweens.Remove(t);
        }

        internal static void Remove(Tween t)
        {
            t.active = false;
            t.isPlaying = false;
            s_Tweens.Remove(t);
            Sequence s = t as Sequence;
            if (s != null)
            {
                foreach (Tween child in s.children)
                    Remove(child);
            }
        }

        // Tweens made during this update start with the next one.
        static void Update()
        {
            if (s_Tweens.Count == 0)
                return;
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (t.active && t.isPlaying)
                    t.Step(Time.deltaTime);
            }
        }
    }
}
