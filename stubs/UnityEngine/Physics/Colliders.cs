// Stand-in for UnityEngine's 3D colliders (Unity physics): Collider, BoxCollider, SphereCollider, CapsuleCollider, WheelCollider (a simple raycast wheel that drives its rigidbody).
using System;

namespace UnityEngine
{
    public partial class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                    foreach (Component c in t.gameObject.components) if (c is Rigidbody rb) return rb;
                return null;
            }
        }
        internal virtual Vector3 Center { get { return Vector3.zero; } }
        internal virtual Vector3 Half { get { return Vector3.zero; } }

        // World axis-aligned box around the collider.
        internal void Aabb(out Vector3 min, out Vector3 max)
        {
            Transform t = transform;
            Quaternion r = t.rotation;
            Vector3 s = t.lossyScale, h = Vector3.Scale(s, Half), c = t.position + r * Vector3.Scale(s, Center);
            Vector3 e = Abs(r * new Vector3(h.x, 0, 0)) + Abs(r * new Vector3(0, h.y, 0)) + Abs(r * new Vector3(0, 0, h.z));
            min = c - e; max = c + e;
        }
        static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }

    public partial class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Half { get { return size * 0.5f; } }
    }

    public struct WheelHit
    {
        public Vector3 point, normal, forwardDir, sidewaysDir;
        public float sidewaysSlip;
    }

    // The suspension runs from center down by suspensionDistance; the wheel touches ground found by a ray that long plus radius.
    public partial class WheelCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, suspensionDistance = 0.3f, motorTorque, brakeTorque, steerAngle;
        float rpm, spin;

        Vector3 Top { get { return transform.TransformPoint(center); } }
        Quaternion Steered { get { return transform.rotation * Quaternion.Euler(0f, steerAngle, 0f); } }

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = default(WheelHit);
            Rigidbody rb = attachedRigidbody;
            if (!enabled || !Physics.Cast(Top, -transform.up, suspensionDistance + radius, ~4, false, rb, out RaycastHit rh)) return false;
            Vector3 v = rb != null ? rb.velocity : Vector3.zero;
            Quaternion q = Steered;
            hit = new WheelHit { point = rh.point, normal = rh.normal, forwardDir = q * Vector3.forward, sidewaysDir = q * Vector3.right };
            hit.sidewaysSlip = Vector3.Dot(v, hit.sidewaysDir);
            return true;
        }

        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            Vector3 up = transform.up;
            pos = GetGroundHit(out WheelHit hit) ? hit.point + up * radius : Top - up * suspensionDistance;
            quat = Steered * Quaternion.Euler(spin, 0f, 0f);
        }

        // Called by the rigidbody's step: motor and brake along the steered wheel, the ground holding the body up.
        internal void Drive(Rigidbody rb, float dt)
        {
            if (enabled && GetGroundHit(out WheelHit hit))
            {
                Vector3 v = rb.velocity, f = hit.forwardDir;
                float speed = Vector3.Dot(v, f), s = speed + motorTorque / radius / rb.mass * dt, brake = brakeTorque / radius / rb.mass * dt;
                s = Math.Abs(s) <= brake ? 0f : s - Math.Sign(s) * brake;
                v += f * (s - speed);
                float into = Vector3.Dot(v, hit.normal);
                if (into < 0f) v -= hit.normal * into;
                rb.velocity = v;
                rpm = s * 30f / ((float)Math.PI * radius);
            }
            spin = (spin + rpm * 6f * dt) % 360f;
        }
    }
}
