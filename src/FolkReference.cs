/*
 * Resolves the serialized person to their Brain when Initialize is called; brain stays unset
 * before that.
 */
using UnityEngine;

[System.Serializable]
public class FolkReference
{
	public Folk person;

	[HideInInspector]
	public Brain brain;

	public void Initialize()
	{
		brain = GameCollections.GetFolk(person);
	}
}
