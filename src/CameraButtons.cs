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

	/// <summary>
	/// forceNoZoom resets to Default, which also ends any toggled zoom.
	/// </summary>
	public void Update(bool forceNoZoom = false)
	{
		if (forceNoZoom)
		{
			cameraZoomPreference = CameraZoomPreference.Default;
			return;
		}
		if (SettingsWardrobe.ZoomIsToggle)
		{
			bool flag = false;
			bool flag2 = false;
			for (int i = 0; i < players.Count; i++)
			{
				// Input from any player counts. Action 7 drives zoomed out and 22 drives zoomed
				// in, per the branches below.
				if (players[i].GetButtonDown(7))
				{
					flag = true;
				}
				if (players[i].GetButtonDown(22))
				{
					flag2 = true;
				}
			}
			// When both are pressed in the same frame, zoom-in wins. Pressing either while zoomed
			// returns to Default instead of switching directly.
			if (flag2)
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
			else if (flag)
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
			bool flag3 = false;
			bool flag4 = false;
			for (int j = 0; j < players.Count; j++)
			{
				if (players[j].GetButton(7))
				{
					flag3 = true;
				}
				if (players[j].GetButton(22))
				{
					flag4 = true;
				}
			}
			// Held mode: exactly one button held picks that zoom; none or both means Default.
			if (flag3 != flag4)
			{
				if (flag4)
				{
					cameraZoomPreference = CameraZoomPreference.ZoomedIn;
				}
				else if (flag3)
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
