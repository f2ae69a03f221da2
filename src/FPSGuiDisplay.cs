/*
 * Draws a smoothed frame-time and FPS label in the screen's top-left corner.
 */
using UnityEngine;

public class FPSGuiDisplay : MonoBehaviour
{
	private void Start()
	{
		int width = Screen.width;
		int height = Screen.height;
		this.rect = new Rect(0f, 0f, width, height * 2 / 100);
		this.style.alignment = TextAnchor.UpperLeft;
		this.style.fontSize = height * 5 / 100;
		this.style.normal.textColor = new Color(0f, 0.8f, 0f, 1f);
	}

	private void Update()
	{
		// Moves the estimate 10% toward each new unscaled delta, a moving average that timeScale
		// does not affect.
		this.deltaTime += (Time.unscaledDeltaTime - this.deltaTime) * 0.1f;
	}

	private void OnGUI()
	{
		float milliseconds = this.deltaTime * 1000f;
		float fps = 1f / this.deltaTime;
		// The blend factor is clamped: 29 fps or less is red, 59 or more is green, and 44 is
		// halfway.
		this.style.normal.textColor = Color.Lerp(Color.red, Color.green, (fps - 29f) / 30f);
		string label = string.Format("{0:0.0} ms ({1:0.} fps)", milliseconds, fps);
		GUI.Label(this.rect, label, this.style);
	}

	private float deltaTime;

	private GUIStyle style = new GUIStyle();

	private Rect rect = new Rect(0f, 0f, 0f, 0f);
}
