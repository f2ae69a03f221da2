/*
 * Serializable brandish setup: an animation clip and a two-handed flag.
 */
using System;
using UnityEngine;

[Serializable]
public struct CustomBrandishSettings
{
    public AnimationClip animation;
    public bool twoHanded;
}
