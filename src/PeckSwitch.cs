using UnityEngine;

/// <summary>
/// A switch that is worked by a peck. It steps through numberOfStates states and passes each new
/// state to the ISwitchEffects on its object. Unless notForGoose, it registers in
/// GameCollections.Instance.allBeakablePeckSwitches at Start so the goose can aim at it.
/// </summary>
public class PeckSwitch : MonoBehaviour
{
    public bool notForGoose;
    public int numberOfStates = 2;
    public int state;

    void Start()
    {
        if (!notForGoose)
        {
            GameCollections.Instance.allBeakablePeckSwitches.Add(this);
        }
    }

    void OnDestroy()
    {
        GameCollections.Instance.allBeakablePeckSwitches.Remove(this);
    }

    /// <summary>
    /// Sets the switch to newState, or to the next state (wrapping) when newState is -1.
    /// </summary>
    public void Peck(SwitchUser switchUser, int newState)
    {
        state = newState < 0 ? (state + 1) % Mathf.Max(numberOfStates, 1) : newState;
        foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
        {
            ISwitchEffect effect = behaviour as ISwitchEffect;
            if (effect != null)
            {
                effect.SetState(state, switchUser);
            }
        }
    }
}
