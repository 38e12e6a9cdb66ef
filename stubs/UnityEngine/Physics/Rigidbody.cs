// Stand-in for UnityEngine.Rigidbody (Unity physics): velocities, forces and mass kept as state; Physics moves it each fixed step.
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public partial class Rigidbody : Component
    {
        public float mass = 1f, drag;
        public bool isKinematic, useGravity = true;
        Vector3 v, w;
        internal bool sleeping;

        public Vector3 velocity { get { return v; } set { v = value; sleeping = false; } }
        public Vector3 angularVelocity { get { return w; } set { w = value; sleeping = false; } }
        public void Sleep() { sleeping = true; v = w = Vector3.zero; }

        static Vector3 Delta(Vector3 f, ForceMode mode, float m)
        {
            float dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Force: return f * (dt / m);
                case ForceMode.Acceleration: return f * dt;
                case ForceMode.Impulse: return f / m;
                default: return f;
            }
        }
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) velocity += Delta(force, mode, mass); }
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }

        // One fixed step: gravity, wheel forces, drag, then velocities into the transform.
        internal void Integrate(float dt, WheelCollider[] wheels)
        {
            if (isKinematic || sleeping) return;
            if (useGravity) v += Physics.gravity * dt;
            foreach (WheelCollider wc in wheels) wc.Drive(this, dt);
            v *= 1f / (1f + drag * dt);
            transform.position += v * dt;
            float angle = w.magnitude * dt * Mathf.Rad2Deg;
            if (angle > 0f) transform.rotation = Quaternion.AngleAxis(angle, w.normalized) * transform.rotation;
        }
    }
}
