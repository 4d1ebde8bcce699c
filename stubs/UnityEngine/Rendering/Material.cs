// Stand-in for the Unity engine (UnityEngine): Material, which remembers its colour and main texture.
namespace UnityEngine
{
    public class Material : Object
    {
        // The usual shader default for _Color.
        private Color m_Color = Color.white;
        private Texture m_MainTexture;

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public Texture mainTexture
        {
            get { return m_MainTexture; }
            set { m_MainTexture = value; }
        }
    }
}
