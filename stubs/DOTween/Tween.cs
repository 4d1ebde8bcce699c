// Replaces DOTween (DG.Tweening): the base of tweens and sequences, with delay, loops and completion.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal TweenCallback onComplete;

        internal bool active = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal Sequence sequenceParent;
        internal float sequencedStart;

        // Safe mode: a tween whose target was destroyed is killed quietly.
        readonly UnityEngine.Object m_Target;
        bool m_Started;
        double m_DelayElapsed;
        double m_Position;

        internal Tween(UnityEngine.Object target)
        {
            m_Target = target;
            DOTween.Add(this);
        }

        internal bool TargetLost
        {
            get { return !ReferenceEquals(m_Target, null) && m_Target == null; }
        }

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        // Reads the values that the tween starts from.
        internal abstract void Startup();

        // Shows the tween at a position inside one loop; false when a target was lost.
        internal abstract bool Apply(float position);

        // One frame of a tween that is not in a sequence.
        internal void Step(float deltaTime)
        {
            if (TargetLost)
            {
                DOTween.Remove(this);
                return;
            }
            if (deltaTime <= 0f)
                return;
            if (m_DelayElapsed < delay)
            {
                m_DelayElapsed += deltaTime;
                if (m_DelayElapsed < delay)
                    return;
                deltaTime = (float)(m_DelayElapsed - delay);
            }
            if (!Goto(m_Position + deltaTime))
            {
                DOTween.Remove(this);
                return;
            }
            if (isComplete && active)
                DOTween.Remove(this);
        }

        // Moves the tween to a time after its delay; runs OnComplete when it reaches its end.
        internal bool Goto(double time)
        {
            if (TargetLost)
                return false;
            if (!m_Started)
            {
                m_Started = true;
                Startup();
            }
            m_Position = time;
            bool complete = loops >= 0 && time >= FullDuration;
            int loop;
            float position;
            if (complete)
            {
                loop = loops - 1;
                position = duration;
            }
            else if (duration <= 0f)
            {
                loop = 0;
                position = 0f;
            }
            else
            {
                loop = (int)(time / duration);
                position = (float)(time - (double)loop * duration);
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                position = duration - position;
            if (!Apply(position))
                return false;
            if (complete && active)
            {
                isComplete = true;
                isPlaying = false;
                if (onComplete != null)
                    onComplete();
            }
            return true;
        }

        // Runs the tween to its end at once, as DOTween's Complete does.
        internal void GotoEnd()
        {
            if (!active || isComplete || loops < 0 || sequenceParent != null)
                return;
            if (!Goto(FullDuration))
            {
                DOTween.Remove(this);
                return;
            }
            if (active)
                DOTween.Remove(this);
        }
    }
}
