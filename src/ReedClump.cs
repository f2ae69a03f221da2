using UnityEngine;

public class ReedClump : MonoBehaviour
{
    public int numberOfReeds;

    // Start is called once, before the first frame
    void Start ()
    {
        // Seeds Unity's global random state once, so other scripts' values still vary from frame
        // to frame.
        Random.InitState(24);
    }
}
