// Stand-in for the Unity engine (UnityEngine): BoxCollider2D, a box in the transform's local space.
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        Vector2[] WorldCorners()
        {
            float hx = size.x * 0.5f, hy = size.y * 0.5f;
            return ToWorld(new Vector2[] { new Vector2(-hx, -hy), new Vector2(hx, -hy), new Vector2(hx, hy), new Vector2(-hx, hy) });
        }

        public override Bounds bounds
        {
            get { return PolygonBounds(WorldCorners()); }
        }

        public override bool OverlapPoint(Vector2 point)
        {
            return PolygonContains(WorldCorners(), point);
        }
    }
}
