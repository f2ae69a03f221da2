using UnityEngine;

/// <summary>
/// A point a prop can be pinned to (Prop.PinTo). parentBrain is the person it belongs to: taking a
/// prop off it shocks them when they next see it. Unset, it is the Brain in the parents, if any.
/// </summary>
public class Bolt : MonoBehaviour
{
    public Brain parentBrain;

    protected virtual void Awake()
    {
        if (parentBrain == null)
        {
            parentBrain = GetComponentInParent<Brain>();
        }
    }
}
