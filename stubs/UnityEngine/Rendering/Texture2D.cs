// Stand-in for the Unity engine (UnityEngine): Texture2D, a real pixel array in memory.
namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        internal TextureFormat m_Format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Format = textureFormat;
            Allocate(width, height);
        }

        public Color GetPixel(int x, int y)
        {
            return PixelAt(x, y);
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            m_Pixels[y * m_Width + x] = Stored(color);
        }

        // Pixels are kept in memory as they are set; there is nothing to upload.
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false)
        {
        }

        /// <summary>
        /// Copies the source rect of the active render texture, or of the blank black screen when
        /// none is active, to (destX, destY) in this texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            RenderTexture from = RenderTexture.active;
            int sx = (int)source.x;
            int sy = (int)source.y;
            int w = (int)source.width;
            int h = (int)source.height;
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    Color c = Color.black;
                    if (from != null)
                    {
                        int fx = sx + x;
                        int fy = sy + y;
                        if (fx < 0 || fy < 0 || fx >= from.m_Width || fy >= from.m_Height) continue;
                        c = from.m_Pixels[fy * from.m_Width + fx];
                    }
                    SetPixel(destX + x, destY + y, c);
                }
            }
        }

        internal void Replace(int width, int height, Color[] pixels)
        {
            m_Format = TextureFormat.RGBA32;
            m_Width = width;
            m_Height = height;
            m_Pixels = pixels;
        }

        // RGB24 keeps no alpha, so its pixels read back opaque.
        private Color Stored(Color color)
        {
            if (m_Format == TextureFormat.RGB24) color.a = 1f;
            return color;
        }
    }
}
