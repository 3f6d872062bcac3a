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
        public bool isTrigger;
    }

    public class WheelCollider : Collider { }

    public struct ContactPoint
    {
        internal Collider self, other;
        public Collider thisCollider { get { return self; } }
        public Collider otherCollider { get { return other; } }
    }

    // What OnCollisionEnter receives: the speed and the contact with the other collider.
    public class Collision
    {
        public Collision(Collider thisCollider, Collider otherCollider, Vector3 relativeVelocity)
        {
            this.relativeVelocity = relativeVelocity;
            contacts = new[] { new ContactPoint { self = thisCollider, other = otherCollider } };
        }
        public Vector3 relativeVelocity { get; private set; }
        public ContactPoint[] contacts { get; private set; }
    }
}
