using UnityEngine;

/// <summary>
/// Something that can be carried in a beak or hands, dragged, or pinned to a home. Holder and
/// Grasper parent and place the prop; the prop itself switches its rigidbody, layers, pin and
/// holder bookkeeping, and raises the mod API's prop events.
/// </summary>
public class Prop : MonoBehaviour
{
    public PropGroup propGroup;
    public bool needsToBeDragged;
    public bool isDistant;
    public bool muteHonkParticles;
    public bool highlightFromCenter;

    public PropPhysics propPhysics = new PropPhysics();
    public PropSounds propSounds = new PropSounds();
    public PropEvents propEvents = new PropEvents();

    [HideInInspector]
    public Rigidbody rb;
    [HideInInspector]
    public Holder heldBy;
    [HideInInspector]
    public Bolt isPinnedTo;

    private bool startRecorded;
    private Vector3 startPosition;
    private Quaternion startRotation;
    private Transform startParent;
    private BeakHandle heldHandle;
    private Transform[] layerTransforms;
    private int[] originalLayers;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        propPhysics.Initialize(this);
        propSounds.Initialize(this);
        propEvents.Initialize(this);
    }

    void Start()
    {
        RecordStart();
    }

    /// <summary>
    /// The start pose is taken once, at Start or at the first pin, whichever comes first, so a
    /// home that pins the prop before its Start still leaves the scene parent as the start parent.
    /// </summary>
    void RecordStart()
    {
        if (startRecorded)
        {
            return;
        }
        startRecorded = true;
        startPosition = transform.position;
        startRotation = transform.rotation;
        startParent = transform.parent;
    }

    /// <summary>
    /// Called by Holder before the grasper parents and positions the prop: unpins it, makes it
    /// kinematic and moves it to the holder's prop layer.
    /// </summary>
    public void PickUp(Holder holder, BeakHandle beakHandle)
    {
        // Taken from another holder's hands: that holder lets go first.
        if (heldBy != null && heldBy != holder)
        {
            heldBy.Drop();
        }
        Unpin();
        heldBy = holder;
        heldHandle = beakHandle;
        rb.isKinematic = true;
        SetLayer(holder.holderPropLayer);
        propSounds.TriggerSoundGrab(beakHandle);
        if (UntitledGooseAPI.OnPropGrabEvent != null)
        {
            UntitledGooseAPI.OnPropGrabEvent(this, new PropGrabEventArgs(holder));
        }
    }

    /// <summary>
    /// Frees the prop: unpins it and, if it is held, unparents it from the grasper, restores its
    /// layers and physics and fires the drop events. Holder.Drop passes itself; the dragger calls
    /// it with no holder to release a pinned prop.
    /// </summary>
    public void PutDown(Holder holder = null)
    {
        Unpin();
        if (heldBy == null)
        {
            return;
        }
        Holder previousHolder = heldBy;
        heldBy = null;
        transform.parent = startParent;
        RestoreLayers();
        rb.isKinematic = false;
        propSounds.TriggerSoundRelease(heldHandle);
        heldHandle = null;
        if (propEvents.onDrop != null)
        {
            propEvents.onDrop(this, previousHolder);
        }
        if (UntitledGooseAPI.OnPropDropEvent != null)
        {
            UntitledGooseAPI.OnPropDropEvent(this, new PropDropEventArgs(previousHolder));
        }
    }

    /// <summary>
    /// Pins the prop to a bolt: kinematic, parented to the bolt and placed on it.
    /// </summary>
    public void PinTo(Bolt bolt)
    {
        RecordStart();
        Unpin();
        isPinnedTo = bolt;
        rb.isKinematic = true;
        transform.parent = bolt.transform;
        MoveBodiesTogether(rb, bolt.transform.position, bolt.transform.rotation);
        PropHome home = bolt as PropHome;
        if (home != null && UntitledGooseAPI.OnPropPinEvent != null)
        {
            UntitledGooseAPI.OnPropPinEvent(this, new PropPinEventArgs(home));
        }
    }

    void Unpin()
    {
        if (isPinnedTo == null)
        {
            return;
        }
        PropHome home = isPinnedTo as PropHome;
        isPinnedTo = null;
        transform.parent = startParent;
        rb.isKinematic = false;
        if (home != null && UntitledGooseAPI.OnPropUnpinEvent != null)
        {
            UntitledGooseAPI.OnPropUnpinEvent(this, new PropUnpinEventArgs(home));
        }
    }

    /// <summary>
    /// Returns the prop to where it started, dropped by any holder, unpinned and at rest.
    /// </summary>
    public void ResetPosition()
    {
        if (heldBy != null)
        {
            heldBy.Drop();
        }
        PutDown();
        transform.position = startPosition;
        transform.rotation = startRotation;
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
    }

    /// <summary>
    /// Puts body at position and rotation, and carries every other rigidbody of the prop that is
    /// not a child of body along by the same move, so jointed parts keep their places.
    /// </summary>
    public void MoveBodiesTogether(Rigidbody body, Vector3 position, Quaternion rotation)
    {
        Transform main = body.transform;
        Quaternion turn = rotation * Quaternion.Inverse(main.rotation);
        Vector3 pivot = main.position;
        foreach (Rigidbody other in GetComponentsInChildren<Rigidbody>())
        {
            if (other != body && !other.transform.IsChildOf(main))
            {
                other.transform.position = position + turn * (other.transform.position - pivot);
                other.transform.rotation = turn * other.transform.rotation;
            }
        }
        main.position = position;
        main.rotation = rotation;
    }

    /// <summary>
    /// The centre of the prop's renderers' bounds, or its position when it has no renderer.
    /// </summary>
    public Vector3 GetRenderCenter()
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        if (renderers.Length == 0)
        {
            return transform.position;
        }
        Bounds bounds = renderers[0].bounds;
        foreach (Renderer r in renderers)
        {
            bounds.Encapsulate(r.bounds);
        }
        return bounds.center;
    }

    public bool MatchesPropGroup(PropGroup group)
    {
        return propGroup == group;
    }

    void SetLayer(int layer)
    {
        layerTransforms = GetComponentsInChildren<Transform>();
        originalLayers = new int[layerTransforms.Length];
        for (int i = 0; i < layerTransforms.Length; i++)
        {
            originalLayers[i] = layerTransforms[i].gameObject.layer;
            layerTransforms[i].gameObject.layer = layer;
        }
    }

    void RestoreLayers()
    {
        if (layerTransforms == null)
        {
            return;
        }
        for (int i = 0; i < layerTransforms.Length; i++)
        {
            if (layerTransforms[i] != null)
            {
                layerTransforms[i].gameObject.layer = originalLayers[i];
            }
        }
        layerTransforms = null;
    }
}
