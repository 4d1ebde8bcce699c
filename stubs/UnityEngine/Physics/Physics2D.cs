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

        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return LiveColliders().FindAll(col => col.OverlapPoint(point)).ToArray();
        }
    }
}
