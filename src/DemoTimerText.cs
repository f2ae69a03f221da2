/*
 * Writes a countdown into a teaching effect's text by replacing <seconds> in the optionally
 * localized template with the timer's remaining time, rounded up.
 */
using TMPro;
using UnityEngine;

public class DemoTimerText : MonoBehaviour
{
	public TeachingSwitchEffect teaching;
	[Header("Use the tag <seconds>")]
	public string textWithTag;

	public bool dontLocalize;

	public TimerSwitchTrigger timer;
	int lastSeconds;

	private void Update()
	{
		int seconds = (int)Mathf.Ceil(timer.timeLeft);
		// The text is rebuilt only when the whole-second value changes; for example, 2.3 and 2.9
		// both show 3.
		if (lastSeconds != seconds)
		{
			string oldValue = textWithTag;
			if (!dontLocalize)
			{
				oldValue = LocalizationManager.GetLocalizedValue(oldValue);
			}
			teaching.textKey = oldValue.Replace("<seconds>", "" + seconds);
			lastSeconds = seconds;
		}
	}
}
