/*
 * Temporarily recolours the player's PS4 light bar. Flash sets a colour and a revert time
 * flashDuration ahead in unscaled time, so the timer runs during pause. Update restores white once
 * that time passes. A timeToRevert of zero means nothing is pending, so repeated Revert calls do
 * nothing.
 */
using UnityEngine;

[System.Serializable]
public class GooseLightBarHelper
{
	private Goose goose;

	public float flashDuration;

	private float timeToRevert;

	[Header("debug")]
	public bool logVerbose;

	public void Initialize(Goose goose)
	{
		this.goose = goose;
		Revert();
	}

	public void Flash(LightBarColor lightBarColor)
	{
		if (logVerbose)
		{
			Debug.Log("flashing light bar color");
		}
		PS4LightBar.SetLightBarForPlayer(goose.player, lightBarColor);
		timeToRevert = Time.unscaledTime + flashDuration;
	}

	private void Revert()
	{
		if (timeToRevert != 0f)
		{
			if (logVerbose)
			{
				Debug.Log("reverting light bar color");
			}
			PS4LightBar.SetLightBarForPlayer(goose.player, LightBarColor.LightBarWhite);
			timeToRevert = 0f;
		}
	}

	public void Update()
	{
		if (timeToRevert < Time.unscaledTime)
		{
			Revert();
		}
	}

	public void OnDisable()
	{
		Revert();
	}
}
