// Stand-in for the Unity engine: physics queries and the per-frame contact pass.
// Each frame after Update, StepWorld moves the rigidbodies, then finds the pairs of enabled colliders
// on active objects whose world boxes overlap, where at least one side has a Rigidbody (in itself or a
// parent) and the two sides are not the same body. A pair that begins touching sends OnTriggerEnter
// (either side a trigger; the argument is the other Collider) or OnCollisionEnter (a Collision of the
// other side) to both objects, and to the objects of their rigidbodies; a pair that stops touching, or
// whose side is disabled or destroyed, sends the matching Exit once.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Physics
    {
        internal static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        // Unity's default: every layer but Ignore Raycast (2).
        const int DefaultRaycastLayers = ~(1 << 2);

        class Contact
        {
            public Collider a, b;
            public bool trigger;
        }

        static readonly List<Contact> contacts = new List<Contact>();

        // Called by the frame loop once a frame, after Update: sends the contact messages.
        internal static void StepWorld()
        {
            foreach (Rigidbody body in EngineLoop.AllLive<Rigidbody>())
            {
                if (body.gameObject.activeInHierarchy)
                {
                    body.Step(Time.deltaTime);
                }
            }

            List<Collider> live = new List<Collider>();
            List<Rigidbody> bodies = new List<Rigidbody>();
            List<Vector3> mins = new List<Vector3>();
            List<Vector3> maxs = new List<Vector3>();
            foreach (Collider c in EngineLoop.AllLive<Collider>())
            {
                if (IsLive(c))
                {
                    Vector3 min, max;
                    c.WorldBox(out min, out max);
                    live.Add(c);
                    bodies.Add(c.GetComponentInParent<Rigidbody>());
                    mins.Add(min);
                    maxs.Add(max);
                }
            }

            List<Contact> ended = new List<Contact>();
            List<Contact> begun = new List<Contact>();
            for (int k = 0; k < contacts.Count; k++)
            {
                Contact contact = contacts[k];
                int i = live.IndexOf(contact.a), j = live.IndexOf(contact.b);
                if (i < 0 || j < 0 || !Overlap(mins[i], maxs[i], mins[j], maxs[j]))
                {
                    ended.Add(contact);
                }
            }
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    if ((bodies[i] == null && bodies[j] == null) || ReferenceEquals(bodies[i], bodies[j])
                        || !Overlap(mins[i], maxs[i], mins[j], maxs[j]) || Find(live[i], live[j]) != null)
                    {
                        continue;
                    }
                    begun.Add(new Contact { a = live[i], b = live[j], trigger = live[i].isTrigger || live[j].isTrigger });
                }
            }

            foreach (Contact contact in ended)
            {
                contacts.Remove(contact);
                Send(contact, false);
            }
            foreach (Contact contact in begun)
            {
                contacts.Add(contact);
                Send(contact, true);
            }
        }

        static bool IsLive(Collider c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy;
        }

        static bool Overlap(Vector3 minA, Vector3 maxA, Vector3 minB, Vector3 maxB)
        {
            return minA.x <= maxB.x && minB.x <= maxA.x && minA.y <= maxB.y && minB.y <= maxA.y && minA.z <= maxB.z && minB.z <= maxA.z;
        }

        static Contact Find(Collider a, Collider b)
        {
            foreach (Contact contact in contacts)
            {
                if ((ReferenceEquals(contact.a, a) && ReferenceEquals(contact.b, b)) || (ReferenceEquals(contact.a, b) && ReferenceEquals(contact.b, a)))
                {
                    return contact;
                }
            }
            return null;
        }

        static void Send(Contact contact, bool enter)
        {
            string message = (contact.trigger ? "OnTrigger" : "OnCollision") + (enter ? "Enter" : "Exit");
            SendTo(contact.a, contact.b, contact.trigger, message);
            SendTo(contact.b, contact.a, contact.trigger, message);
        }

        // Sends to the collider's object and, when that is another object, to its rigidbody's object.
        static void SendTo(Collider to, Collider other, bool trigger, string message)
        {
            if (to == null || !to.gameObject.activeInHierarchy)
            {
                return;
            }
            object argument = trigger ? (object)other : new Collision(other);
            to.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            Rigidbody body = to.GetComponentInParent<Rigidbody>();
            if (body != null && body.gameObject != to.gameObject)
            {
                body.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = Cast(origin, direction, maxDistance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
            return hits.Count > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            return Cast(ray.origin, ray.direction, maxDistance, DefaultRaycastLayers).ToArray();
        }

        // Hits on the boxes of live colliders in the mask, nearest first; a box holding the origin is not hit.
        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
            foreach (Collider c in EngineLoop.AllLive<Collider>())
            {
                if (!IsLive(c) || ((1 << c.gameObject.layer) & layerMask) == 0)
                {
                    continue;
                }
                Vector3 min, max;
                c.WorldBox(out min, out max);
                float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = -1;
                bool missed = false;
                for (int k = 0; k < 3 && !missed; k++)
                {
                    if (d[k] == 0f)
                    {
                        missed = o[k] < lo[k] || o[k] > hi[k];
                        continue;
                    }
                    float t1 = (lo[k] - o[k]) / d[k], t2 = (hi[k] - o[k]) / d[k];
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                    if (t1 > near) { near = t1; axis = k; }
                    far = Math.Min(far, t2);
                }
                if (missed || axis < 0 || near > far || near < 0f || near > maxDistance)
                {
                    continue;
                }
                float[] n = new float[3];
                n[axis] = -Math.Sign(d[axis]);
                hits.Add(new RaycastHit(c, origin + dir * near, new Vector3(n[0], n[1], n[2]), near));
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        internal Collider collider;
        internal float distance;
        public Vector3 point;
        public Vector3 normal;

        internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
        {
            this.collider = collider;
            this.point = point;
            this.normal = normal;
            this.distance = distance;
        }

        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct LayerMask
    {
        // The layers Unity names itself; the game's own layers are used by number.
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(builtIn, layerName);
        }
    }
}
