using UnityEngine;


// fixes the head position after stuff like dragging

public class HeadFixer : MonoBehaviour
{
    Dragger dragger;

    void Start()
    {
        // Needs a Goose on the same object, and assumes its dragger already exists by Start.
        dragger = GetComponent<Goose>().dragger;
    }

    public void LateUpdate()
    {
        // Runs in LateUpdate so it acts after animation has posed the head for the frame.
        dragger.FixHead();
    }
}
