using UnityEngine;

[CreateAssetMenu(fileName = "FolkMap", menuName = "GooseData/FolkMap", order = 1)]
public class FolkMap : ScriptableObject
{
	[System.Serializable]
	public struct FolkArea
	{
		public GoalListArea area;
		public Folk[] people;
		[ManagedReferenceName] public string managedReference;
	}

	public FolkArea[] areas;

	static FolkArea GetArea(GoalListArea area)
	{
		foreach (var fa in BaseManager.instance.folkMap.areas)
		{
			if (fa.area == area)
			{
				return fa;
			}
		}
		// For an unmapped area this gives a default struct with a null people array.
		return new FolkArea();
	}

	public static Folk GetRandomPersonFor(GoalListArea area, out Transform nonHumanTarget)
	{
		nonHumanTarget = null;
		var fa = GetArea(area);
		// A missing or empty people list means the area is framed by a registered non-human object, and the
		// result is Folk.none.
		if (fa.people == null || fa.people.Length == 0)
		{
			nonHumanTarget = GameCollections.GetRegisteredObject<Transform>(fa.managedReference);
			return Folk.none;
		}
		return fa.people[Random.Range(0, fa.people.Length)];
	}

	/// <summary>
	/// Steps through the people of the area that lists currentTarget, wrapping at either end; e.g.
	/// index 0 with delta -1 in a list of 3 gives index 2. Deltas below minus the length are not
	/// handled, and someone who is in no list stays unchanged.
	/// </summary>
	public static Folk CyclePeople(Folk currentTarget, int delta)
	{
		Folk[] folksToRotateThrough = null;
		int currentIdx = 0;
		foreach (var fa in BaseManager.instance.folkMap.areas)
		{
			for (int i = 0; i < fa.people.Length; i++)
			{
				if (fa.people[i] == currentTarget)
				{
					folksToRotateThrough = fa.people;
					currentIdx = i;
				}
			}
		}
		if (folksToRotateThrough == null)
		{
			return currentTarget;
		}
		var newIndex = (currentIdx + delta + folksToRotateThrough.Length) % folksToRotateThrough.Length;
		return folksToRotateThrough[newIndex];
	}
}
