/*
 * Shows the game manager's total play time every frame as hours:minutes:seconds:frames.
 */
using TMPro;
using UnityEngine;

public class GameTimerText : MonoBehaviour
{
	private void Update()
	{
		float time = GameManager.instance.totalPlayTime;
		// Frames count sixtieths of a second, so 61.5 s shows as 00:01:01:30.
		int frames = (int)(time * 60f) % 60;
		int seconds = (int)time % 60;
		int minutes = (int)time / 60 % 60;
		int hours = (int)time / 3600;
		this.textField.text = string.Format("{0:00}:{1:00}:{2:00}:{3:00}", hours, minutes, seconds, frames);
	}

	public TMP_Text textField;
}
