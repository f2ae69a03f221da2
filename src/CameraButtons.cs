/*
 * Turns zoom input from all Rewired players into one zoom preference per frame. In toggle mode a
 * press steps between Default and a zoomed state. In hold mode the preference follows whichever
 * single zoom button is held. Initialize must run before Update so that the player list exists.
 */
using System;
using System.Collections.Generic;
using Rewired;
using UnityEngine;

[Serializable]
public class CameraButtons
{
	private IList<Player> players;

	public CameraZoomPreference cameraZoomPreference;

	public void Initialize()
	{
		players = ReInput.players.GetPlayers(controllersOnly: false);
		cameraZoomPreference = CameraZoomPreference.Default;
	}

	public void Update(bool forceNoZoom = false)
	{
		// Resets without reading input, so the next toggle press starts from Default.
		if (forceNoZoom)
		{
			cameraZoomPreference = CameraZoomPreference.Default;
			return;
		}
		if (SettingsWardrobe.ZoomIsToggle)
		{
			bool zoomOutPressed = false;
			bool zoomInPressed = false;
			for (int i = 0; i < players.Count; i++)
			{
				// Input from any player counts.
				if (players[i].GetButtonDown(MGR.INPUTS.ACTION_ZOOMOUT))
				{
					zoomOutPressed = true;
				}
				if (players[i].GetButtonDown(MGR.INPUTS.ACTION_ZOOMIN))
				{
					zoomInPressed = true;
				}
			}
			// Zoom in wins when both buttons are pressed on the same frame, and from any
			// non-default state either press returns to Default.
			if (zoomInPressed)
			{
				switch (cameraZoomPreference)
				{
				case CameraZoomPreference.Default:
					cameraZoomPreference = CameraZoomPreference.ZoomedIn;
					break;
				case CameraZoomPreference.ZoomedIn:
					cameraZoomPreference = CameraZoomPreference.Default;
					break;
				case CameraZoomPreference.ZoomedOut:
					cameraZoomPreference = CameraZoomPreference.Default;
					break;
				}
			}
			else if (zoomOutPressed)
			{
				switch (cameraZoomPreference)
				{
				case CameraZoomPreference.Default:
					cameraZoomPreference = CameraZoomPreference.ZoomedOut;
					break;
				case CameraZoomPreference.ZoomedIn:
					cameraZoomPreference = CameraZoomPreference.Default;
					break;
				case CameraZoomPreference.ZoomedOut:
					cameraZoomPreference = CameraZoomPreference.Default;
					break;
				}
			}
		}
		else
		{
			bool zoomOutHeld = false;
			bool zoomInHeld = false;
			for (int j = 0; j < players.Count; j++)
			{
				if (players[j].GetButton(MGR.INPUTS.ACTION_ZOOMOUT))
				{
					zoomOutHeld = true;
				}
				if (players[j].GetButton(MGR.INPUTS.ACTION_ZOOMIN))
				{
					zoomInHeld = true;
				}
			}
			// Both held or neither held falls back to Default, so holding both buttons cancels
			// zoom.
			if (zoomOutHeld != zoomInHeld)
			{
				if (zoomInHeld)
				{
					cameraZoomPreference = CameraZoomPreference.ZoomedIn;
				}
				else if (zoomOutHeld)
				{
					cameraZoomPreference = CameraZoomPreference.ZoomedOut;
				}
			}
			else
			{
				cameraZoomPreference = CameraZoomPreference.Default;
			}
		}
	}
}
