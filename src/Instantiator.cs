/*
 * On Awake, spawns the prefab as a child of this object and can place it at a fixed local
 * position.
 */
using UnityEngine;

public class Instantiator : MonoBehaviour
{
	private void Awake()
	{
		GameObject instance = Instantiate(this.prefab, base.transform);
		if (this.overridePosition)
		{
			instance.transform.localPosition = this.position;
		}
	}

	public GameObject prefab;

	[Header("Positioning")]
	public bool overridePosition;

	public Vector3 position;
}
