using UnityEngine;

public class ReedClump : MonoBehaviour
{
    public int numberOfReeds;

    // Update is called once per frame
    void Update ()
    {
        // Reseeds Unity's global random state every frame, so later Random calls in the frame
        // repeat the same sequence.
        Random.InitState(24);
    }
}
