// Replaces DOTween (DG.Tweening): the curves of the eases in Ease.
using UnityEngine;

namespace DG.Tweening
{
    internal static class EaseCurves
    {
        const float Overshoot = 1.70158f;

        // t runs from 0 to 1; the result is 0 at the start and 1 at the end (Back overshoots).
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutSine:
                    return Mathf.Sin(t * Mathf.PI * 0.5f);
                case Ease.InOutSine:
                    return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
                case Ease.InBack:
                    return t * t * ((Overshoot + 1f) * t - Overshoot);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((Overshoot + 1f) * t + Overshoot) + 1f;
                default:
                    return -t * (t - 2f);
            }
        }
    }
}
