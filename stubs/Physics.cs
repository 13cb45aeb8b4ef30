// Stand-in for the game engine (not the engine itself): colliders as spheres, ray casts and
// cameras with no physics simulation and no rendering; meshes and materials are named blanks.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        /// <summary>Stand-in only: the collider is a sphere of this radius around its transform's position.</summary>
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true, isKinematic;
        /// <summary>There is no simulation, so there is nothing to put to sleep.</summary>
        public void Sleep() { }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider on the ray within the distance; a ray that starts inside
        /// a collider does not hit it.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (Collider c in EngineHost.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled))
            {
                Vector3 oc = ray.origin - c.transform.position;
                float b = Vector3.Dot(oc, ray.direction), cc = Vector3.Dot(oc, oc) - c.radius * c.radius;
                if (cc <= 0 || b * b - cc < 0) continue;
                float t = -b - (float)Math.Sqrt(b * b - cc);
                if (t < 0 || t > best) continue;
                best = t;
                Transform body = c.transform;
                while (body != null && body.GetComponent<Rigidbody>() == null) body = body.parent;
                hitInfo.transform = body ?? c.transform;
            }
            return hitInfo.transform != null;
        }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    /// <summary>A perspective view with a vertical field of view of 60 degrees over the screen.</summary>
    public class Camera : Behaviour
    {
        static readonly float tan = (float)Math.Tan(Math.PI / 6);

        public static Camera main => EngineHost.Live().Where(g => g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Ray ScreenPointToRay(Vector3 position)
        {
            float h = Screen.height / 2f;
            Vector3 d = new Vector3((position.x - Screen.width / 2f) / h * tan, (position.y - h) / h * tan, 1);
            return new Ray(transform.position, transform.rotation * d);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float h = Screen.height / 2f;
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(Screen.width / 2f + l.x / l.z / tan * h, h + l.y / l.z / tan * h, l.z);
        }
    }

    public class Mesh : Object { }

    public class Material : Object { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
    }
}
