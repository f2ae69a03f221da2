/*
 * Marks a point belonging to one area. At Start it registers itself with the ambience manager's
 * list for that area.
 */
using UnityEngine;

public class AmbienceSample : MonoBehaviour
{
    public GoalListArea area;

    void Start()
    {
        AmbienceManager.AddSample(this);
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.magenta;
        Gizmos.DrawWireSphere(transform.position, 0.1f);
        Gizmos.DrawWireSphere(transform.position, 1.0f);
    }
}
