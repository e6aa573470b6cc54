// Stand-in for UnityEngine.Camera, GeometryUtility and RectTransformUtility (Unity engine): nothing is rendered;
// the conversions between world, screen and rect space are real maths over the camera's transform and its
// orthographic or perspective settings, with the screen of the Screen stand-in.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>()) if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;

        // Half the view's height at a depth in front of the camera.
        float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
        static float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(l.z), w = h * Aspect;
            return new Vector3((l.x / w + 1f) * 0.5f * Screen.width, (l.y / h + 1f) * 0.5f * Screen.height, l.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z), w = h * Aspect;
            var l = new Vector3((position.x / Screen.width * 2f - 1f) * w, (position.y / Screen.height * 2f - 1f) * h, position.z);
            return transform.position + transform.rotation * l;
        }

        // From the near plane, along the view (orthographic) or away from the camera's position (perspective).
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
        }
    }

    public static class GeometryUtility
    {
        // Left, right, bottom, top, near, far; normals point into the view.
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            float w = Screen.width, h = Screen.height, n = camera.nearClipPlane, f = camera.farClipPlane;
            Vector3 nbl = camera.ScreenToWorldPoint(new Vector3(0, 0, n)), nbr = camera.ScreenToWorldPoint(new Vector3(w, 0, n));
            Vector3 ntl = camera.ScreenToWorldPoint(new Vector3(0, h, n)), ntr = camera.ScreenToWorldPoint(new Vector3(w, h, n));
            Vector3 fbl = camera.ScreenToWorldPoint(new Vector3(0, 0, f)), fbr = camera.ScreenToWorldPoint(new Vector3(w, 0, f));
            Vector3 ftl = camera.ScreenToWorldPoint(new Vector3(0, h, f)), ftr = camera.ScreenToWorldPoint(new Vector3(w, h, f));
            Vector3 inside = camera.ScreenToWorldPoint(new Vector3(w / 2, h / 2, (n + f) / 2));
            return new[]
            {
                Inward(nbl, ntl, ftl, inside), Inward(nbr, ntr, ftr, inside), Inward(nbl, nbr, fbr, inside),
                Inward(ntl, ntr, ftr, inside), Inward(nbl, nbr, ntr, inside), Inward(fbl, fbr, ftr, inside)
            };
        }

        static Plane Inward(Vector3 a, Vector3 b, Vector3 c, Vector3 inside)
        {
            var p = new Plane(a, b, c);
            return p.GetDistanceToPoint(inside) < 0f ? new Plane(-p.normal, -p.distance) : p;
        }

        // False when the box lies wholly behind one of the planes.
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane p in planes)
            {
                Vector3 e = bounds.extents, nrm = p.normal;
                Vector3 far = bounds.center + new Vector3(nrm.x >= 0 ? e.x : -e.x, nrm.y >= 0 ? e.y : -e.y, nrm.z >= 0 ? e.z : -e.z);
                if (p.GetDistanceToPoint(far) < 0f) return false;
            }
            return true;
        }
    }

    public static class RectTransformUtility
    {
        // Without a camera (an overlay canvas) world and screen space are the same.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Ray ray = cam == null ? new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward) : cam.ScreenPointToRay(screenPoint);
            var plane = new Plane(rect.rotation * Vector3.back, rect.position);
            float enter;
            localPoint = Vector2.zero;
            if (!plane.Raycast(ray, out enter)) return false;
            localPoint = rect.InverseTransformPoint(ray.GetPoint(enter));
            return true;
        }
    }
}
