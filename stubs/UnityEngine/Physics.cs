// Stand-in for the engine's physics (not the engine): bodies moved by their velocity, boxes that
// report triggers and first contacts, and wheels on the ground plane y = 0. No gravity, no solid response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Moves bodies each step in a fixed order. First each active wheel pushes, brakes and turns
    /// its parent body. Then every active Rigidbody moves by its velocity and spins by its angular
    /// velocity. Last, each pair of active box colliders is tested for overlap, and the touching
    /// set remembers pairs so that enter and exit messages go out once.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public Vector3 centerOfMass;
        internal Vector3 angularVelocity;

        // A force changes the velocity at once by force / mass over one step.
        public void AddForce(Vector3 force) => velocity += force / mass * 0.02f;
        public void AddRelativeForce(Vector3 force) => AddForce(transform.rotation * force);
        /// <summary>
        /// The position is ignored, so no torque results, while Unity also turns the body when the
        /// point is off its centre of mass.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);
        /// <summary>
        /// Divides by mass rather than by the inertia tensor Unity uses.
        /// </summary>
        public void AddTorque(Vector3 torque) => angularVelocity += torque / mass * 0.02f;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct WheelFrictionCurve
    {
        public float stiffness;
    }

    public struct WheelHit
    {
        public Vector3 point;
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f, suspensionDistance = 0.3f;
        public float steerAngle, motorTorque, brakeTorque;
        public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1f };
        public float rpm { get; internal set; }

        // The ground is the plane y = 0; the hit is straight below the wheel's centre.
        public bool GetGroundHit(out WheelHit hit)
        {
            Vector3 p = transform.position;
            hit = new WheelHit { point = new Vector3(p.x, 0f, p.z) };
            return p.y <= radius + suspensionDistance;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;
        public Transform transform => gameObject.transform;
    }

    static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Step(float dt)
        {
            foreach (WheelCollider wheel in Engine.Active<WheelCollider>())
                Drive(wheel, BodyOf(wheel), dt);
            foreach (Rigidbody body in Engine.Active<Rigidbody>())
            {
                body.transform.position += body.velocity * dt;
                Vector3 turn = body.angularVelocity * (dt * 57.29578f);
                body.transform.rotation = Quaternion.Euler(turn.x, turn.y, turn.z) * body.transform.rotation;
            }
            List<BoxCollider> boxes = Engine.Active<BoxCollider>();
            touching.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    Check(boxes[i], boxes[j]);
        }

        static void Drive(WheelCollider wheel, Rigidbody body, float dt)
        {
            if (body == null)
                return;
            Vector3 heading = wheel.transform.rotation * Quaternion.Euler(0f, wheel.steerAngle, 0f) * Vector3.forward;
            float speed = Vector3.Dot(body.velocity, heading);
            wheel.rpm = speed / (2f * Mathf.PI * wheel.radius) * 60f;
            if (!wheel.GetGroundHit(out WheelHit hit))
                return;
            body.AddForce(heading * (wheel.motorTorque / wheel.radius));
            float brake = Math.Min(wheel.brakeTorque / wheel.radius / body.mass * dt, Math.Abs(speed));
            body.velocity -= heading * (Math.Sign(speed) * brake);
            // A steered wheel turns the body as one of two front wheels on an axle as far ahead of
            // the centre as the rear axle is behind it.
            float ahead = Math.Abs(body.transform.InverseTransformPoint(wheel.transform.position).z);
            if (wheel.steerAngle != 0f && ahead > 0f)
            {
                var yaw = Quaternion.Euler(0f, speed * (float)Math.Tan(wheel.steerAngle * Math.PI / 180.0) / (4f * ahead) * dt * 57.29578f, 0f);
                body.transform.rotation = yaw * body.transform.rotation;
                body.velocity = yaw * body.velocity;
            }
        }

        static Rigidbody BodyOf(Collider c) => c.GetComponentInParent<Rigidbody>();

        // World-aligned bounds of a turned box.
        static (Vector3 min, Vector3 max) Bounds(BoxCollider box)
        {
            Quaternion r = box.transform.rotation;
            Vector3 c = box.transform.position + r * box.center, h = Vector3.zero;
            foreach (Vector3 axis in new[] { Vector3.right * box.size.x, Vector3.up * box.size.y, Vector3.forward * box.size.z })
            {
                Vector3 a = r * axis / 2f;
                h += new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z));
            }
            return (c - h, c + h);
        }

        static void Check(BoxCollider a, BoxCollider b)
        {
            Rigidbody ra = BodyOf(a), rb = BodyOf(b);
            if ((ra == null && rb == null) || ra == rb)
                return;
            var (amin, amax) = Bounds(a);
            var (bmin, bmax) = Bounds(b);
            bool overlap = amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
            bool trigger = a.isTrigger || b.isTrigger;
            if (!overlap)
            {
                if (touching.Remove((a, b)) && trigger)
                {
                    Send(a, ra, "OnTriggerExit", b);
                    Send(b, rb, "OnTriggerExit", a);
                }
                return;
            }
            bool first = touching.Add((a, b));
            if (trigger)
            {
                if (first)
                {
                    Send(a, ra, "OnTriggerEnter", b);
                    Send(b, rb, "OnTriggerEnter", a);
                }
                Send(a, ra, "OnTriggerStay", b);
                Send(b, rb, "OnTriggerStay", a);
            }
            else if (first)
            {
                // A solid contact gets only OnCollisionEnter, on its first overlapping step, while
                // Unity also sends OnCollisionStay and OnCollisionExit.
                Vector3 va = ra == null ? Vector3.zero : ra.velocity, vb = rb == null ? Vector3.zero : rb.velocity;
                Send(a, ra, "OnCollisionEnter", new Collision { gameObject = b.gameObject, relativeVelocity = va - vb });
                Send(b, rb, "OnCollisionEnter", new Collision { gameObject = a.gameObject, relativeVelocity = vb - va });
            }
        }

        // To the scripts on the collider's object and, where different, on its body's object.
        static void Send(Collider c, Rigidbody body, string message, object arg)
        {
            Engine.Send(c.gameObject, message, arg);
            if (body != null && body.gameObject != c.gameObject)
                Engine.Send(body.gameObject, message, arg);
        }
    }
}
