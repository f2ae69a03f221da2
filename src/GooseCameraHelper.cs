/*
 * Computes a point for the camera to lead toward: the goose's position pushed along its horizontal
 * velocity. Speed is clamped to 3, so with a distance of 0.5 the point is at most 1.5 ahead; while
 * posing it stays on the goose.
 */
using UnityEngine;

[System.Serializable]
public class GooseCameraHelper
{
	public float distance;

	[HideInInspector]
	private Goose goose;

	[HideInInspector]
	public Vector3 position;

	public void Initialize(Goose goose)
	{
		this.goose = goose;
	}

	public void LateUpdate()
	{
		if (goose.goosePoser.poserActive)
		{
			position = goose.transform.position;
			return;
		}
		Vector3 lateralVelocity = goose.rb.velocity.LateralVector();
		Vector3 direction = lateralVelocity.normalized;
		float speed = Mathf.Clamp(lateralVelocity.magnitude, 0f, 3f);
		position = goose.transform.position + direction * speed * distance;
	}

	public void OnDrawGizmosSelected()
	{
		Gizmos.color = new Color(1f, 0.5f, 0f, 1f);
		Gizmos.DrawWireSphere(position, 0.25f);
	}
}
