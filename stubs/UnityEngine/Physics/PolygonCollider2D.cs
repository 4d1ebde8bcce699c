// Stand-in for the Unity engine (UnityEngine): PolygonCollider2D, one closed path in the transform's local space.
namespace UnityEngine
{
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[]
        {
            new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f)
        };

        public override Bounds bounds
        {
            get { return PolygonBounds(ToWorld(points)); }
        }

        public override bool OverlapPoint(Vector2 point)
        {
            return PolygonContains(ToWorld(points), point);
        }

        internal override bool OverlapCircle(Vector2 center, float radius)
        {
            return PolygonOverlapsCircle(ToWorld(points), center, radius);
        }
    }
}
