// Replaces DOTween (DG.Tweening): the SpriteRenderer shortcuts.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Fades a SpriteRenderer by tweening its colour's alpha.
    /// </summary>
    public static class DOTweenModuleSprite
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.color.a, a => {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }
    }
}
