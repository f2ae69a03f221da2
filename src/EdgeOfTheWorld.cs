using UnityEngine;

public class EdgeOfTheWorld : MonoBehaviour
{
	private void OnCollisionEnter(Collision col)
	{
		// Only colliders with a Rigidbody are expected here; props are returned to their reset
		// position, mods told first, and anything else is ignored.
		var prop = col.rigidbody.GetComponent<Prop>();
		if (prop)
		{
			if (UntitledGooseAPI.OnPropVanishExpectedEvent != null)
			{
				UntitledGooseAPI.OnPropVanishExpectedEvent(prop, System.EventArgs.Empty);
			}
			prop.ResetPosition();
		}
	}
}
