using UnityEngine;

/// <summary>
/// A point on a prop the goose can take in its beak. Handles register in
/// GameCollections.Instance.allBeakHandles while enabled.
/// </summary>
public class BeakHandle : MonoBehaviour
{
    public bool beakableByGoose = true;
    public bool forceNormalHonk;
    /// <summary>
    /// When set, grabbing this handle grabs the prop by that handle instead.
    /// </summary>
    public BeakHandle treatAsOtherHandle;

    [HideInInspector]
    public Prop prop;
    [HideInInspector]
    public Rigidbody rb;
    /// <summary>
    /// The handle's rotation in the space of its rigidbody; a grasper turns the prop so the
    /// handle takes the grasper's rotation.
    /// </summary>
    [HideInInspector]
    public Quaternion rotationLocalToProp;

    void OnEnable()
    {
        GameCollections.Instance.allBeakHandles.Add(this);
    }

    void OnDisable()
    {
        GameCollections.Instance.allBeakHandles.Remove(this);
    }

    /// <summary>
    /// Looked up at Start, once the handle sits in its prop's hierarchy.
    /// </summary>
    void Start()
    {
        prop = GetComponentInParent<Prop>();
        rb = GetComponentInParent<Rigidbody>();
        rotationLocalToProp = Quaternion.Inverse(rb.transform.rotation) * transform.rotation;
    }
}
