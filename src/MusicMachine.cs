using UnityEngine;

/// <summary>
/// Holds the music decider for the scene.
/// </summary>
public class MusicMachine : MonoBehaviour
{
    public static MusicMachine instance;

    public MusicDecider musicDecider = new MusicDecider();

    void Awake()
    {
        instance = this;
    }
}
