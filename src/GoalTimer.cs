using System;
using UnityEngine;

/// <summary>
/// Counts timeLeft down from duration while running; when it runs out it fires the speedy goal's
/// "times up" switch event once.
/// </summary>
[Serializable]
public class GoalTimer
{
    public float duration = 600f;
    [HideInInspector]
    public float timeLeft;
    [HideInInspector]
    public bool running;

    public void Start()
    {
        timeLeft = duration;
        running = true;
    }

    public void Update()
    {
        if (!running)
        {
            return;
        }
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            timeLeft = 0;
            running = false;
            SwitchEventManager.TriggerEvent(SpeedyGoal.timesUpEventName);
        }
    }
}
