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
