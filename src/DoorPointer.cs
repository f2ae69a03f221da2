/*
 * Marks a door position and gives the peck switch that opens it for a given person. The first
 * matching special entry wins; otherwise the default switch is used.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoorPointer : MonoBehaviour
{
	public PeckSwitch doorSwitch;
	[System.Serializable]
	public struct SpecialSwitch
	{
		public PeckSwitch doorSwitch;
		public Folk who;
	}

	public List<SpecialSwitch> specialSwitches;

	public SwitchConditionOtherSwitch cancelCondition;

	public PeckSwitch GetPeckSwitch(Folk forWho)
	{
		foreach (var sw in specialSwitches)
		{
			if (sw.who == forWho) return sw.doorSwitch;
		}
		return doorSwitch;
	}

	/// <summary>
	/// With no cancel condition assigned, this is always false.
	/// </summary>
	public bool shouldCancel => cancelCondition != null && cancelCondition.IsConditionMet(null);

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireCube(transform.position, Vector3.one * 0.2f);
		Gizmos.DrawWireSphere(transform.position, 0.1f);
	}
}
