// Stands in for the Unity engine, which cannot run here: 2D physics without dynamics, as triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        private Vector2 at;
        private bool synced;

        // The transform's position as of the last physics step or the object's activation.
        internal Vector2 center => synced ? at : transform.position;
        internal virtual Vector2 half => Vector2.zero;
        internal virtual float rounding => 0;

        internal void Sync()
        {
            at = transform.position;
            synced = true;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 half => size / 2;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float rounding => radius;
    }

    public enum ForceMode2D
    {
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1, gravityScale = 1;
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force / mass;
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// All layers are searched here, unlike Unity, whose overload without a mask uses the
        /// default raycast layers and so leaves out Ignore Raycast.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => Query(point, Vector2.zero, radius, ~0);

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Query(point, Vector2.zero, radius, layerMask).FirstOrDefault();

        /// <summary>
        /// The angle is ignored in this stub, so the box stays axis-aligned, unlike Unity, which
        /// rotates it by that many degrees.
        /// </summary>
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask) =>
            Query(point, size / 2, 0, layerMask).FirstOrDefault();

        // Colliders move to their transforms; pairs that parted get OnTriggerExit2D, then new ones
        // OnTriggerEnter2D, on both sides.
        internal static void Step()
        {
            foreach (Collider2D c in GameObject.ActiveComponents().OfType<Collider2D>())
                c.Sync();
            List<Collider2D> live = Live().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (live[i].gameObject != live[j].gameObject && Overlap(live[i].center, live[i].half, live[i].rounding, live[j]))
                        now.Add((live[i], live[j]));
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
                Send("OnTriggerExit2D", pair);
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
                Send("OnTriggerEnter2D", pair);
            touching = now;
        }

        internal static void Clear() => touching.Clear();

        private static void Send(string message, (Collider2D a, Collider2D b) pair)
        {
            if (pair.a.gameObject.activeInHierarchy)
                pair.a.gameObject.SendMessage(message, pair.b);
            if (pair.b.gameObject.activeInHierarchy)
                pair.b.gameObject.SendMessage(message, pair.a);
        }

        private static IEnumerable<Collider2D> Live() =>
            GameObject.ActiveComponents().OfType<Collider2D>().Where(c => c.enabled);

        private static Collider2D[] Query(Vector2 point, Vector2 half, float radius, int layerMask) =>
            Live().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Overlap(point, half, radius, c)).ToArray();

        // Each shape is a box of half extents grown by a radius: a box has no radius, a circle no extents.
        private static bool Overlap(Vector2 center, Vector2 half, float radius, Collider2D other)
        {
            float gapX = Math.Abs(center.x - other.center.x) - half.x - other.half.x;
            float gapY = Math.Abs(center.y - other.center.y) - half.y - other.half.y;
            float reach = radius + other.rounding;
            if (reach == 0)
                return gapX < 0 && gapY < 0;
            float dx = Math.Max(gapX, 0), dy = Math.Max(gapY, 0);
            return dx * dx + dy * dy < reach * reach;
        }
    }
}
