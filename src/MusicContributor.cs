using UnityEngine;

/// <summary>
/// Feeds the goose's energy into the music: 1 while running or just after a honk, easing down to 0
/// otherwise. The music reads the static gooseEnergy.
/// </summary>
public class MusicContributor
{
    public static float gooseEnergy;

    public float energy;
    public float decayPerSecond = 0.5f;

    public MusicContributor()
    {
    }

    public void UpdateAsGoose(Goose goose)
    {
        if (goose.isRunning || goose.justQuacked)
        {
            energy = 1;
        }
        else
        {
            energy = Mathf.Max(0, energy - decayPerSecond * Time.deltaTime);
        }
        gooseEnergy = energy;
    }

    public void OnDestroy()
    {
        energy = 0;
        gooseEnergy = 0;
    }
}
