// Stand-in for the Unity engine (UnityEngine): Sprite, a rect of a texture.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Rect m_Rect;

        private Sprite()
        {
        }

        public Rect rect
        {
            get { return m_Rect; }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.m_Rect = rect;
            return sprite;
        }
    }
}
