// Stand-in for the Unity engine (UnityEngine): Physics2D overlap queries over every live 2D collider.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        // Colliders on active objects whose component is enabled.
        static List<Collider2D> LiveColliders()
        {
            List<Collider2D> live = new List<Collider2D>();
            foreach (Collider2D col in Object.FindObjectsOfType<Collider2D>())
            {
                if (col.enabled)
                {
                    live.Add(col);
                }
            }
            return live;
        }

        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (Collider2D col in LiveColliders())
            {
                if (col.OverlapPoint(point))
                {
                    return col;
                }
            }
            return null;
        }

        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return LiveColliders().FindAll(col => col.OverlapPoint(point)).ToArray();
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius)
        {
            foreach (Collider2D col in LiveColliders())
            {
                if (col.OverlapCircle(point, radius))
                {
                    return col;
                }
            }
            return null;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return LiveColliders().FindAll(col => col.OverlapCircle(point, radius)).ToArray();
        }
    }
}
