// Stand-in for the Unity engine (UnityEngine): AudioClip, a name and a length; no samples are kept.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private float m_Length;

        private AudioClip()
        {
        }

        /// <summary>The length in seconds.</summary>
        public float length
        {
            get { return m_Length; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.m_Length = (float)lengthSamples / frequency;
            return clip;
        }
    }
}
