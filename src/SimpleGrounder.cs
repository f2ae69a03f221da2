/*
 * After IK, fits a foot bone to the ground beneath it. A downward ray from just above the bone
 * finds the surface. The foot may then be tilted to the surface normal and lifted toward the hit
 * height, each within a limit. Nothing happens while the goose's poser is active.
 */
using UnityEngine;

public class SimpleGrounder : MonoBehaviour, IPostIKUpdatable
{
    public LayerMask layerMask;

    public float rayCastOffset;
    public float rayCastLength;
    RaycastHit hit;

    public float maxRotation;
    public float maxTranslation;

    public bool rotateFoot;
    public bool translateFoot;

    [HideInInspector]
    Goose goose;

    void Awake()
    {
        goose = GetComponentInParent<Goose>();
    }

    public void PostIKUpdate()
    {
        if (goose.goosePoser.poserActive)
            return;

        Vector3 rayCastStart = transform.position;
        rayCastStart.y += rayCastOffset;

        if (Physics.Raycast(rayCastStart, Vector3.down, out hit, rayCastLength, layerMask, QueryTriggerInteraction.Ignore))
        {
            Vector3 normal = hit.normal;

            if (rotateFoot == true)
            {
                var rot = Quaternion.FromToRotation(Vector3.up, normal);

                // Tilt applies only when the surface is less than maxRotation degrees from flat,
                // so steeper hits leave the foot's rotation alone.
                if (Quaternion.Angle(Quaternion.identity, rot) < maxRotation)
                {
                    transform.rotation = rot * transform.rotation;
                }
            }

            if (translateFoot == true)
            {
                var pos = transform.position;
                // The clamp can only raise the foot. With pos.y 0.1, a hit at 0.13 and
                // maxTranslation 0.02, the foot goes to 0.12. A hit below the foot leaves it in
                // place.
                pos.y = Mathf.Clamp(hit.point.y, pos.y, pos.y + maxTranslation);

                transform.position = pos;
            }
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;

        var pos = transform.position;
        pos.y += rayCastOffset;

        Gizmos.DrawWireSphere(pos, 0.02f);
        Gizmos.DrawLine(pos, pos + Vector3.down * rayCastLength);

        Gizmos.color = Color.red;
        // Shows the point stored by the most recent raycast.
        Gizmos.DrawWireSphere(hit.point, 0.02f);
    }
}
