// Replaces DOTween (DG.Tweening): a sequence that plays its tweens one after another.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> children = new List<Tween>();

        internal Sequence() : base(null)
        {
        }

        internal void Add(Tween t)
        {
            DOTween.Detach(t);
            t.sequenceParent = this;
            t.sequencedStart = duration;
            children.Add(t);
            duration += t.delay + t.FullDuration;
        }

        internal override void Startup()
        {
        }

        // A child starts when the sequence reaches it; a child whose target was lost stops the
        // whole sequence quietly.
        internal override bool Apply(float position)
        {
            foreach (Tween t in children)
            {
                double local = (double)position - t.sequencedStart - t.delay;
                if (local < 0)
                    break;
                if (t.isComplete)
                    continue;
                if (!t.Goto(local))
                    return false;
                if (!active)
                    return true;
            }
            return true;
        }
    }
}
