/// <summary>
/// How lively the music should be; MusicArea picks its track's bite from it.
/// </summary>
public enum MusicMood
{
    HighEnergy,
    LowEnergy
}
