/*
 * Handles the honk button. On a press while time runs, it raises the public honk event. It then
 * either plays a muffled honk or the carried prop's own honk and tells the prop, or plays an open
 * honk with animation and particles. Afterwards it rumbles, lets each brain that can hear the honk
 * react, and flashes the light bar. justQuacked is true only on the press frame. The mute setting
 * silences audio only, so brains still hear and particles still play.
 */
using FMODUnity;
using UnityEngine;

[System.Serializable]
public class GooseHonker
{
	private Goose goose;

	[Header("Audio Events")]
	[EventRef]
	public string honkAudioEvent;

	[EventRef]
	public string muffledHonkAudioEvent;

	[Header("Particles")]
	public ParticleSystem honkParticleSystem;

	public ParticleSystem muffledHonkParticleSystem;

	[Header("Overrides")]
	public HonkOverrideZone honkOverrideZone;

	[HideInInspector]
	public bool justQuacked;

	[HideInInspector]
	public SingleFrameValue<bool> justMuffledQuacked;

	[HideInInspector]
	private static string honkParamName = "Honk";

	public void Initialize(Goose goose)
	{
		this.goose = goose;
		// Makes the honk's hearing range respect honk blockers.
		goose.honkHearAtDistance.isAffectedByHonkBlockers = true;
	}

	public void PlayHonkSound(bool muffled)
	{
		if (!GameSettings.currentSettings.muteHonks)
		{
			// An active override zone takes precedence over the muffled or open choice.
			if (honkOverrideZone && honkOverrideZone.shouldOverride)
			{
				honkOverrideZone.PlaySound(goose);
			}
			else if (muffled)
			{
				AudioManager.TriggerOneShotEvent(muffledHonkAudioEvent, goose.head);
			}
			else
			{
				AudioManager.TriggerOneShotEvent(honkAudioEvent, goose.head);
			}
		}
	}

	public void PlayPropHonkSound(Prop prop)
	{
		if (GameSettings.currentSettings.muteHonks)
		{
			return;
		}
		// The inside sound is used only when the prop has one and an override zone is active;
		// otherwise the prop's normal custom honk plays.
		if (prop.propSounds.hasCustomHonkInsideSound && honkOverrideZone && honkOverrideZone.shouldOverride)
		{
			AudioManager.TriggerOneShotEvent(prop.propSounds.customHonkInsideSound, goose.head);
		}
		else
		{
			AudioManager.TriggerOneShotEvent(prop.propSounds.customHonkSound, goose.head);
		}
	}

	public void PlayGlobalHonk()
	{
		if (!GameSettings.currentSettings.muteHonks)
		{
			AudioManager.TriggerOneShotEvent(goose.gooseSounds.pressHonkToStartEvent, goose.head);
			honkParticleSystem.Play();
			goose.gooseLightBarHelper.Flash(LightBarColor.LightBarOrange);
		}
	}

	public void Update()
	{
		justMuffledQuacked.Update();
		if (goose.player.GetButtonDown(MGR.INPUTS.ACTION_HONK) && Time.timeScale > 0f)
		{
			if (UntitledGooseAPI.OnGooseHonkedEvent != null)
			{
				UntitledGooseAPI.OnGooseHonkedEvent(this, new GooseHonkedEventArgs(goose));
			}
			if (goose.holder.holding || goose.dragger.active)
			{
				Prop prop;
				// Dragging takes precedence when both could supply a prop.
				if (goose.dragger.active)
				{
					prop = goose.dragger.holdable;
				}
				else
				{
					prop = goose.holder.holding;
				}
				if (!prop.muteHonkParticles)
				{
					muffledHonkParticleSystem.Play();
				}
				justMuffledQuacked.request(newValue: true);
				BeakHandle beakHandle;
				if (goose.holder.holding)
				{
					beakHandle = goose.holder.heldHandle;
				}
				else
				{
					beakHandle = goose.dragger.handle;
				}
				// A handle flagged forceNormalHonk uses the muffled goose honk even if the prop
				// has its own.
				if (prop.propSounds.hasCustomHonkSound && !beakHandle.forceNormalHonk)
				{
					PlayPropHonkSound(prop);
				}
				else
				{
					PlayHonkSound(muffled: true);
				}
				prop.propEvents.HonkInMouth(goose);
			}
			else
			{
				PlayHonkSound(muffled: false);
				goose.gooseEngine.SetTrigger(honkParamName);
				honkParticleSystem.Play();
			}
			justQuacked = true;
			RumbleManager.TriggerRumbleHonk(goose.player);
			foreach (Brain brain in GameCollections.Instance.allBrains)
			{
				if (goose.honkHearAtDistance.CanBeHeardBy(brain))
				{
					brain.knows.knowsGoose.HearHonk(goose.honkHearAtDistance);
				}
			}
			goose.gooseLightBarHelper.Flash(LightBarColor.LightBarOrange);
		}
		else
		{
			justQuacked = false;
		}
	}
}
