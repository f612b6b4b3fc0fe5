/*
 * Stand-in for Unity's engine (not Unity's code): the camera's projection with a fixed field of view,
 * raycasts against sphere colliders, rigidbody torque and line renderers. Nothing is drawn.
 */
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The camera of the first active object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float tanHalf => System.MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
        float aspect => (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 direction = new Vector3((2f * position.x / Screen.width - 1f) * tanHalf * aspect, (2f * position.y / Screen.height - 1f) * tanHalf, 1f);
            return new Ray(transform.position, transform.rotation * direction);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((p.x / (p.z * tanHalf * aspect) + 1f) * Screen.width / 2f, (p.y / (p.z * tanHalf) + 1f) * Screen.height / 2f, p.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction * (1f / direction.magnitude);
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest active collider the ray enters within maxDistance, on a layer in layerMask.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            foreach (Collider collider in Host.Objects().Where(o => ((1 << o.layer) & layerMask) != 0).SelectMany(o => o.components.OfType<Collider>()))
            {
                Vector3 m = ray.origin - collider.transform.position;
                float b = Vector3.Dot(m, ray.direction);
                float disc = b * b - (Vector3.Dot(m, m) - collider.worldRadius * collider.worldRadius);
                if (disc < 0f) continue;
                float distance = -b - System.MathF.Sqrt(disc);
                if (distance < 0f || distance > maxDistance || (hitInfo.transform != null && distance >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { transform = collider.transform, distance = distance };
            }
            return hitInfo.transform != null;
        }
    }

    /// <summary>A sphere around the object's position.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;

        /// <summary>
        /// Only the x scale counts, unlike Unity, which scales a sphere collider by the largest of
        /// the three scale components.
        /// </summary>
        internal float worldRadius => radius * System.MathF.Abs(transform.lossyScale.x);
    }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        public float angularDrag = 0.05f;

        public void AddTorque(Vector3 torque)
        {
            // Mass and inertia are ignored: torque times deltaTime goes straight into the angular
            // velocity, unlike Unity, where the inertia tensor scales it.
            angularVelocity = angularVelocity + torque * Time.deltaTime;
        }

        /// <summary>The physics step: turns the transform by the angular velocity (radians a second), which drag slows.</summary>
        internal void Step()
        {
            float speed = angularVelocity.magnitude;
            if (speed > 0f) transform.rotation = Quaternion.AngleAxis(speed * Time.deltaTime / Mathf.Deg2Rad, angularVelocity) * transform.rotation;
            angularVelocity = angularVelocity * Mathf.Clamp01(1f - angularDrag * Time.deltaTime);
        }
    }

    public class LineRenderer : Component
    {
        public Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }
}
