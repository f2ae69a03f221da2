/*
 * Registers every child collider, inactive ones included, in the shared camera bounds list while
 * enabled, also in edit mode, and removes them again on disable.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraBoundsColliders : MonoBehaviour
{
	public void OnEnable()
	{
		Collider[] childColliders = GetComponentsInChildren<Collider>(includeInactive: true);
		CameraBounds.colliders.AddRange(childColliders);
	}

	public void OnDisable()
	{
		Collider[] childColliders = GetComponentsInChildren<Collider>(includeInactive: true);
		foreach (Collider collider in childColliders)
		{
			CameraBounds.colliders.Remove(collider);
		}
	}
}
