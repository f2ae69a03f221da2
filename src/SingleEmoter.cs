/*
 * Serializable wrapper that plays or stops one particle system, acting only when the requested
 * state differs from the recorded one.
 */
using UnityEngine;

[System.Serializable]
public class SingleEmoter
{
    public bool active;
    public ParticleSystem system;

	public void SetEnabled(bool enabled)
	{
		// The check compares against active, not the system's own playing state. A call matching
		// active does nothing, and with no system active is left unchanged.
		if(system != null && enabled != active)
		{
			active = enabled;
			if(active)
			{
                system.Play();
			}
			else
			{
                system.Stop();
			}
		}
	}
}
