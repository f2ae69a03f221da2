using UnityEngine;

/// <summary>
/// Says which person of the village this is.
/// </summary>
public class SpecificPerson : MonoBehaviour
{
    public Folk who;
}
