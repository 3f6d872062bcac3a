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
        internal Vector3 at;
        public Collider thisCollider { get { return self; } }
        public Collider otherCollider { get { return other; } }
        public Vector3 point { get { return at; } }
    }

    // What OnCollisionEnter receives: the other object and the contact.
    public class Collision
    {
        public Collision(Collider thisCollider, Collider otherCollider, Vector3 relativeVelocity, Vector3 point)
        {
            collider = otherCollider;
            this.relativeVelocity = relativeVelocity;
            contacts = new[] { new ContactPoint { self = thisCollider, other = otherCollider, at = point } };
        }
        public Vector3 relativeVelocity { get; private set; }
        public ContactPoint[] contacts { get; private set; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }
}
