using UnityEngine;

public class CopyPosition : MonoBehaviour
{
    //this scripts copy position from another transform

    public Transform copyThis;

    /// <summary>
    /// This runs in LateUpdate, so it reads the target's position after this frame's Update moves.
    /// </summary>
    public void LateUpdate()
    {
        transform.position = copyThis.transform.position;
    }
}
