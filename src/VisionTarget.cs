using UnityEngine;

/// <summary>
/// Marks the point on a character that others look at to see it (the goose finds its own with
/// GetComponentInChildren).
/// </summary>
public class VisionTarget : MonoBehaviour
{
}
