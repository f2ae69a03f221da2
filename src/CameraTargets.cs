/*
 * Gathers the world positions the camera should keep in frame into a caller-supplied list.
 * AddPrimaryTargets adds the main focus: the override point if set, otherwise every active goose,
 * otherwise a fallback person or object. It also reports the midpoint of the lowest and highest
 * body heights. AddSecondaryTargets then adds nearby people, world camera targets and goose helper
 * points according to zoom preference, recording chosen people in peopleInFocus, which Initialize
 * must create first. WorldCameraTarget components add and remove themselves from the shared static
 * list as they are enabled and disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
[System.Serializable]
public class CameraTargets
{
	public static List<WorldCameraTarget> _worldCameraTargets;
	/// <summary>
	/// Created on first access, so a WorldCameraTarget enabling before anything else touches this
	/// list still has somewhere to register.
	/// </summary>
	public static List<WorldCameraTarget> worldCameraTargets
	{
		get
		{
			if (_worldCameraTargets == null)
			{
				_worldCameraTargets = new List<WorldCameraTarget>();
			}
			return _worldCameraTargets;
		}
	}

	/// <summary>
	/// Distances in world units; AddSecondaryTargets squares them before comparing against squared
	/// distances.
	/// </summary>
	[Header("Tunings")]
	public float firstNearbyDistance = 4;
	public float firstNearbyDistanceZoomed = 6;
	public float otherNearbyDistance = 4;
	public float otherNearbyDistanceZoomed = 6;
	public float includeGooseAboveDistance = 1;

	[Header("Settings")]
	public bool includeGooseHelper = true;
	public bool includeGooseHead = true;
	public bool includeHumanHeads = true;
	public bool includeHumanIdealsWhenOn = true;
	public bool includeHumanIdealsAlways = true;
	public Vector3 idealOffset;

	public bool ignoreSecondaryTargets;

	/// <summary>
	/// Cached between calls and re-fetched only when the requested fallback person changes.
	/// </summary>
	Brain fallbackBrain;

	public Transform transitionTarget;

	public bool hasOverrideTarget;
	Vector3 overrideTargetPosition;

	[HideInInspector]
	public List<Brain> peopleInFocus;

	public void Initialize()
	{
		peopleInFocus = new List<Brain>();
	}

	public void SetOverrideTarget(Vector3 position)
	{
		hasOverrideTarget = true;
		overrideTargetPosition = position;
	}

	public void ClearOverrideTarget()
	{
		hasOverrideTarget = false;
	}

	/// <summary>
	/// Bounds are built in the rotated frame and their centre is rotated back, so the box follows
	/// the rotation's axes rather than the world's. The list must hold at least one point, since
	/// points[0] is read unconditionally.
	/// </summary>
	public static Vector3 GetCenterOfPoints(List<Vector3> points, Quaternion rotation)
	{
		Bounds bounds = new Bounds(rotation * points[0], Vector3.zero);
		for(int i = 1; i < points.Count; i++)
		{
			bounds.Encapsulate(rotation * points[i]);
		}
		return Quaternion.Inverse(rotation) * bounds.center;
	}

	void SetMaxAndMin(ref float minHeight, ref float maxHeight, Vector3 point)
	{
		minHeight = Mathf.Min(minHeight, point.y);
		maxHeight = Mathf.Max(maxHeight, point.y);
	}

	/// <summary>
	/// Only body positions feed the height range; heads, raised goose points and ideal positions
	/// are added to the list but never change cameraAngleHeight.
	/// </summary>
	public void AddPrimaryTargets(List<Vector3> pointsOfInterest, out float cameraAngleHeight, Folk fallbackTarget, Transform nonHumanFallbackTarget)
	{
		transitionTarget = null;
		bool foundTarget = false;

		float minHeight = float.PositiveInfinity;
		float maxHeight = float.NegativeInfinity;

		if (hasOverrideTarget)
		{
			// replaces everything else we might include
			pointsOfInterest.Add(overrideTargetPosition);
			SetMaxAndMin(ref minHeight, ref maxHeight, overrideTargetPosition);
			// With a single point, min and max are equal, so the height is just that point's y.
			cameraAngleHeight = (minHeight + maxHeight) / 2;
			return;
		}

		// add in geese
		foreach (var goose in GameManager.instance.allGeese)
		{
			if (goose.isActiveAndEnabled)
			{
				pointsOfInterest.Add(goose.transform.position);
				SetMaxAndMin(ref minHeight, ref maxHeight, goose.transform.position);
				if (includeGooseHead)
				{
					pointsOfInterest.Add(goose.head.position);
					pointsOfInterest.Add(goose.transform.position + Vector3.up * includeGooseAboveDistance);
				}
				transitionTarget = goose.head;
				foundTarget = true;
			}
		}

		// fallback if the camera would have no focus
		if (!foundTarget)
		{
			// Folk.none selects the non-human transform; any other value selects that person's
			// Brain.
			if (fallbackTarget == Folk.none)
			{
				var point = nonHumanFallbackTarget.position;
				transitionTarget = nonHumanFallbackTarget;
				pointsOfInterest.Add(point);
				SetMaxAndMin(ref minHeight, ref maxHeight, point);
			}
			else
			{
				if (fallbackBrain == null || fallbackBrain.specificPerson.who != fallbackTarget)
				{
					fallbackBrain = GameCollections.GetFolk(fallbackTarget);
				}
				pointsOfInterest.Add(fallbackBrain.transform.position);
				transitionTarget = fallbackBrain.head;
				SetMaxAndMin(ref minHeight, ref maxHeight, fallbackBrain.transform.position);

				if (includeHumanHeads)
				{
					pointsOfInterest.Add(fallbackBrain.head.position);
				}
				if (includeHumanIdealsAlways || (includeHumanIdealsWhenOn && fallbackBrain.imagines.hasIdeal))
				{
					var idealTarget = fallbackBrain.imagines.idealPosition + idealOffset;
					pointsOfInterest.Add(idealTarget);
				}
			}
		}

		// For example, two geese at heights 0 and 2 give a camera angle height of 1.
		cameraAngleHeight = (minHeight + maxHeight) / 2;
	}

	public void AddSecondaryTargets(Vector3 measureFrom, List<Vector3> pointsOfInterest, CameraZoomPreference zoomPreference)
	{
		// This return comes before the clear, so peopleInFocus keeps whatever the previous call
		// recorded.
		if (ignoreSecondaryTargets) return;

		peopleInFocus.Clear();

		if (hasOverrideTarget) return;

		// When zoomed in, people and world targets are skipped, but goose helper points below are
		// still added.
		if (zoomPreference != CameraZoomPreference.ZoomedIn)
		{
			if (!SettingsWardrobe.CameraIsIgnoringPeople)
			{
				// search people
				float distanceSqrToSearch;
				// Despite its name this holds a plain distance; it is squared in the comparison,
				// so 4 means a squared limit of 16.
				if (zoomPreference == CameraZoomPreference.ZoomedOut)
				{
					distanceSqrToSearch = firstNearbyDistanceZoomed;
				}
				else
				{
					distanceSqrToSearch = firstNearbyDistance;
				}
				var firstClosest = Closest.GetClosest<Brain>(GameCollections.Instance.allBrains, measureFrom, out var closestDistanceSquared, false);

				if (firstClosest != null && firstClosest.isActiveAndEnabled && !firstClosest.ignoreAsCameraTarget)
				{
					// Other people are searched only when the single closest person qualifies. If
					// nobody is close enough, nobody at all is added.
					if (closestDistanceSquared < distanceSqrToSearch * distanceSqrToSearch)
					{
						pointsOfInterest.Add(firstClosest.transform.position);
						peopleInFocus.Add(firstClosest);
						if (includeHumanHeads)
						{
							pointsOfInterest.Add(firstClosest.head.position);
						}
						if (includeHumanIdealsAlways || (includeHumanIdealsWhenOn && firstClosest.imagines.hasIdeal))
						{
							var idealTarget = firstClosest.imagines.idealPosition + idealOffset;
							pointsOfInterest.Add(idealTarget);
						}

						// search people
						if (zoomPreference == CameraZoomPreference.ZoomedOut)
						{
							distanceSqrToSearch = otherNearbyDistanceZoomed;
						}
						else
						{
							distanceSqrToSearch = otherNearbyDistance;
						}
						foreach (var brain in GameCollections.Instance.allBrains)
						{
							// The closest person is excluded here because they were already added
							// above.
							if (brain.isActiveAndEnabled && brain != firstClosest && !brain.ignoreAsCameraTarget)
							{
								if ((brain.transform.position - measureFrom).sqrMagnitude < distanceSqrToSearch * distanceSqrToSearch)
								{
									pointsOfInterest.Add(brain.transform.position);
									peopleInFocus.Add(brain);

									if (includeHumanHeads)
									{
										pointsOfInterest.Add(brain.head.position);
									}
								}
							}
						}
					}
				}
			}

			// search world targets
			foreach (var wct in worldCameraTargets)
			{
				// ShouldInclude returns a position blended toward the target, not the target
				// itself.
				if (wct.ShouldInclude(measureFrom, out var useThisPosition))
				{
					pointsOfInterest.Add(useThisPosition);
				}
			}
		}

		// add geese
		if (includeGooseHelper)
		{
			foreach (var goose in GameManager.instance.allGeese)
			{
				if (goose.isActiveAndEnabled)
				{
					pointsOfInterest.Add(goose.gooseCameraHelper.position);
				}
			}
		}
	}
}
