// Replaces DOTween (DG.Tweening): the controls of a running tween.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active && !t.isComplete)
                t.isPlaying = true;
            return t;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (!t.active || t.sequenceParent != null)
                return;
            if (complete)
                t.GotoEnd();
            DOTween.Remove(t);
        }

        // Yielded in a coroutine: waits while the tween is alive and not complete.
        public static CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            return new WaitForTweenCompletion(t);
        }

        class WaitForTweenCompletion : CustomYieldInstruction
        {
            readonly Tween m_Tween;

            public WaitForTweenCompletion(Tween t)
            {
                m_Tween = t;
            }

            public override bool keepWaiting
            {
                get { return m_Tween.active && !m_Tween.isComplete; }
            }
        }
    }
}
