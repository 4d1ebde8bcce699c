// Stand-in for the Unity engine (UnityEngine): CircleCollider2D, a circle that stays round under scale.
namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        Vector2 WorldCenter()
        {
            return transform.TransformPoint(offset);
        }

        // As in Unity, the radius follows the larger of the x and y scales.
        float WorldRadius()
        {
            Vector3 scale = transform.lossyScale;
            return radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
        }

        public override Bounds bounds
        {
            get
            {
                Vector2 c = WorldCenter();
                float d = WorldRadius() * 2f;
                return new Bounds(new Vector3(c.x, c.y, transform.position.z), new Vector3(d, d, 0f));
            }
        }

        public override bool OverlapPoint(Vector2 point)
        {
            float r = WorldRadius();
            return (point - WorldCenter()).sqrMagnitude <= r * r;
        }

        internal override bool OverlapCircle(Vector2 center, float radius)
        {
            float r = WorldRadius() + radius;
            return (center - WorldCenter()).sqrMagnitude <= r * r;
        }
    }
}
