/// <summary>
/// Serializable holder for an FMOD event name chosen through EventRef.
/// </summary>
[System.Serializable]
public struct AudioEventReference
{
    [FMODUnity.EventRef]
    public string eventName;
}
