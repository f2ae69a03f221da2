using UnityEngine;
using UnityEngine.Assertions;

public class FreezeRotation : MonoBehaviour
{
    //This script locks the rotation of the attached transform to the world origin.
    //It does this by storing its initial rotation on Awake and setting the world rotation to the stored value on LateUpdate. 
    //It does not lock position, so the transform will still follow its parent object.

    //Used to make things like thumb transforms stay in place relative to their parents.

    Quaternion rotation;

    /// <summary>
    /// The world rotation at Awake is captured once; later edits to this object's rotation are
    /// overwritten every frame.
    /// </summary>
    void Awake()
    {
        rotation = transform.rotation;
    }

    /// <summary>
    /// LateUpdate runs after animation, so this rotation wins over any rotation the animator
    /// applies.
    /// </summary>
    void LateUpdate()
    {
        transform.rotation = rotation;
    }
}
