// Stand-in for the Unity engine (not Unity): 2D physics as queries and contacts, with no solver.
// Nothing moves a body by its velocity; colliders are axis-aligned boxes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal abstract (Vector2 min, Vector2 max) Box { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>Size times |localScale| around the transform's position.</summary>
        internal override (Vector2 min, Vector2 max) Box
        {
            get
            {
                Vector3 s = transform.localScale;
                var half = new Vector2(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y)) * 0.5f;
                Vector2 center = transform.position;
                return (center - half, center + half);
            }
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        static IEnumerable<Collider2D> On(LayerMask mask) => Engine.Live<Collider2D>().Where(c => c.enabled && (mask & (1 << c.gameObject.layer)) != 0);

        internal static bool Overlap((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b) =>
            a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;

        /// <summary>
        /// The angle is ignored and the box stays axis-aligned; Unity rotates the box by angle.
        /// </summary>
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, LayerMask layerMask)
        {
            var half = new Vector2(Mathf.Abs(size.x), Mathf.Abs(size.y)) * 0.5f;
            return On(layerMask).FirstOrDefault(c => Overlap(c.Box, (point - half, point + half)));
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, LayerMask layerMask) =>
            On(layerMask).FirstOrDefault(c => Vector2.Distance(point, new Vector2(Mathf.Clamp(point.x, c.Box.min.x, c.Box.max.x), Mathf.Clamp(point.y, c.Box.min.y, c.Box.max.y))) <= radius);

        /// <summary>The nearest box on the mask's layers that the ray enters within distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, LayerMask layerMask)
        {
            var best = new RaycastHit2D { distance = distance };
            foreach (Collider2D c in On(layerMask))
            {
                float near = 0, far = float.MaxValue;
                float[] o = { origin.x, origin.y }, d = { direction.x, direction.y }, min = { c.Box.min.x, c.Box.min.y }, max = { c.Box.max.x, c.Box.max.y };
                for (int i = 0; i < 2; i++)
                {
                    if(d[i] == 0)
                    {
                        if(o[i] < min[i] || o[i] > max[i]) far = -1;
                        continue;
                    }
                    float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if(near <= far && near <= best.distance) best = new RaycastHit2D { collider = c, distance = near };
            }
            return best;
        }
    }
}
