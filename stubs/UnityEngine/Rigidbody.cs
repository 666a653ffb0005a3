// Stand-in for UnityEngine.Rigidbody (Unity engine): once given a velocity it moves its transform each frame and falls
// under gravity; a body never given one stays put. No collisions.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        [NonSerialized] internal Vector3 e_Velocity;
        [NonSerialized] internal bool e_Moving;

        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;

        public Vector3 velocity
        {
            get { return e_Velocity; }
            set
            {
                e_Velocity = value;
                if (value != Vector3.zero)
                    e_Moving = true;
            }
        }

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
            }
        }
    }
}
