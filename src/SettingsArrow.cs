/*
 * Holds a menu reference; its Start and Update do nothing.
 */
using UnityEngine;

public class SettingsArrow : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public LittleMenu menu;
}
