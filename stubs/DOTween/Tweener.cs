// Replaces DOTween (DG.Tweening): a tween of one value from the value at its start to its end value.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        internal Ease ease = Ease.OutQuad;
        internal bool isRelative;

        readonly Action m_ReadStart;
        readonly Action<float> m_Set;

        // readStart keeps the value at start; set writes start + (end - start) * eased.
        internal Tweener(UnityEngine.Object target, float duration, Action readStart, Action<float> set) : base(target)
        {
            this.duration = duration;
            m_ReadStart = readStart;
            m_Set = set;
        }

        internal override void Startup()
        {
            m_ReadStart();
        }

        internal override bool Apply(float position)
        {
            m_Set(duration > 0f ? EaseCurves.Evaluate(ease, position / duration) : 1f);
            return true;
        }
    }
}
