/*
 * Debug overlay: while showFPS is on, it keeps the last 32 unscaled frame times in a ring buffer
 * and draws their average as colour-coded frames per second. While the game world is active it
 * also draws total play time and how many Brain components are active and enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowFPS : MonoBehaviour
{
    private List<float> fpsValues;
    private int _fpsIndex;

    void Start()
    {
        // Capacity 32 sets the ring size; Update relies on Capacity never growing.
        fpsValues = new List<float>(32);
    }

    void Update()
    {
        if (GameSettings.currentSettings.showFPS)
        {
            // Appends until 32 entries exist, then overwrites the oldest; _fpsIndex wraps from 31
            // back to 0.
            if (fpsValues.Count < fpsValues.Capacity)
            {
                fpsValues.Add(Time.unscaledDeltaTime);
            }
            else
            {
                fpsValues[_fpsIndex] = Time.unscaledDeltaTime;
                _fpsIndex = (_fpsIndex + 1) % fpsValues.Capacity;
            }
        }
    }

    void OnGUI()
    {
        if (GameSettings.currentSettings.showFPS)
        {
            float sum = 0f;
            foreach (float fps in fpsValues) sum += fps;
            // Mean frame time then inverted: 32 frames summing 0.5 s give 0.015625 s, so 64 fps,
            // drawn green.
            sum /= fpsValues.Count;
            sum = 1f / sum;
            if (sum < 30)
            {
                GUI.contentColor = Color.red;
            }
            else if (sum < 60)
            {
                GUI.contentColor = Color.yellow;
            }
            else
            {
                GUI.contentColor = Color.green;
            }

            /* Draw the label that says what the FPS is* low so it don't fill the whole screen */
            GUILayout.Label(sum.ToString("F2"));
        }

        // Set on the shared skin outside the showFPS branch, so it stays in effect for later label
        // drawing.
        GUI.skin.label.alignment = TextAnchor.UpperRight;
        if (BaseManager.gameWorldActive)
        {
            float t = GameManager.instance.totalPlayTime;
            int minutes = Mathf.FloorToInt(t / 60F);
            // Example: t = 125.7 gives 2 minutes and 5 seconds, shown as "2:05".
            int seconds = Mathf.FloorToInt(t - minutes * 60);

            GUILayout.Label(string.Format("{0:0}:{1:00}", minutes, seconds));
            int myCount = 0;
            foreach (Brain brain in GameCollections.Instance.allBrains)
            {
                if (brain.isActiveAndEnabled)
                {
                    myCount++;
                }
            }
            GUILayout.Label(myCount.ToString());
        }
    }
}
