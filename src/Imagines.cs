using System;
using UnityEngine;

/// <summary>
/// Where a person would ideally be; the camera frames that point too while hasIdeal is set.
/// </summary>
[Serializable]
public class Imagines
{
    public bool hasIdeal;
    public Vector3 idealPosition;
}
