using System;
using UnityEngine;

/// <summary>
/// What a person knows about the goose: when and where they last heard it honk.
/// </summary>
[Serializable]
public class KnowsGoose
{
    [HideInInspector]
    public float timeOfLastHonk = Mathf.NegativeInfinity;
    [HideInInspector]
    public Vector3 lastHonkPosition;

    private Brain brain;

    public void Initialize(Brain brain)
    {
        this.brain = brain;
    }

    public void HearHonk(HearAtDistance honk)
    {
        timeOfLastHonk = Time.time;
        lastHonkPosition = honk.transform.position;
        Debug.Log(brain.name + " heard the goose honk at " + lastHonkPosition);
    }
}
