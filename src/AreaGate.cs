using UnityEngine;

/// <summary>
/// A trigger that fires a switch event when a goose walks in, such as "enterAreaGarden" at the
/// way into an area.
/// </summary>
public class AreaGate : MonoBehaviour
{
    public string eventName;

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponentInParent<Goose>() != null)
        {
            SwitchEventManager.TriggerEvent(eventName);
        }
    }
}
