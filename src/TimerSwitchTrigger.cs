using UnityEngine;

/// <summary>
/// Counts down from duration seconds once started, and fires the switch event timesUpEventName,
/// if set, when it reaches zero.
/// </summary>
public class TimerSwitchTrigger : MonoBehaviour
{
    public float duration = 60f;
    public string timesUpEventName;

    public float timeLeft { get; private set; }

    void Start()
    {
        timeLeft = duration;
    }

    void Update()
    {
        if (timeLeft <= 0f)
        {
            return;
        }
        timeLeft = Mathf.Max(timeLeft - Time.deltaTime, 0f);
        if (timeLeft == 0f && !string.IsNullOrEmpty(timesUpEventName))
        {
            SwitchEventManager.TriggerEvent(timesUpEventName);
        }
    }
}
