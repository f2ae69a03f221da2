using UnityEngine;

/// <summary>
/// Scene-wide audio options. AudioManager reads the instance for every positioned one-shot, so one
/// must be in the scene before any plays.
/// </summary>
public class SharedAudioEvents : MonoBehaviour
{
    public static SharedAudioEvents instance;

    [Header("debug")]
    public bool logOneShots;

    void Awake()
    {
        instance = this;
    }
}
