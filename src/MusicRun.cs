/// <summary>
/// Music played as a run when an area starts or ends (MusicArea.startingRun and endingRun); its
/// content lives in the asset and nothing reads it yet.
/// </summary>
[System.Serializable]
public class MusicRun
{
}
