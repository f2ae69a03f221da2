using UnityEngine;

/// <summary>
/// A teaching text shown to the player; textKey is the localisation key, or the ready text.
/// </summary>
public class TeachingSwitchEffect : MonoBehaviour
{
    public string textKey;
}
