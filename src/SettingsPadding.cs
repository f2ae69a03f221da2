/*
 * Base settings row that only instantiates its prefab and marks itself initialised; subclasses add
 * behaviour.
 */
using System;
using UnityEngine;

public class SettingsPadding
{
	public virtual void Initialize(GameObject buttonPrefab, Transform parent)
	{
		UnityEngine.Object.Instantiate<GameObject>(buttonPrefab, parent, false);
		this.initialised = true;
	}

	public virtual void SetHighlight(bool active)
	{
	}

	protected bool initialised;
}
