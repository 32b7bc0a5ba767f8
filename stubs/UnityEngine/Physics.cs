// Stand-in for the game engine's physics and camera (UnityEngine): bodies fall under gravity and
// their forces with drag; a collider is a ball of radius 0.5 about its transform; a camera maps
// the screen straight ahead, one screen unit to one world unit.
namespace UnityEngine
{
    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        public float drag;
        // The host turns it off where lift holds a body up.
        public bool useGravity = true;
        internal Vector3 velocity;

        // An acceleration acts for one fixed step of the engine.
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force * EngineHost.FrameSeconds;

        internal void Step()
        {
            float step = Time.deltaTime;
            if (useGravity) velocity += new Vector3(0, -9.81f, 0) * step;
            velocity *= System.Math.Max(0, 1 - drag * step);
            transform.position += velocity * step;
        }
    }

    public class Collider : Component { }
    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public class MeshCollider : Collider
    {
        public bool convex;
    }

    public static class Physics
    {
        internal const float Radius = 0.5f;

        // The nearest active collider on the ray.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (var gameObject in EngineHost.objects)
            {
                var collider = gameObject.GetComponent<Collider>();
                if (collider == null || !gameObject.activeInHierarchy) continue;
                var toCentre = gameObject.transform.position - ray.origin;
                float along = System.Numerics.Vector3.Dot(toCentre.N, ray.direction.N);
                float missBy = (toCentre - ray.direction * along).magnitude;
                if (along < 0 || missBy > Radius || along >= nearest) continue;
                nearest = along;
                hitInfo.collider = collider;
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public Ray ScreenPointToRay(Vector3 pos) =>
            new Ray(transform.position + transform.right * pos.x + transform.up * pos.y, transform.forward);
    }
}
