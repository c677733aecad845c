// Stand-in for the game engine's physics (UnityEngine's Rigidbody, Collider, WheelCollider,
// Physics.Raycast, trigger and collision messages): boxes aligned with the axes, no gravity or
// ground; bodies move by their velocity each step of 0.02 s.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public Vector3 centerOfMass;
        public RigidbodyConstraints constraints;
        internal Vector3 force;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        /// <summary>Applied at the next physics step, with the body's mass.</summary>
        public void AddForce(Vector3 f) { force = force + f; }
    }

    /// <summary>A box of the given size around its object (rotation is left out).</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
        internal Vector3 min { get { return transform.position - size * 0.5f; } }
        internal Vector3 max { get { return transform.position + size * 0.5f; } }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public struct WheelFrictionCurve { }

    /// <summary>Drives the rigidbody it belongs to: motorTorque / radius pushes along the body's
    /// forward turned by steerAngle, brakeTorque / radius slows it, rpm follows its speed. Wheels
    /// with a steerAngle turn the body about its up axis, a positive angle to the right.</summary>
    public class WheelCollider : Component
    {
        public float motorTorque, brakeTorque, steerAngle;
        public float radius = 0.5f;
        public float suspensionDistance = 0.3f;
        public float rpm { get; internal set; }

        internal Vector3 direction { get { return transform.rotation * (Quaternion.Euler(0, steerAngle, 0) * Vector3.forward); } }
        internal Rigidbody body
        {
            get { for (Transform t = transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody>(); if (rb) return rb; } return null; }
        }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>The nearest box along the ray within the distance, leaving out boxes the ray starts in.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                float near = 0, far = maxDistance;
                Vector3 lo = c.min, hi = c.max;
                bool inside = true;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z, v = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    float a = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, b = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
                    inside &= o > a && o < b;
                    if (Math.Abs(v) < 1e-9f) { if (o < a || o > b) near = far + 1; continue; }
                    float t1 = (a - o) / v, t2 = (b - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (inside || near > far || near >= hit.distance) continue;
                hit = new RaycastHit { collider = c, point = origin + d * near, distance = near };
            }
            return hit.collider != null;
        }

        /// <summary>Moves the bodies, then sends OnTriggerEnter or OnCollisionEnter for boxes that begin to overlap.</summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            WheelCollider[] wheels = Object.FindObjectsOfType<WheelCollider>();
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                Vector3 push = rb.force;
                float brake = 0;
                List<WheelCollider> own = wheels.Where(w => w.body == rb).ToList();
                foreach (WheelCollider w in own)
                {
                    push = push + w.direction * (w.motorTorque / w.radius);
                    brake += w.brakeTorque / w.radius;
                }
                rb.force = Vector3.zero;
                Vector3 v = rb.velocity + push * (dt / rb.mass);
                float speed = v.magnitude;
                if (brake > 0) v = v.normalized * Math.Max(0, speed - brake / rb.mass * dt);
                RigidbodyConstraints c = rb.constraints;
                if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
                if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
                if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
                Transform t = rb.transform;
                Vector3 forward = t.rotation * Vector3.forward;
                List<WheelCollider> steered = own.Where(w => w.steerAngle != 0).ToList();
                float wheelbase = steered.Count == 0 ? 0 : steered.Average(w => Vector3.Dot(w.transform.position, forward)) - own.Min(w => Vector3.Dot(w.transform.position, forward));
                if (wheelbase > 0)
                {
                    // Turns by forward speed x dt x tan(mean steer angle) / wheelbase radians; the velocity turns with the body.
                    Quaternion before = t.rotation;
                    t.Rotate(0, Vector3.Dot(v, forward) * dt * (float)Math.Tan(steered.Average(w => w.steerAngle) * Math.PI / 180) / wheelbase * 180 / (float)Math.PI, 0);
                    v = t.rotation * (Quaternion.Inverse(before) * v);
                }
                rb.velocity = v;
                rb.position = rb.position + v * dt;
                foreach (WheelCollider w in own)
                    w.rpm = Vector3.Dot(v, w.direction) / (2 * (float)Math.PI * w.radius) * 60;
            }

            Collider[] boxes = Object.FindObjectsOfType<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    Collider a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || !(a.GetComponent<Rigidbody>() || b.GetComponent<Rigidbody>()) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    Tell(a, b, trigger);
                    Tell(b, a, trigger);
                }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
            return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
        }

        static void Tell(Collider self, Collider other, bool trigger)
        {
            if (!self || !other) return;
            foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
                Engine.Send(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)other : new Collision { collider = other });
        }
    }
}
