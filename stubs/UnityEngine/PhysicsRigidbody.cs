// Stand-in for the UnityEngine engine API (not the real engine): Rigidbody — gains gravity and moves by its velocity each
// fixed step, unless MovePosition places it (no drag; Physics.Simulate moves it out of static solids); a force changes the
// velocity; the other settings are kept.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        bool hasTargetPosition, hasTargetRotation;
        Vector3 targetPosition;
        Quaternion targetRotation;

        public Vector3 velocity { get; set; }
        /// <summary>The velocity it moved by in the last step, before contacts dropped any: what a collision reports.</summary>
        internal Vector3 stepVelocity;
        /// <summary>Radians per second about the world axes.</summary>
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1f;
        public Vector3 centerOfMass { get; set; }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        /// <summary>Moves the body to position at the next fixed step.</summary>
        public void MovePosition(Vector3 position) { targetPosition = position; hasTargetPosition = true; }
        public void MoveRotation(Quaternion rot) { targetRotation = rot; hasTargetRotation = true; }

        /// <summary>Changes the velocity only (Force mode: over one fixed step); no torque is applied.</summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            float dt = Time.fixedDeltaTime;
            velocity += mode == ForceMode.Force ? force * (dt / mass) : mode == ForceMode.Acceleration ? force * dt : mode == ForceMode.Impulse ? force / mass : force;
        }

        /// <summary>One fixed step, run by Physics.Simulate: a non-kinematic body gains the engine's default gravity, then moves;
        /// a body that MovePosition places gains none, as nothing under it would take that speed away.</summary>
        internal void Step(float step)
        {
            if (!isKinematic && !hasTargetPosition) velocity += new Vector3(0, -9.81f, 0) * step;
            stepVelocity = velocity;
            if (hasTargetPosition) transform.position = targetPosition;
            else if (!isKinematic) transform.position += velocity * step;
            if (hasTargetRotation) transform.rotation = targetRotation;
            else if (!isKinematic && angularVelocity.sqrMagnitude > 0)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * step * 57.29578f, angularVelocity.normalized) * transform.rotation;
            hasTargetPosition = hasTargetRotation = false;
        }
    }
}
