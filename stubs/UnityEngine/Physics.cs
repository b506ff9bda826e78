// Stand-in for Unity's 2D and 3D physics, plain: bodies fall and move by their velocity, colliders
// are circles and boxes in x and y (no rotation), triggers only, no collision response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each Simulate step moves every non-kinematic body by gravity and its velocity. It then sends
    /// OnTriggerEnter2D or OnTriggerEnter to both objects of each collider pair that begins to
    /// overlap. Raycasts test colliders through Shape in x and y.
    /// </summary>
    public class Rigidbody2D : Component
    {
        bool kinematic;
        public Vector2 velocity;
        public float mass = 1, gravityScale = 1;
        public bool fixedAngle;

        /// <summary>A kinematic body holds still; making it kinematic drops its velocity.</summary>
        public bool isKinematic
        {
            get { return kinematic; }
            set { kinematic = value; if (value) velocity = new Vector2(0, 0); }
        }

        public void AddForce(Vector2 force)
        {
            velocity = new Vector2(velocity.x + force.x / mass * 0.02f, velocity.y + force.y / mass * 0.02f);
        }
    }

    /// <summary>A shape in world x and y: a circle of radius hx, or a box of half sizes hx, hy.</summary>
    struct Shape
    {
        public float x, y, hx, hy;
        public bool circle;

        public static Shape Of(Transform t, bool circle, float sizeX, float sizeY)
        {
            Vector3 p = t.position, s = t.lossyScale;
            float sx = System.Math.Abs(s.x), sy = System.Math.Abs(s.y);
            return circle ? new Shape { x = p.x, y = p.y, hx = sizeX * System.Math.Max(sx, sy), circle = true }
                          : new Shape { x = p.x, y = p.y, hx = sizeX * sx / 2, hy = sizeY * sy / 2 };
        }

        public bool Overlaps(Shape o)
        {
            if (!circle && o.circle) return o.Overlaps(this);
            float dx = System.Math.Abs(o.x - x), dy = System.Math.Abs(o.y - y);
            if (!circle) return dx < hx + o.hx && dy < hy + o.hy;
            if (o.circle) return dx * dx + dy * dy < (hx + o.hx) * (hx + o.hx);
            float ex = System.Math.Max(dx - o.hx, 0), ey = System.Math.Max(dy - o.hy, 0);
            return ex * ex + ey * ey < hx * hx;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        internal abstract Shape shape { get; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Shape shape { get { return Shape.Of(transform, true, radius, 0); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Shape shape { get { return Shape.Of(transform, false, size.x, size.y); } }
    }

    public class Collision2D { }

    public abstract class Collider : Behaviour
    {
        internal abstract Shape shape { get; }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { transform = transform };
            if (ray.direction.z == 0) return false;
            // The ray meets a 3D collider only in the flat plane at the collider's z, so a ray
            // parallel to that plane never hits, unlike Unity's solid shapes.
            hitInfo.distance = (transform.position.z - ray.origin.z) / ray.direction.z;
            Vector3 p = ray.origin + ray.direction * hitInfo.distance;
            return hitInfo.distance >= 0 && hitInfo.distance <= maxDistance
                && shape.Overlaps(new Shape { x = p.x, y = p.y, hx = 0.001f, circle = true });
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Shape shape { get { return Shape.Of(transform, false, size.x, size.y); } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Shape shape { get { return Shape.Of(transform, true, radius, 0); } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform;
        internal float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            RaycastHit[] hits = Hits(ray, maxDistance);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            return Hits(ray, maxDistance);
        }

        static RaycastHit[] Hits(Ray ray, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Physics2D.Live<Collider>())
            {
                RaycastHit hit;
                if (c.Raycast(ray, out hit, maxDistance)) hits.Add(hit);
            }
            // Hits come sorted nearest first, while Unity's RaycastAll leaves their order
            // undefined.
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }

    public static class Physics2D
    {
        const float gravity = -9.81f;
        internal static HashSet<(Behaviour, Behaviour)> overlaps = new HashSet<(Behaviour, Behaviour)>();

        internal static List<T> Live<T>() where T : Behaviour
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).Where(c => c.enabled).ToList();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            var circle = new Shape { x = point.x, y = point.y, hx = radius, circle = true };
            return Live<Collider2D>().Where(c => c.shape.Overlaps(circle)).ToArray();
        }

        /// <summary>One physics step: bodies move, then triggers that begin to overlap are sent.</summary>
        internal static void Simulate()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody2D body in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()))
            {
                if (body.isKinematic) continue;
                body.velocity = new Vector2(body.velocity.x, body.velocity.y + gravity * body.gravityScale * dt);
                Vector3 p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * dt, p.y + body.velocity.y * dt, p.z);
            }
            var now = new HashSet<(Behaviour, Behaviour)>();
            var pairs = new List<(Behaviour, Behaviour, string)>();
            List<Collider2D> flat = Live<Collider2D>();
            for (int i = 0; i < flat.Count; i++)
                for (int j = i + 1; j < flat.Count; j++)
                    if ((flat[i].rigidbody2D != null || flat[j].rigidbody2D != null) && flat[i].shape.Overlaps(flat[j].shape))
                        pairs.Add((flat[i], flat[j], "OnTriggerEnter2D"));
            // Unlike Unity, two 3D colliders raise OnTriggerEnter here without any Rigidbody among
            // them.
            List<Collider> solid = Live<Collider>();
            for (int i = 0; i < solid.Count; i++)
                for (int j = i + 1; j < solid.Count; j++)
                    if (solid[i].shape.Overlaps(solid[j].shape)) pairs.Add((solid[i], solid[j], "OnTriggerEnter"));
            foreach (var (a, b, message) in pairs)
            {
                now.Add((a, b));
                if (overlaps.Contains((a, b))) continue;
                Engine.SendAll(a.gameObject, message, b);
                Engine.SendAll(b.gameObject, message, a);
            }
            overlaps = now;
        }
    }
}
