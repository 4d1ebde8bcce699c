// Stand-in for the Unity engine (UnityEngine): Texture, the base of the textures; here each keeps a pixel array.
namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;
        // Row by row from the bottom-left corner, as Unity orders pixels.
        internal Color[] m_Pixels = new Color[0];

        protected Texture()
        {
        }

        public virtual int width
        {
            get { return m_Width; }
        }

        public virtual int height
        {
            get { return m_Height; }
        }

        internal void Allocate(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color[width * height];
        }

        // Coordinates outside the texture repeat, as the default wrap mode does.
        internal Color PixelAt(int x, int y)
        {
            if (m_Width == 0 || m_Height == 0) return Color.clear;
            x %= m_Width;
            y %= m_Height;
            if (x < 0) x += m_Width;
            if (y < 0) y += m_Height;
            return m_Pixels[y * m_Width + x];
        }

        internal void Fill(Color color)
        {
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = color;
        }
    }
}
