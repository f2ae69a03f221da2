/*
 * Asset holding a tuning set and a maximum upward velocity, creatable from the editor's asset
 * menu.
 */
using System.Xml.Serialization;
using UnityEngine;

[CreateAssetMenu(fileName = "GooseTuningData", menuName = "GooseData/GooseTuningData", order = 1)]
public class GooseTuningData : ScriptableObject
{
    public float maxUpwardVelocity;
    public GooseTuningSet tuningSet;
}
