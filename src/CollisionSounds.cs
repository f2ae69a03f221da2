/*
 * Forwards this object's collision enter and exit events, together with its transform, to the
 * configured ImpactSound.
 */
using UnityEngine;

public class CollisionSounds : MonoBehaviour {

	public ImpactSound impactSound;

	public void OnCollisionEnter(Collision col)
	{
		impactSound.OnCollisionEnter(col, transform);
	}

	public void OnCollisionExit(Collision col)
	{
		impactSound.OnCollisionExit(col, transform);
	}
}
