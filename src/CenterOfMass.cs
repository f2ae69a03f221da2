/*
 * At Start, sets the attached Rigidbody's centre of mass to a local offset unless useDefault is
 * set, and draws the point as a red sphere when the object is selected.
 */
using UnityEngine;

public class CenterOfMass : MonoBehaviour
{
	public Vector3 offset;
	public bool useDefault = false;
	Rigidbody rb;

	// Start is called before the first frame update
	void Start()
	{
		rb = GetComponent<Rigidbody>();
		if (!useDefault)
		{
			rb.centerOfMass = offset;
		}
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = new Color(1, 0, 0, 0.75F);
		var tempOffset = offset;
		if (rb)
		{
			tempOffset = rb.centerOfMass;
		}
		Gizmos.DrawSphere(transform.position + transform.TransformDirection(tempOffset), 0.05f);
	}
}
