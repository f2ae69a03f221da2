using System;

/// <summary>
/// The tunings the goose switches between: walking (NormalState), running (RunState) and dragging.
/// </summary>
[Serializable]
public struct GooseTuningSet
{
    public GooseTuning walking;
    public GooseTuning running;
    public DragTuning dragTuning;
}
