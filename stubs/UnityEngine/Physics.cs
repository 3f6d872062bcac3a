// Stand-in for the Unity engine's physics parts: bodies, colliders and collisions (no simulation; set from outside).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class WheelCollider : Collider { }

    public struct ContactPoint
    {
        internal Collider self, other;
        internal Vector3 at, norm;
        public Collider thisCollider { get { return self; } }
        public Collider otherCollider { get { return other; } }
        public Vector3 point { get { return at; } }
        public Vector3 normal { get { return norm; } }
    }

    // What OnCollisionEnter receives: the other object and the contact.
    public class Collision
    {
        public Collision(Collider thisCollider, Collider otherCollider, Vector3 relativeVelocity, Vector3 point)
        {
            collider = otherCollider;
            this.relativeVelocity = relativeVelocity;
            Vector3 normal = (thisCollider.transform.position - otherCollider.transform.position).normalized;
            contacts = new[] { new ContactPoint { self = thisCollider, other = otherCollider, at = point, norm = normal } };
        }
        public Vector3 relativeVelocity { get; private set; }
        public ContactPoint[] contacts { get; private set; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.GetComponentInParent<Rigidbody>(); } }
    }
}
