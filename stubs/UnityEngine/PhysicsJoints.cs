// Stand-in for the UnityEngine engine API (not the real engine): joints — settings are kept; a configurable joint with
// limited linear motion holds its connected body within linearLimit of the anchor and reports the force that took.
namespace UnityEngine
{
    public enum ConfigurableJointMotion { Limited, Free }

    public struct SoftJointLimit
    {
        public float limit { get; set; }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
        /// <summary>In this object's local space.</summary>
        public Vector3 anchor { get; set; }
        /// <summary>In the connected body's local space.</summary>
        public Vector3 connectedAnchor { get; set; }
        public bool autoConfigureConnectedAnchor { get; set; } = true;
        public bool enableCollision { get; set; }
        /// <summary>The force the joint used in the last step to hold its connected body.</summary>
        public Vector3 currentForce { get; internal set; }
    }

    public class ConfigurableJoint : Joint
    {
        public SoftJointLimit linearLimit { get; set; }
        public ConfigurableJointMotion xMotion { get; set; } = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion yMotion { get; set; } = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion zMotion { get; set; } = ConfigurableJointMotion.Free;

        /// <summary>Run by Physics.Simulate: pulls a free connected body back within the limit (as one sphere, not per axis).</summary>
        internal void Hold()
        {
            Rigidbody body = connectedBody;
            if (body == null || body.isKinematic || (xMotion == ConfigurableJointMotion.Free && yMotion == ConfigurableJointMotion.Free && zMotion == ConfigurableJointMotion.Free)) return;
            float limit = linearLimit.limit;
            Vector3 offset = body.transform.TransformPoint(connectedAnchor) - transform.TransformPoint(anchor);
            float distance = offset.magnitude;
            currentForce = Vector3.zero;
            if (distance > limit)
            {
                Vector3 correction = offset * ((distance - limit) / distance);
                body.transform.position -= correction;
                currentForce = -correction * body.mass / (Time.fixedDeltaTime * Time.fixedDeltaTime);
            }
        }
    }
}
