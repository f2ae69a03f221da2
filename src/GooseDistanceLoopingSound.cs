/*
 * Runs a looping FMOD event on this object while it is enabled. Each frame it sets one parameter
 * from the distance to the first goose in the game manager's list. The value maps distanceAt0 to 0
 * and distanceAt1 to 1, clamped, and is forced to 0 while that goose is not active and enabled.
 */
using UnityEngine;

public class GooseDistanceLoopingSound : MonoBehaviour
{
    private FMOD.Studio.EventInstance eventInstance;
    public float distanceAt0;
    public float distanceAt1;
    [FMODUnity.EventRef]
    public string eventName;
    public string parameterName;

    [Header("debug")]
    public bool logVerbose;

    void OnEnable()
    {
        eventInstance = AudioManager.BeginEvent(eventName, transform);
    }

    private void OnDisable()
    {
        AudioManager.EndEvent(eventInstance);
    }

    void Update()
    {
        // Only the first goose is measured; any others in the list are ignored.
        Goose goose = GameManager.instance.allGeese[0];
        if (goose.isActiveAndEnabled)
        {
            float distance = (goose.transform.position - transform.position).magnitude;
            // For example, distanceAt0 = 5 and distanceAt1 = 20 at a distance of 12.5 give 0.5;
            // anything nearer than 5 gives 0 and anything farther than 20 gives 1.
            float percent = Mathf.InverseLerp(distanceAt0, distanceAt1, distance);
            eventInstance.setParameterValue(parameterName, percent);

            if (logVerbose)
            {
                Debug.Log(this + parameterName + percent);
            }
        }
        else
        {
            // With distanceAt0 below distanceAt1, a disabled goose reads the same as one at or
            // inside distanceAt0.
            eventInstance.setParameterValue(parameterName, 0.0f);
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(transform.position, distanceAt0);
        Gizmos.DrawWireSphere(transform.position, distanceAt1);
    }
}
