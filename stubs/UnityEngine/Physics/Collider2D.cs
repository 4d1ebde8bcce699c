// Stand-in for the Unity engine (UnityEngine): Collider2D, the base of the 2D colliders, with world-space geometry.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;

        /// <summary>World-space axis-aligned box around the shape; z is the transform's.</summary>
        public abstract Bounds bounds { get; }

        /// <summary>Whether a world point lies in the shape.</summary>
        public abstract bool OverlapPoint(Vector2 point);

        internal abstract bool OverlapCircle(Vector2 center, float radius);

        /// <summary>Point in polygon (even-odd) on world vertices.</summary>
        internal static bool PolygonContains(Vector2[] poly, Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
            {
                if ((poly[i].y > p.y) != (poly[j].y > p.y)
                    && p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        /// <summary>A circle overlaps a polygon when its centre is inside or an edge comes within its radius.</summary>
        internal static bool PolygonOverlapsCircle(Vector2[] poly, Vector2 center, float radius)
        {
            if (poly.Length == 0)
            {
                return false;
            }
            if (PolygonContains(poly, center))
            {
                return true;
            }
            float r2 = radius * radius;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
            {
                Vector2 a = poly[j];
                Vector2 ab = poly[i] - a;
                float len2 = ab.sqrMagnitude;
                float t = len2 > 0f ? Mathf.Clamp01(Vector2.Dot(center - a, ab) / len2) : 0f;
                if ((a + ab * t - center).sqrMagnitude <= r2)
                {
                    return true;
                }
            }
            return false;
        }

        internal Bounds PolygonBounds(Vector2[] poly)
        {
            float z = transform.position.z;
            if (poly.Length == 0)
            {
                return new Bounds(new Vector3(transform.position.x, transform.position.y, z), Vector3.zero);
            }
            Bounds b = new Bounds(new Vector3(poly[0].x, poly[0].y, z), Vector3.zero);
            for (int i = 1; i < poly.Length; i++)
            {
                b.Encapsulate(new Vector3(poly[i].x, poly[i].y, z));
            }
            return b;
        }

        internal Vector2[] ToWorld(Vector2[] local)
        {
            Vector2[] world = new Vector2[local.Length];
            for (int i = 0; i < local.Length; i++)
            {
                world[i] = transform.TransformPoint(local[i] + offset);
            }
            return world;
        }
    }
}
