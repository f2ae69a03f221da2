using UnityEngine;

/// <summary>
/// Who works a switch: the goose, if it is one, and the transform it works the switch with.
/// </summary>
public class SwitchUser
{
    public Goose goose;
    public Transform transform;

    public SwitchUser(Goose goose, Transform transform)
    {
        this.goose = goose;
        this.transform = transform;
    }
}
