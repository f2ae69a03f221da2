using System;

/// <summary>
/// A job set directly, or by the name it is registered under in GameCollections; Initialize
/// resolves the name, which then wins.
/// </summary>
[Serializable]
public class JobReference
{
    [ManagedReferenceName]
    public string jobName;
    public Job job;

    public void Initialize()
    {
        if (!string.IsNullOrEmpty(jobName))
        {
            job = GameCollections.GetRegisteredObject<Job>(jobName);
        }
    }
}
