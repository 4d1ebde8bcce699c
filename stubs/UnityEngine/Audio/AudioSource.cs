// Stand-in for the Unity engine (UnityEngine): AudioSource, silent, playing until its clip's length has passed.
using System;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private bool m_Loop;
        [SerializeField] private bool m_PlayOnAwake = true;

        // Unscaled game time at which the sound ends; a looping clip ends only when stopped.
        [NonSerialized] private float m_EndTime = -1f;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public bool playOnAwake
        {
            get { return m_PlayOnAwake; }
            set { m_PlayOnAwake = value; }
        }

        public bool isPlaying
        {
            get { return isActiveAndEnabled && Time.unscaledTime < m_EndTime; }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            if (m_Clip == null || !isActiveAndEnabled) return;
            m_EndTime = m_Loop ? float.PositiveInfinity : Time.unscaledTime + delay + m_Clip.length;
        }

        /// <summary>Plays clip over whatever is playing, without changing the source's clip.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null || !isActiveAndEnabled) return;
            m_EndTime = Math.Max(m_EndTime, Time.unscaledTime + clip.length);
        }

        public void Stop()
        {
            m_EndTime = -1f;
        }
    }
}
