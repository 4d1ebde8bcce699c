// Stand-in for the Unity engine (UnityEngine): ParticleSystem, which remembers whether it plays; no particles exist.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [NonSerialized] private bool m_Playing;

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        /// <summary>Plays this system and, by default, the particle systems below it.</summary>
        public void Play(bool withChildren = true)
        {
            SetPlaying(true, withChildren);
        }

        public void Stop(bool withChildren = true)
        {
            SetPlaying(false, withChildren);
        }

        private void SetPlaying(bool playing, bool withChildren)
        {
            if (!withChildren)
            {
                m_Playing = playing;
                return;
            }
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
            {
                ps.m_Playing = playing;
            }
        }
    }
}
