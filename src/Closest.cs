/*
 * Finds the entry whose world position is nearest a given point, comparing squared distances so no
 * square root is taken. There are overloads for arrays of MonoBehaviours, Lists of MonoBehaviours
 * and arrays of Transforms. The List overload without an out parameter forwards to the one that
 * also reports the squared distance.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class Closest
{
  public static T GetClosest<T>(T[] components, Vector3 position, bool mustBeEnabled = false) where T : MonoBehaviour
  {
    T comp = default;
    // Any finite distance replaces this starting value. An empty collection, or one where every
    // entry is skipped, returns the default (null).
    float smallestSqrMagnitude = float.PositiveInfinity;

    foreach (var component in components)
    {
      if (mustBeEnabled && !component.isActiveAndEnabled)
        continue;

      float sqrMag = (component.transform.position - position).sqrMagnitude;
      // Strict less-than keeps the earlier entry when two are equally near.
      if (sqrMag < smallestSqrMagnitude)
      {
        comp = component;
        smallestSqrMagnitude = sqrMag;
      }
    }

    return comp;
  }
  public static T GetClosest<T>(List<T> components, Vector3 position, bool mustBeEnabled = false) where T : MonoBehaviour
  {
    return GetClosest<T>(components, position, out _, mustBeEnabled);
  }
  public static T GetClosest<T>(List<T> components, Vector3 position, out float distanceSqr, bool mustBeEnabled = false) where T : MonoBehaviour
  {
    T comp = default;
    // distanceSqr stays at infinity when no entry is chosen.
    distanceSqr = float.PositiveInfinity;

    foreach (var component in components)
    {
      if (mustBeEnabled && !component.isActiveAndEnabled)
        continue;

      float sqrMag = (component.transform.position - position).sqrMagnitude;
      if (sqrMag < distanceSqr)
      {
        comp = component;
        distanceSqr = sqrMag;
      }
    }

    return comp;
  }
  public static Transform GetClosest(Transform[] transforms, Vector3 position, bool mustBeEnabled = false)
  {
    Transform closest = null;
    float smallestSqrMagnitude = float.PositiveInfinity;

    foreach (var trans in transforms)
    {
      // Transforms are filtered by their GameObject's activeInHierarchy, since a Transform has no
      // isActiveAndEnabled.
      if (mustBeEnabled && !trans.gameObject.activeInHierarchy)
        continue;

      float sqrMag = (trans.transform.position - position).sqrMagnitude;
      if (sqrMag < smallestSqrMagnitude)
      {
        closest = trans;
        smallestSqrMagnitude = sqrMag;
      }
    }

    return closest;
  }
}
