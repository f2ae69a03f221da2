/*
 * Test target that, on a random frame, jumps to a random point in a square of half-width Range on
 * the y = 0 plane.
 */
using UnityEngine;

public class RovingTarget : MonoBehaviour
{
    public float Range = 100.0f;

    void Start ()
    {
	}

    // Update is called once per frame
    void Update()
    {
        // The chance per frame is 0.0001 / deltaTime; at a deltaTime of 0.016 that is about 0.6%.
        if (Random.Range(0.0f, 1.0f) * Time.deltaTime < 0.0001f)
        {
            transform.position = new Vector3(Random.Range(-Range, Range), 0.0f, Random.Range(-Range, Range));
        }
    }
}
