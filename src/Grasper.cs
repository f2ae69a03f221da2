/*
 * Snaps a grasped prop so that its handle meets this grasper, and records the handle's local pose.
 * RepositionIfNeeded re-snaps the prop whenever that pose has drifted.
 */
using UnityEngine;

public class Grasper : MonoBehaviour {

    public Vector3 storedHandleLocalPosition;
    public Quaternion storedHandleLocalRotation;

    public void RepositionIfNeeded(BeakHandle beakHandle) {
        if (storedHandleLocalPosition != beakHandle.transform.localPosition || storedHandleLocalRotation != beakHandle.transform.localRotation)
        {
            Debug.LogWarning("Handled Position Changed");
            Position(beakHandle);
        }
    }

    public void Position (BeakHandle beakHandle) {
        GameObject grasped = beakHandle.rb.gameObject;
        GameObject grasper = beakHandle.gameObject;

        // magic graps reposition
        Quaternion rotationDiff = transform.rotation * Quaternion.Inverse(beakHandle.rotationLocalToProp);
        // The prop's new position lies at the grasper, offset by the handle-to-prop distance along
        // the prop-centre direction seen from the handle in prop space, rotated by rotationDiff.
        float graspedOffsetMagnitude = (grasped.transform.position - beakHandle.transform.position).magnitude;
        Vector3 localLookPoint = beakHandle.rb.transform.InverseTransformPoint(beakHandle.transform.position);
        Vector3 newOffset = rotationDiff * (-localLookPoint.normalized) * graspedOffsetMagnitude;
        Vector3 newPosition = transform.position + newOffset;

        grasped.transform.parent = this.transform;

        beakHandle.prop.MoveBodiesTogether(beakHandle.rb, newPosition, rotationDiff);

        // The pose is recorded after the move, so RepositionIfNeeded compares against the snapped
        // pose.
        storedHandleLocalPosition = beakHandle.transform.localPosition;
        storedHandleLocalRotation = beakHandle.transform.localRotation;
    }

    void OnDrawGizmosSelected() {
        Gizmos.color = Color.magenta;
        Gizmos.DrawWireSphere(transform.position, 0.1f);
        Gizmos.DrawWireCube(transform.position, Vector3.one * 0.1f);
    }
}
