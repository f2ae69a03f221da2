/*
 * Places stamp objects beside goals listed in a TextMeshPro text field. AddGoal records each goal
 * once and Clear forgets them all. Refresh, run on enable, grows a pool of prefab instances, hides
 * the spares and puts each used one on its goal's line with a repeatable random tilt. Every public
 * entry calls Initialize first so the lists exist.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
public class GoalStamper : MonoBehaviour
{
	public GameObject stampPrefab;
	public TMP_Text textField;
	[Header("positioning")]
	public float yStart;
	public float yGap;
	public float rotationRange;
	public Vector3 offsetRange;
	public Vector3 rotationAxis;
	public int randomSeed;
	[Header("debug")]
	public bool logVerbose;
	public bool forceLoadAllStamps;

	List<Goal> stampedGoals;
	List<GameObject> stampObjects;
	bool initialized;

	public void Initialize()
	{
		if (!initialized)
		{
			if (stampedGoals == null)
			{
				stampedGoals = new List<Goal>();
				stampObjects = new List<GameObject>();
			}
			initialized = true;
		}
	}

	public void AddGoal(Goal goal)
	{
		Initialize();
		if (!stampedGoals.Contains(goal))
		{
			stampedGoals.Add(goal);
			if (logVerbose)
			{
				Debug.Log(this + "adding stammped goal" + goal.goalInfo.goalName);
			}
		}
	}

	public void Clear()
	{
		Initialize();
		stampedGoals.Clear();
	}

	public Vector3 GetPosition(int lineNumber)
	{
		return Vector3.zero;
	}

	public void OnEnable()
	{
		Refresh();
	}

	public void Refresh()
	{
		Initialize();

		// The pool only grows; instances left over after Clear are hidden by the loop below.
		while (stampObjects.Count < stampedGoals.Count)
		{
			GameObject stampInstance = Instantiate(stampPrefab, transform);
			stampObjects.Add(stampInstance);
		}

		if (logVerbose)
		{ 
			Debug.Log(this + " on enable. I have " + stampedGoals.Count + " stamped goals");
		}
		for (int i = 0; i < stampObjects.Count; i++)
		{
			stampObjects[i].SetActive(i < stampedGoals.Count);
		}

		for (int i = 0; i < stampedGoals.Count; i++)
		{
			Goal goal = stampedGoals[i];
			GameObject instance = stampObjects[i];

			int lineNumber = NewItemStar.GetLineNumber(goal.popUpString, textField);

			// Seeding from the goal name hash, randomSeed and line number gives the same tilt on
			// every refresh, and restoring the saved state leaves UnityEngine.Random as other code
			// had it.
			var oldRandom = Random.state;

			Random.InitState(goal.goalInfo.goalName.GetHashCode() + randomSeed + lineNumber);
			float angle = Random.Range(-rotationRange, rotationRange);
			Vector3 offset = Random.Range(-1, 1) * offsetRange;
			Random.state = oldRandom;

			float yPosition = yGap * lineNumber;
			Vector3 linePosition = new Vector3(0, yPosition, 0);

			instance.transform.localPosition = stampPrefab.transform.localPosition + linePosition + offset;
			Quaternion randomRotation = Quaternion.AngleAxis(angle, rotationAxis);
			Quaternion newRotation = stampPrefab.transform.localRotation * randomRotation;
			instance.transform.localRotation = newRotation;
			if (logVerbose)
			{
				Debug.Log("stamped goal" + goal.goalInfo.goalName + " " + lineNumber);
			}

		}

	}
}
