// Stand-in for Unity's physics (Unity engine): no physics simulation. Colliders hold their flags and give world
// bounds (a unit box through the transform, real maths); Physics.Raycast hits only the object under the text device's
// pointer (the object of a `tap`, while the tap lasts) when it has an enabled collider; OverlapSphere returns the
// enabled colliders on active objects whose bounds reach into the sphere. Rigidbody forces do nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Bounds bounds
        {
            get
            {
                var b = new Bounds(transform.TransformPoint(new Vector3(-0.5f, -0.5f, -0.5f)), Vector3.zero);
                for (int i = 1; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f)));
                return b;
            }
        }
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

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var found = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && (c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius) found.Add(c);
            return found.ToArray();
        }
    }
}
