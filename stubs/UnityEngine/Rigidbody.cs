// Stand-in for the Unity engine: Rigidbody. Physics.StepWorld moves it each frame by its velocity,
// adding gravity when useGravity, unless it is kinematic; frozen position axes keep no velocity.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints = RigidbodyConstraints.None;

        internal void Step(float deltaTime)
        {
            if (isKinematic)
            {
                return;
            }
            if (useGravity)
            {
                velocity = velocity + Physics.gravity * deltaTime;
            }
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
            transform.position = transform.position + velocity * deltaTime;
        }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
    }
}
