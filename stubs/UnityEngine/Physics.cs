// Stand-in of the Unity engine (not Unity's code): plain 2D physics with boxes, triggers and rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
        public float mass = 1;

        /// <summary>A force changes the speed over one physics step; an impulse at once.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            velocity += force / mass * (mode == ForceMode2D.Force ? Physics2D.step : 1);
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;

        /// <summary>
        /// The box ignores the object's rotation and stays aligned to the axes, unlike Unity's
        /// BoxCollider2D, which turns with its transform.
        /// </summary>
        internal (Vector2 min, Vector2 max) Box()
        {
            Vector3 s = transform.localScale;
            Vector2 half = new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2;
            Vector2 c = (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            return (c - half, c + half);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public struct Ray { }
    public struct RaycastHit { }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        /// <summary>The index of a named layer; a name not yet known takes the next free index.</summary>
        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            if (i >= 0) return i;
            // Unity returns -1 for a name that has no layer, rather than adding one.
            names.Add(layerName);
            return names.Count - 1;
        }
    }

    public static class Physics2D
    {
        public static readonly float gravity = -9.81f;
        internal static float step = Host.FrameTime;
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        static List<BoxCollider2D> Boxes(int layerMask) =>
            Engine.ActiveObjects().Where(g => (layerMask & 1 << g.layer) != 0).SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList();

        static bool Overlap((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b) =>
            a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;

        static bool HasBody(BoxCollider2D b) => b.gameObject.GetComponent<Rigidbody2D>() != null;

        /// <summary>Moves every body by its speed and gravity, then sends the trigger messages.</summary>
        internal static void Simulate(float dt)
        {
            step = dt;
            foreach (var body in Engine.ActiveObjects().SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
            {
                if (body.isKinematic) continue;
                body.velocity += new Vector2(0, gravity * body.gravityScale * dt);
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            var boxes = Boxes(~0);
            var areas = boxes.Select(b => b.Box()).ToList();
            var bodies = boxes.Select(HasBody).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if ((bodies[i] || bodies[j]) && boxes[i].gameObject != boxes[j].gameObject && Overlap(areas[i], areas[j]))
                        now.Add((boxes[i], boxes[j]));
            // Every overlap that involves a body is handled as a trigger: bodies never push each
            // other apart and no OnTriggerExit2D is sent, unlike Unity, where solid colliders
            // collide and a contact that ends gets an exit message.
            foreach (var (a, b) in now)
            {
                if (!a.Live || !b.Live) continue;
                string message = contacts.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) if (b.Live) m.Send(message, b);
                foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) if (a.Live) m.Send(message, a);
            }
            contacts = now;
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask) =>
            Boxes(layerMask).FirstOrDefault(b => Overlap(b.Box(), (point, point)));

        /// <summary>Every box the ray meets within the distance, nearest first; a zero direction tests the origin point.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            Vector2 d = direction.normalized;
            foreach (var b in Boxes(layerMask))
            {
                var (min, max) = b.Box();
                float enter = 0, exit = d == Vector2.zero ? 0 : distance;
                if (!Slab(origin.x, d.x, min.x, max.x, ref enter, ref exit) || !Slab(origin.y, d.y, min.y, max.y, ref enter, ref exit)) continue;
                hits.Add(new RaycastHit2D { collider = b, distance = enter });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static bool Slab(float o, float d, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) =>
            RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
    }
}
