using TMPro;
using UnityEngine;

public class GameTimerText : MonoBehaviour
{
	private void Update()
	{
		float time = GameManager.instance.totalPlayTime;
		// The last field is frames at 60 per second, not hundredths. For example, 3725.5 s shows
		// 01:02:05:30.
		int num = (int)(time * 60f) % 60;
		int num2 = (int)time % 60;
		int num3 = (int)time / 60 % 60;
		int num4 = (int)time / 3600;
		string text = string.Format("{0:00}:{1:00}:{2:00}:{3:00}", new object[]
		{
			num4,
			num3,
			num2,
			num
		});
		this.textField.text = text;
	}

	public TMP_Text textField;
}
