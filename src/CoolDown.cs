/*
 * Tracks a cycle of an on phase, then a cooling-down phase, then ready. Status is recomputed only
 * when Update runs, by comparing Time.time with the last start.
 */
using UnityEngine;

public class CoolDown
{
	float onDuration;
	float coolDownDuration;

	public enum CoolDownStatus { on, coolingDown, ready }
	public CoolDownStatus status;

	float timeAtLastStart;

	public CoolDown(float timeOn, float coolDown)
	{
		onDuration = timeOn;
		coolDownDuration = coolDown;
	}

	public void Reset()
	{
		timeAtLastStart = Time.time;
    }

    public void SetToEnd()
    {
        // Backdates the start by onDuration, so the next Update skips the on phase.
        timeAtLastStart = Time.time - onDuration;
    }

	public void PauseThisFramesWorth(float frameValue)
	{
		// frame value 0 = fully paused, value = 1 process normal
		timeAtLastStart += Time.deltaTime * (1 - frameValue);
	}

	public void Update()
	{
		if (Time.time < timeAtLastStart + onDuration)
		{
			status = CoolDownStatus.on;
		}
		else if (Time.time < timeAtLastStart + onDuration + coolDownDuration)
		{
			status = CoolDownStatus.coolingDown;
		}
		else
		{
			status = CoolDownStatus.ready;
		}
	}
}
