// Stand-in for the Unity engine (UnityEngine): RenderTexture, a pixel array that GL.Clear and ReadPixels reach.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        private static RenderTexture s_Active;

        private bool m_AutoGenerateMips = true;

        public RenderTexture(int width, int height, int depth)
        {
            Allocate(width, height);
        }

        /// <summary>The render target that ReadPixels and GL.Clear use; null is the screen.</summary>
        public static RenderTexture active
        {
            get { return s_Active; }
            set { s_Active = value; }
        }

        public bool autoGenerateMips
        {
            get { return m_AutoGenerateMips; }
            set { m_AutoGenerateMips = value; }
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0)
        {
            return new RenderTexture(width, height, depthBuffer);
        }
    }
}
