using UnityEngine;

/// <summary>
/// Draws an instant frame rate and a 60-frame average, both turning red below 30.
/// </summary>
public class ShowFPSImmediate : MonoBehaviour {

	/* Declare some variables we'll need */
	float framerate;
    float[] frametimes;
	float avgFramerate;
    int count;
	

	void Start() {
        frametimes = new float[60];
    }

	void Update() {
       
    }
	
	/* Draw the GUI */
	void OnGUI() {
        // Collects 60 frame times, then on the next call averages them and restarts; that call
        // records no sample.
        if (count < 60)
        {
            frametimes[count] = Time.unscaledDeltaTime;
            count++;
        }
        else
        {
            count = 0;
            float sum = 0f;
            for (int i = 0; i < frametimes.Length; i++)
            {
                sum += frametimes[i];
            }
            // 60 samples summing to 1.2 seconds give an average of 50.
            avgFramerate = 60f / sum;
        }
        
        /* Work out the labels */
        framerate = 1f / Time.unscaledDeltaTime;
        if(framerate < 30)
        {
            GUI.contentColor = Color.red;
        }
        else
        {
            GUI.contentColor = Color.green;
        }
        string instantFramerateText = framerate.ToString("F2");

        /* Draw the label that says what the FPS is* low so it don't fill the whole screen */
        GUI.Label(new Rect(5, 5, 50, 20), instantFramerateText);

        /* Work out the labels */
        
        if (avgFramerate < 30)
        {
            GUI.contentColor = Color.red;
        }
        else
        {
            GUI.contentColor = Color.green;
        }
        string avgFrameText  = avgFramerate.ToString("F2");

        /* Draw the label that says what the FPS is* low so it don't fill the whole screen */
        GUI.Label(new Rect(5, 25, 50, 20), avgFrameText);
    }
}
