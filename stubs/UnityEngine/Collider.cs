// Stand-in for the Unity engine: colliders. Each takes up a box in world space (its local box through
// the transform's position, rotation and scale, boxed again along the world axes); Physics.StepWorld
// sends the contact messages and Physics.Raycast casts against these boxes. Mesh colliders are boxes.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // The box the collider takes up in its own space: a unit box for a mesh collider.
        internal virtual void LocalBox(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.one;
        }

        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 center, size;
            LocalBox(out center, out size);
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                Vector3 p = transform.TransformPoint(new Vector3(center.x + corner.x * size.x, center.y + corner.y * size.y, center.z + corner.z * size.z));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override void LocalBox(out Vector3 center, out Vector3 size)
        {
            center = this.center;
            size = this.size;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override void LocalBox(out Vector3 center, out Vector3 size)
        {
            center = this.center;
            size = new Vector3(radius * 2f, radius * 2f, radius * 2f);
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        // The axis the capsule lies along: 0 x, 1 y, 2 z.
        public int direction = 1;

        internal override void LocalBox(out Vector3 center, out Vector3 size)
        {
            center = this.center;
            float length = Math.Max(height, radius * 2f);
            size = new Vector3(direction == 0 ? length : radius * 2f, direction == 1 ? length : radius * 2f, direction == 2 ? length : radius * 2f);
        }
    }

    public class MeshCollider : Collider
    {
    }

    public class Collision
    {
        public readonly Collider collider;
        public readonly GameObject gameObject;
        public readonly Transform transform;

        internal Collision(Collider other)
        {
            collider = other;
            gameObject = other.gameObject;
            transform = other.transform;
        }
    }
}
