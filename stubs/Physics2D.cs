// Stand-in for the Unity engine's 2D physics: Rigidbody2D, BoxCollider2D, trigger messages and
// ray and circle casts, worked out from the colliders' positions and sizes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Simplified 2D physics: Step moves each body by its velocity under gravity and drops falling
    /// solid boxes onto static ones, and casts sweep a circle along a line against box colliders,
    /// nearest hit first.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        /// <summary>
        /// Rotation is ignored, so boxes stay axis-aligned, unlike Unity, where a BoxCollider2D
        /// turns with its transform.
        /// </summary>
        internal Vector2 Center => (Vector2)transform.position + (Vector2)Vector3.Scale(transform.lossyScale, offset);

        internal Vector2 Half
        {
            get
            {
                Vector3 s = Vector3.Scale(transform.lossyScale, size);
                return new Vector2(Math.Abs(s.x), Math.Abs(s.y)) / 2;
            }
        }

        internal bool Overlaps(BoxCollider2D o) =>
            Math.Abs(Center.x - o.Center.x) < Half.x + o.Half.x && Math.Abs(Center.y - o.Center.y) < Half.y + o.Half.y;

        /// <summary>How far a circle of this radius moving from origin is from touching the box.</summary>
        internal float Gap(Vector2 origin, float radius)
        {
            float dx = Math.Max(Math.Abs(origin.x - Center.x) - Half.x, 0), dy = Math.Max(Math.Abs(origin.y - Center.y) - Half.y, 0);
            return (float)Math.Sqrt(dx * dx + dy * dy) - radius;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        /// <summary>
        /// Only collider and distance are filled; Unity's hit also carries point, normal and
        /// fraction.
        /// </summary>
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        const float gravity = -9.81f;
        const float friction = 0.4f;
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        static List<BoxCollider2D> Colliders() => GameObject.Active<BoxCollider2D>().Where(c => c.enabled).ToList();

        /// <summary>Moves the bodies, lands falling ones on static solid colliders, then sends the trigger messages.</summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            List<BoxCollider2D> colliders = Colliders();
            foreach (Rigidbody2D body in GameObject.Active<Rigidbody2D>())
            {
                body.velocity.y += gravity * body.gravityScale * dt;
                Vector3 p = body.transform.position;
                p.x += body.velocity.x * dt;
                BoxCollider2D own = body.GetComponent<BoxCollider2D>();
                // Only falling bodies meet colliders, and only static ones; sideways and upward
                // motion passes through everything, unlike Unity, which resolves all contacts.
                if (body.velocity.y < 0 && own != null && own.enabled && !own.isTrigger)
                {
                    float bottom = own.Center.y - own.Half.y, fall = -body.velocity.y * dt;
                    foreach (BoxCollider2D ground in colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null))
                    {
                        float top = ground.Center.y + ground.Half.y;
                        if (Math.Abs(ground.Center.x - own.Center.x) < ground.Half.x + own.Half.x && bottom >= top - 1e-3f && bottom - fall < top)
                        {
                            fall = bottom - top;
                            body.velocity.y = 0;
                            // Resting on the ground, friction slows the body down.
                            float slowed = Math.Max(Math.Abs(body.velocity.x) + friction * gravity * body.gravityScale * dt, 0);
                            body.velocity.x = Math.Sign(body.velocity.x) * slowed;
                        }
                    }
                    p.y -= fall;
                }
                else p.y += body.velocity.y * dt;
                body.transform.position = p;
            }

            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            foreach (var pair in now)
                Send(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !now.Contains(p) && colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
                Send(pair, "OnTriggerExit2D");
            touching = now;
        }

        static void Send((BoxCollider2D a, BoxCollider2D b) pair, string message)
        {
            foreach (MonoBehaviour m in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Send(message, pair.b);
            foreach (MonoBehaviour m in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Send(message, pair.a);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => CircleCast(origin, 0, direction, distance, layerMask);

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask) => CircleCastAll(origin, 0, direction, distance, layerMask);

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask) => CircleCastAll(origin, radius, direction, distance, layerMask).FirstOrDefault();

        /// <summary>Every enabled collider on the mask's layers that the moving circle touches, nearest first.</summary>
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (BoxCollider2D c in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                // The gap along the path is convex: find its lowest point, then the first place it closes.
                float Gap(float t) => c.Gap(origin + dir * t, radius);
                float start = 0;
                if (Gap(0) > 1e-4f)
                {
                    float lo = 0, hi = distance;
                    for (int i = 0; i < 60; i++)
                    {
                        float m1 = lo + (hi - lo) / 3, m2 = hi - (hi - lo) / 3;
                        if (Gap(m1) < Gap(m2)) hi = m2;
                        else lo = m1;
                    }
                    if (Gap(lo) > 1e-4f) continue;
                    for (int i = 0; i < 40; i++)
                    {
                        float mid = (start + lo) / 2;
                        if (Gap(mid) <= 1e-4f) lo = mid;
                        else start = mid;
                    }
                    start = lo;
                }
                hits.Add(new RaycastHit2D { collider = c, distance = start });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }
}
