/*
 * Lets its object pick up a prop by a handle, attach it to the closest child Grasper and later
 * drop it. PickUp redirects to treatAsOtherHandle, drops anything already held, alerts the brain
 * of a previous holder or pinning bolt, then snaps the prop to the closest grasper. While an item
 * is held, Update has the first grasper re-snap it whenever the handle's local pose drifts. An
 * optional copy of the prop's colliders rides under a grasper until Drop destroys it.
 */
using System;
using UnityEngine;

public class Holder : MonoBehaviour {

    private static int propLayer = 15;
    private static int heldItemLayer = 9;

    public bool heldItemShouldCollide = true;
    [HideInInspector]
    public Grasper[] graspers;
    [HideInInspector]
    public BeakHandle heldHandle;
    public Prop holding
    {
        get
        {
            if (heldHandle == null)
                return null;
            return heldHandle.prop;
        }
    }
    private GameObject colliderClone;
    private BeakHandle currentHandle;
    public Brain brain; 
    public Goose goose; 
    public PhysicMaterial physicMaterial;
    public bool hasCustomPhysicMaterial = false;
    [HideInInspector]
    public int holderPropLayer;

    public System.Action onDrop;
    
    [Header("debug")]
    public bool logVerbose;

    /// <summary>
    /// Graspers are gathered once here, so graspers added later are never used; holderPropLayer is
    /// 9 when a Goose component is present and 15 otherwise.
    /// </summary>
    void Start() {
        graspers = GetComponentsInChildren<Grasper>();
        brain = GetComponent<Brain>();
        goose = GetComponent<Goose>();
        if (goose != null) {
            holderPropLayer = Holder.heldItemLayer;
        } else {
            holderPropLayer = Holder.propLayer;
        }
    }
    

    void Update() {
        if (heldHandle) {
            // Only graspers[0] re-snaps the held handle, whichever grasper first positioned it.
            graspers[0].RepositionIfNeeded(heldHandle);
        }
        // debug aid
        if (heldHandle && !heldHandle.transform.IsChildOf(transform)) {
            Debug.LogWarning(gameObject.name + " has a holder that thinks it is still holding " + holding + " but it's isn't");
        }
    }

    public void PickUpWithGrasper (Grasper grasper, BeakHandle beakHandle) {
        // heldHandle is set before the prop is told and positioned, so holding already returns the
        // new prop during those calls.
        heldHandle = beakHandle;
        beakHandle.prop.PickUp(this, beakHandle);
        grasper.Position(beakHandle);
        if (heldItemShouldCollide) {
            // colliderClone is null when the prop hierarchy holds no box, sphere or capsule
            // collider.
            colliderClone = CloneColliders(beakHandle.rb.gameObject, ClosestGrasper(beakHandle.gameObject).gameObject);
        }
    }

	public void PickUp(BeakHandle beakHandle) {
        if (beakHandle.treatAsOtherHandle != null)
        {
            beakHandle = beakHandle.treatAsOtherHandle;
        }

        if(holding)
        {
            // The current item is dropped first, so its clone cleanup and onDrop run before the
            // new pickup.
            Drop();
        }

        Holder previousHolder = beakHandle.prop.heldBy;
        // Only another holder with a brain reacts, and picking up from itself triggers nothing.
        if (previousHolder && previousHolder != this && previousHolder.brain)
            previousHolder.brain.decides.GetTheftShocked(beakHandle.prop);

        Bolt previousBolt = beakHandle.prop.isPinnedTo;
        if (previousBolt && previousBolt.parentBrain && previousBolt.parentBrain.holder != this)
            previousBolt.parentBrain.decides.GetTheftShockedWhenNextSeen(beakHandle.prop); 

        Grasper closestGrasper = ClosestGrasper(beakHandle.gameObject);
        PickUpWithGrasper(closestGrasper, beakHandle);
    }

    /// <summary>
    /// Mirrors the transform hierarchy of from under to, copying local pose and box, sphere and
    /// capsule shapes. A branch is kept only if it or any descendant has a collider; for example, a
    /// root without colliders whose child has a box is kept with that child.
    /// </summary>
    GameObject CloneColliders(GameObject from, GameObject to) {
        bool result = false;
        GameObject clone = new GameObject();
        clone.name = "Holdable Collider Clone";
        clone.transform.parent = to.transform;
        clone.transform.localPosition = from.transform.localPosition;
        clone.transform.localScale = from.transform.localScale;
        clone.transform.localRotation = from.transform.localRotation;
        clone.layer = 8;
        // clones has colliders that are children of the root
        foreach (BoxCollider boxCollider in from.GetComponents<BoxCollider>()) {
            BoxCollider box = clone.AddComponent<BoxCollider>();
            box.center = boxCollider.center;
            box.size = boxCollider.size;
            ApplyPhysicMaterial(box);
            result = true;
        }
        foreach (SphereCollider sphereCollider in from.GetComponents<SphereCollider>()) {
            SphereCollider sphere = clone.AddComponent<SphereCollider>();
            sphere.center = sphereCollider.center;
            sphere.radius = sphereCollider.radius;
            ApplyPhysicMaterial(sphere);
            result = true;
        }
        foreach (CapsuleCollider capsuleCollider in from.GetComponents<CapsuleCollider>()) {
            CapsuleCollider capsule = clone.AddComponent<CapsuleCollider>();
            capsule.center = capsuleCollider.center;
            capsule.height = capsuleCollider.height;
            capsule.radius = capsuleCollider.radius;
            capsule.direction = capsuleCollider.direction;
            ApplyPhysicMaterial(capsule);
            result = true;
        }
        // clones all children
        foreach (Transform otherChild in from.transform) {
            if (CloneColliders(otherChild.gameObject, clone)) {
                result = true;
                // no break because we need to clone every branching child
            }
        }
        // if the original found colliders, we keep the object and colliders, otherwise we destory it an all sub items
        if (result) {
            return clone;
        } else {
            // A branch without colliders is destroyed and reported as null, so the parent keeps
            // only branches that hold colliders.
            Destroy(clone);
            return null;
        }     
    }

    public void ApplyPhysicMaterial(Collider collider) {
        // Without a custom material, the clone colliders keep the default material rather than
        // copying the source's.
        if (hasCustomPhysicMaterial) {
            collider.sharedMaterial = physicMaterial;
        }
    }

    /// <summary>
    /// Compares squared distances to avoid square roots; on a tie the earlier grasper is kept, and
    /// null is returned when graspers is empty.
    /// </summary>
    Grasper ClosestGrasper(Vector3 pos) {
        float deltaSqr = Mathf.Infinity;
        Grasper result = null;
        foreach (Grasper grasper in graspers) {
            float d = (grasper.transform.position - pos).sqrMagnitude;
            if (d < deltaSqr) {
                deltaSqr = d;
                result = grasper;
            }
        }
        return result;
    }

    Grasper ClosestGrasper (GameObject item)
    {
        return ClosestGrasper(item.transform.position);
    }

    public void Drop () {
        if (holding) {
            if (logVerbose) {
                Debug.Log(this + " is dropping: " + holding);
            }
            // PutDown runs while heldHandle is still set, then the handle is cleared before onDrop
            // fires.
            holding.PutDown(this);
            heldHandle = null;
            if (heldItemShouldCollide && colliderClone != null) {
                // The clone is unparented before Destroy, which is deferred, so it stops moving
                // with the grasper at once. colliderClone is null when the prop had no
                // colliders.
                colliderClone.transform.parent = null;
                Destroy(colliderClone);
            }
            if(onDrop != null) {
                onDrop();
            }
        }
    }
}
