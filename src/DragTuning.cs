using System;

/// <summary>
/// Dragging tuning: stick input within correctionAngle of the prop is bent around it, from none at
/// freeAimDistance to full at fullyCorrectedDistance; speed scales the stick into velocity.
/// </summary>
[Serializable]
public struct DragTuning
{
    public bool allowCorrection;
    public float correctionAngle;
    public float freeAimDistance;
    public float fullyCorrectedDistance;
    public float speed;
}
