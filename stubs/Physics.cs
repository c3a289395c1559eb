// Stand-in for Unity's 2D physics (UnityEngine: Rigidbody2D, Collider2D, BoxCollider2D, Physics2D,
// RaycastHit2D). Unity is the host and is not rebuilt: axis-aligned boxes, gravity, landing on solid tops,
// the line and box casts the scripts make, and trigger enter/exit messages, as ../shared/stand-in.md says.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        [NonSerialized] bool moving;
        [NonSerialized] Vector2 target;

        public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
        public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
        public void MovePosition(Vector2 p) { moving = true; target = p; }

        internal void Step(float dt, List<BoxCollider2D> solids)
        {
            if (moving) { moving = false; position = target; return; }
            velocity += new Vector2(0, -9.81f) * gravityScale * dt;
            Vector2 move = velocity * dt;
            position = position + move;
            foreach (BoxCollider2D own in gameObject.GetComponents<BoxCollider2D>())
            {
                if (!own.enabled || own.isTrigger) continue;
                if (move.y <= 0) Land(own, move.y, solids);
                PushOut(own, solids);
            }
        }

        // a body that moves down onto a solid stops on its top
        void Land(BoxCollider2D own, float dy, List<BoxCollider2D> solids)
        {
            Rect b = own.Box();
            float before = b.yMin - dy, top = float.NegativeInfinity;
            foreach (BoxCollider2D s in solids)
            {
                if (s.Body() == this) continue;
                Rect r = s.Box();
                if (r.xMax <= b.xMin || r.xMin >= b.xMax) continue;
                if (r.yMax <= before + 0.05f && r.yMax >= b.yMin && r.yMax > top) top = r.yMax;
            }
            if (top == float.NegativeInfinity) return;
            position = new Vector2(position.x, position.y + top - b.yMin);
            velocity = new Vector2(velocity.x, 0);
        }

        // a body that has come into a solid (moved by its velocity or by its transform) is pushed out the
        // shortest way: sideways off a wall, or up onto a top
        void PushOut(BoxCollider2D own, List<BoxCollider2D> solids)
        {
            foreach (BoxCollider2D s in solids)
            {
                if (s.Body() == this) continue;
                Rect b = own.Box(), r = s.Box();
                float left = b.xMax - r.xMin, right = r.xMax - b.xMin, up = r.yMax - b.yMin;
                float overlapX = Math.Min(left, right), overlapY = Math.Min(up, b.yMax - r.yMin);
                if (overlapX <= 0.1f || overlapY <= 0.1f) continue;
                if (up <= overlapX) { position = new Vector2(position.x, position.y + up); if (velocity.y < 0) velocity = new Vector2(velocity.x, 0); }
                else if (left < right) { position = new Vector2(position.x - left, position.y); if (velocity.x > 0) velocity = new Vector2(0, velocity.y); }
                else { position = new Vector2(position.x + right, position.y); if (velocity.x < 0) velocity = new Vector2(0, velocity.y); }
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        // axis-aligned world box: offset and size scaled by the transform
        internal Rect Box()
        {
            // The box ignores rotation and stays axis-aligned; only the offset point and lossy
            // scale count. Unity's BoxCollider2D turns with its transform.
            Vector3 c = transform.TransformPoint(offset);
            Vector3 s = transform.lossyScale;
            float w = Math.Abs(size.x * s.x), h = Math.Abs(size.y * s.y);
            return new Rect(c.x - w / 2, c.y - h / 2, w, h);
        }

        internal Rigidbody2D Body() { return GetComponentInParent<Rigidbody2D>(); }
        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    internal struct Rect
    {
        public float xMin, yMin, xMax, yMax;
        public Rect(float x, float y, float w, float h) { xMin = x; yMin = y; xMax = x + w; yMax = y + h; }
        public bool Overlaps(Rect o) { return xMin < o.xMax && o.xMin < xMax && yMin < o.yMax && o.yMin < yMax; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public float distance { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        static readonly HashSet<KeyValuePair<BoxCollider2D, BoxCollider2D>> touching = new HashSet<KeyValuePair<BoxCollider2D, BoxCollider2D>>();

        internal static void Clear() { touching.Clear(); }

        internal static List<BoxCollider2D> Colliders()
        {
            List<BoxCollider2D> l = new List<BoxCollider2D>();
            foreach (GameObject go in Scene.ActiveObjects())
                foreach (Component c in go.components)
                {
                    BoxCollider2D b = c as BoxCollider2D;
                    if (b != null && b.Live) l.Add(b);
                }
            return l;
        }

        internal static void Step(float dt)
        {
            List<BoxCollider2D> all = Colliders();
            List<BoxCollider2D> solids = all.FindAll(delegate (BoxCollider2D b) { return !b.isTrigger; });
            foreach (GameObject go in Scene.ActiveObjects())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null) body.Step(dt, solids);
            }
            Triggers(all);
        }

        static void Triggers(List<BoxCollider2D> all)
        {
            HashSet<KeyValuePair<BoxCollider2D, BoxCollider2D>> now = new HashSet<KeyValuePair<BoxCollider2D, BoxCollider2D>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    BoxCollider2D a = all[i], b = all[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Rigidbody2D ra = a.Body(), rb = b.Body();
                    if ((ra == null && rb == null) || ra == rb) continue;
                    if (a.Box().Overlaps(b.Box())) now.Add(new KeyValuePair<BoxCollider2D, BoxCollider2D>(a, b));
                }
            // Only enter and exit messages are sent here. Unity also sends OnTriggerStay2D on
            // every physics step while a pair overlaps, plus OnCollisionEnter2D and its kin for
            // solid contacts, which this stub never produces.
            foreach (KeyValuePair<BoxCollider2D, BoxCollider2D> p in now)
                if (!touching.Contains(p) && p.Key.Live && p.Value.Live) Tell(p, "OnTriggerEnter2D");
            foreach (KeyValuePair<BoxCollider2D, BoxCollider2D> p in touching)
                if (!now.Contains(p)) Tell(p, "OnTriggerExit2D");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Tell(KeyValuePair<BoxCollider2D, BoxCollider2D> p, string message)
        {
            if (!p.Key.destroyed && p.Key.gameObject.activeInHierarchy) Messages.Deliver(p.Key.gameObject, message, p.Value, true);
            if (!p.Value.destroyed && p.Value.gameObject.activeInHierarchy) Messages.Deliver(p.Value.gameObject, message, p.Key, true);
        }

        static bool InMask(BoxCollider2D c, int layerMask) { return (layerMask & (1 << c.gameObject.layer)) != 0; }

        // where a ray from o along d (unit) first meets box r within max; 0 when o is inside
        static float Enter(Vector2 o, Vector2 d, float max, Rect r)
        {
            float t0 = 0, t1 = max;
            float[] os = { o.x, o.y }, ds = { d.x, d.y }, mins = { r.xMin, r.yMin }, maxs = { r.xMax, r.yMax };
            for (int k = 0; k < 2; k++)
            {
                if (Math.Abs(ds[k]) < 1e-8f)
                {
                    if (os[k] < mins[k] || os[k] > maxs[k]) return -1;
                    continue;
                }
                float a = (mins[k] - os[k]) / ds[k], b = (maxs[k] - os[k]) / ds[k];
                if (a > b) { float t = a; a = b; b = t; }
                t0 = Math.Max(t0, a);
                t1 = Math.Min(t1, b);
                if (t0 > t1) return -1;
            }
            return t0;
        }

        static List<RaycastHit2D> Cast(Vector2 origin, Vector2 halfSize, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            if (d == Vector2.zero) distance = 0;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (BoxCollider2D c in Colliders())
            {
                if (!InMask(c, layerMask)) continue;
                Rect r = c.Box();
                r = new Rect(r.xMin - halfSize.x, r.yMin - halfSize.y, r.xMax - r.xMin + 2 * halfSize.x, r.yMax - r.yMin + 2 * halfSize.y);
                float t = Enter(origin, d, distance, r);
                if (t >= 0) { RaycastHit2D h = new RaycastHit2D(); h.collider = c; h.distance = t; hits.Add(h); }
            }
            hits.Sort(delegate (RaycastHit2D a, RaycastHit2D b) { return a.distance.CompareTo(b.distance); });
            return hits;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            List<RaycastHit2D> hits = Cast(start, Vector2.zero, end - start, (end - start).magnitude, layerMask);
            return hits.Count > 0 ? hits[0] : new RaycastHit2D();
        }

        /// <summary>
        /// The angle is ignored, so the cast box is never rotated, unlike Unity's BoxCast, which
        /// turns the box by that many degrees.
        /// </summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = Cast(origin, size / 2, direction, distance, layerMask);
            return hits.Count > 0 ? hits[0] : new RaycastHit2D();
        }

        /// <summary>
        /// As in BoxCast, the angle is ignored.
        /// </summary>
        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            return Cast(origin, size / 2, direction, distance, layerMask).ToArray();
        }
    }
}
