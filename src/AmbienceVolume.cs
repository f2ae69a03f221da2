/*
 * Trigger volume that switches its area's ambience on while the tracker reports a CameraManager
 * inside and off when that CameraManager is removed.
 */
using UnityEngine;

public class AmbienceVolume : MonoBehaviour
{
    public GoalListArea area;

    /// <summary>
    /// Built in Awake; the trigger callbacks below forward into it, and it calls OnAdd and OnRemove
    /// back.
    /// </summary>
    public TriggerTracker<CameraManager> triggerTracker;

    [Header("read only")]
    public bool hasCamera;

    void Awake()
    {
        triggerTracker = new TriggerTracker<CameraManager>();
        triggerTracker.onAdd += OnAdd;
        triggerTracker.onRemove += OnRemove;

    }
    private void OnTriggerEnter(Collider col)
    {
        triggerTracker.OnTriggerEnter(col);
    }

    private void OnTriggerExit(Collider col)
    {
        triggerTracker.OnTriggerExit(col);
    }

    void OnAdd(CameraManager cameraManager)
    {
        AmbienceManager.SetArea(area, true);
        hasCamera = true;
    }

    void OnRemove(CameraManager cameraManager)
    {
        AmbienceManager.SetArea(area, false);
        hasCamera = false;
    }
}
