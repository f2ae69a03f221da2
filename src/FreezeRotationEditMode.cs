using UnityEngine;
using UnityEngine.Assertions;

// Same as FreezeRotation but execute in edit mode too before hitting play, somewhat janky in scene editor
[ExecuteInEditMode]
public class FreezeRotationEditMode : MonoBehaviour
{
    //This script locks the rotation of the attached transform to the world origin.
    //It does this by storing its initial rotation on Awake and setting the world rotation to the stored value on LateUpdate. 
    //It does not lock position, so the transform will still follow its parent object.

    //Used to make things like thumb transforms stay in place relative to their parents.

    Quaternion rotation;

    /// <summary>
    /// With ExecuteInEditMode, Awake also runs on load in the editor, so the captured rotation is
    /// whatever the scene held at that moment.
    /// </summary>
    void Awake()
    {
        rotation = transform.rotation;
    }

    /// <summary>
    /// In edit mode LateUpdate runs only when the editor repaints, so the rotation can lag while
    /// objects are dragged.
    /// </summary>
    void LateUpdate()
    {
        transform.rotation = rotation;
    }
}
