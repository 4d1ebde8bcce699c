// Stand-in for the Unity engine (UnityEngine): Animator, which remembers the state it was asked to play; nothing moves.
using System;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [SerializeField] private float m_Speed = 1f;
        [NonSerialized] private string m_CurrentState;

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        /// <summary>Stand-in only: the state last asked for by Play or CrossFade, for tests; null before any.</summary>
        public string currentState
        {
            get { return m_CurrentState; }
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            m_CurrentState = stateName;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity)
        {
            m_CurrentState = stateName;
        }
    }
}
