/*
 * Marks a point the goose may glance at when idle, within watchDistance; it registers itself in
 * the shared collection on Awake.
 */
using UnityEngine;

public class GooseIdleLookTarget : MonoBehaviour
{
	public float watchDistance = 1.5f;

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.magenta;
		Gizmos.DrawWireSphere(base.transform.position, 0.05f);
		Gizmos.DrawWireSphere(base.transform.position, watchDistance);
	}

	private void Awake()
	{
		GameCollections.Instance.allGooseIdleLookTargets.Add(this);
	}
}
