// Stand-in for Unity's physics (Unity engine): no physics simulation. Colliders hold their flags and give world
// bounds (a unit box through the transform, a BoxCollider's center and size, real maths); each frame a collider that
// comes to overlap an enabled trigger collider sends OnTriggerEnter to both objects, as Unity does; Physics.Raycast
// hits only the object under the text device's pointer (the object of a `tap`, while the tap lasts) when it has an
// enabled collider; OverlapSphere returns the enabled colliders on active objects whose bounds reach into the sphere.
// Rigidbody forces do nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal static readonly List<Collider> live = new List<Collider>();
        public Collider() { live.Add(this); }

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal virtual Vector3 Center { get { return Vector3.zero; } }
        internal virtual Vector3 Size { get { return Vector3.one; } }

        public Bounds bounds
        {
            get
            {
                Vector3 c = Center, s = Size;
                var b = new Bounds(transform.TransformPoint(c - s * 0.5f), Vector3.zero);
                for (int i = 1; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(c + Vector3.Scale(s, new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f))));
                return b;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Size { get { return size; } }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Rigidbody : Component
    {
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) { }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            GameObject pointed = EngineHost.Pointed;
            Collider c = pointed != null && pointed.activeInHierarchy ? pointed.GetComponent<Collider>() : null;
            if (c == null || !c.enabled) return false;
            hitInfo = new RaycastHit { point = pointed.transform.position, transform = pointed.transform };
            return true;
        }

        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // The trigger events of a frame: the pairs of enabled colliders on active objects, one of them a trigger, whose
        // bounds overlap now and did not in the frame before.
        internal static void SendTriggers()
        {
            Collider.live.RemoveAll(c => c.destroyed);
            List<Collider> on = Collider.live.Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            var now = new HashSet<(Collider, Collider)>();
            if (on.Any(c => c.isTrigger))
            {
                Bounds[] box = on.Select(c => c.bounds).ToArray();
                for (int i = 0; i < on.Count; i++)
                    if (on[i].isTrigger)
                        for (int j = 0; j < on.Count; j++)
                            if (j != i && !(on[j].isTrigger && j < i) && box[i].Intersects(box[j])) now.Add((on[i], on[j]));
            }
            HashSet<(Collider, Collider)> before = touching;
            touching = now;
            foreach (var (a, b) in now.Where(p => !before.Contains(p) && !before.Contains((p.Item2, p.Item1))))
            {
                if (!a.destroyed && !b.destroyed) a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                if (!a.destroyed && !b.destroyed) b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
            }
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var found = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && (c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius) found.Add(c);
            return found.ToArray();
        }
    }
}
