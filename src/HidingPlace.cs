/*
 * Adds itself to GameCollections on Awake and initialises jobReference on Start.
 */
using UnityEngine;

public class HidingPlace : MonoBehaviour
{
    public Folk owner;
    public JobReference jobReference;

    private void Awake()
    {
        GameCollections.Instance.allHidingPlaces.Add(this);
    }

    void Start()
    {
        jobReference.Initialize();
    }
}
