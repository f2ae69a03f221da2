/*
 * Asset that maps a footstep surface and step type to an FMOD event name. Each surface entry can
 * redirect to another surface in the same asset or to the same surface in another asset. GetEvent
 * resolves those redirects first. If the resolved entry has no event for the step type, it falls
 * back to this asset's raw grass or concrete entry.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FootstepSoundEvents", menuName = "GooseData/FootstepSoundEvents", order = 1)]
public class FootstepSoundEvents : ScriptableObject
{
    [System.Serializable]
    public struct SingleSurfaceFootstepEvents
    {
        /// <summary>
        /// When set, this entry is replaced by otherSurface from the same asset. This is checked
        /// before processAsOtherFoot.
        /// </summary>
        public bool processAsOtherSurface;
        public FootstepSurface otherSurface;
        /// <summary>
        /// When assigned, the same surface is looked up in that asset instead.
        /// </summary>
        public FootstepSoundEvents processAsOtherFoot;
        [FMODUnity.EventRef]
        public string walk;
        [FMODUnity.EventRef]
        public string run;
        [FMODUnity.EventRef]
        public string sneak;
        [FMODUnity.EventRef]
        public string scuff;
        [FMODUnity.EventRef]
        public string turn;

        public string GetByStepType(FootstepType footstepType)
        {
            if (footstepType == FootstepType.Walk) return walk;
            if (footstepType == FootstepType.Scuff) return scuff;
            if (footstepType == FootstepType.Run) return run;
            if (footstepType == FootstepType.Sneak) return sneak;
            if (footstepType == FootstepType.Turn) return turn;
            // Any step type not listed above uses walk.
            return walk;
        }
    }

    public SingleSurfaceFootstepEvents grass;
    public SingleSurfaceFootstepEvents concrete;
    public SingleSurfaceFootstepEvents water;
    public SingleSurfaceFootstepEvents dirt;
    public SingleSurfaceFootstepEvents deepWater;
    public SingleSurfaceFootstepEvents wood;
    public SingleSurfaceFootstepEvents table;
    public SingleSurfaceFootstepEvents dumpster;
    public SingleSurfaceFootstepEvents cardboard;
    public SingleSurfaceFootstepEvents fence;
    public SingleSurfaceFootstepEvents blanket;
    public SingleSurfaceFootstepEvents bush;
    public SingleSurfaceFootstepEvents gravel;
    public SingleSurfaceFootstepEvents mud;
    public SingleSurfaceFootstepEvents squelch;
    public SingleSurfaceFootstepEvents gate;
    public SingleSurfaceFootstepEvents bikeWheel;

    public SingleSurfaceFootstepEvents GetSingleSurfaceFootstepEvents(FootstepSurface surface, int depth = 0)
    {
        // Redirects add one to depth each, so after 11 hops this asset's grass entry is returned
        // with no further redirect. For example, grass redirecting to concrete and concrete back
        // to grass ends here.
        if(depth > 10)
        {
            Debug.LogWarning("there is a loop in footstep sound event");
            return grass;
        }
        SingleSurfaceFootstepEvents answer;
        //would like to refactor to a table instead of switch statement, but couldn't immediately find a pretty way
        if (surface == FootstepSurface.Grass) answer = grass;
        else if (surface == FootstepSurface.Concrete) answer = concrete;
        else if (surface == FootstepSurface.Water) answer = water;
        else if (surface == FootstepSurface.Dirt) answer = dirt;
        else if (surface == FootstepSurface.DeepWater) answer = deepWater;
        else if (surface == FootstepSurface.Wood) answer = wood;
        else if (surface == FootstepSurface.Table) answer = table;
        else if (surface == FootstepSurface.Cardboard) answer = cardboard;
        else if (surface == FootstepSurface.Dumpster) answer = dumpster;
        else if (surface == FootstepSurface.Fence) answer = fence;
        else if (surface == FootstepSurface.Blanket) answer = blanket;
        else if (surface == FootstepSurface.Bush) answer = bush;
        else if (surface == FootstepSurface.Gravel) answer = gravel;
        else if (surface == FootstepSurface.Mud) answer = mud;
        else if (surface == FootstepSurface.Squelch) answer = squelch;
        else if (surface == FootstepSurface.Gate) answer = gate;
        else if (surface == FootstepSurface.Bikewheel) answer = bikeWheel;
        else answer = grass;

        // The other surface is resolved in this same asset, and its own redirects are followed
        // too.
        if (answer.processAsOtherSurface)
        {
            return GetSingleSurfaceFootstepEvents(answer.otherSurface, depth + 1);
        }

        if(answer.processAsOtherFoot != null)
        {
            // The original surface is passed on, so the other asset is asked for the same surface.
            return answer.processAsOtherFoot.GetSingleSurfaceFootstepEvents(surface, depth + 1);
        }

        return answer;
    }

    public SingleSurfaceFootstepEvents GetSingleSurfaceFootstepEventsForMissingSurface(FootstepSurface surface)
    {
        // Fallback choice for when the resolved entry lacks an event: soft surfaces map to grass,
        // hard surfaces map to concrete, and everything else, including Concrete and Water, maps
        // to grass. The entry is returned as stored, with no redirects followed.
        if (surface == FootstepSurface.Mud || surface == FootstepSurface.Blanket || surface == FootstepSurface.Dirt || surface == FootstepSurface.Bush ||
            surface == FootstepSurface.Squelch)
        {
            return grass;
        }
        else if (surface == FootstepSurface.Gravel || surface == FootstepSurface.Dumpster || surface == FootstepSurface.Cardboard ||
            surface == FootstepSurface.Fence || surface == FootstepSurface.Wood || surface == FootstepSurface.Table ||
            surface == FootstepSurface.Bikewheel || surface == FootstepSurface.Gate)
        {
            return concrete;
        }

        return grass;
    }

    public string GetEvent(FootstepSurface surface, FootstepType steptype)
    {
        string answer = GetSingleSurfaceFootstepEvents(surface).GetByStepType(steptype);
        if(string.IsNullOrEmpty(answer))
        {
            // For example, if Gravel resolves with an empty run event, this returns the concrete
            // entry's run event, which may also be empty.
            return GetSingleSurfaceFootstepEventsForMissingSurface(surface).GetByStepType(steptype);
        }
        else
        {
            return answer;
        }
    }

    /// <summary>
    /// Editor context-menu command that logs the resolved event for every surface and step type
    /// pair.
    /// </summary>
    [ContextMenu("Audit")]
    public void Audit()
    {
        foreach (FootstepSurface surface in System.Enum.GetValues(typeof(FootstepSurface)))
        {
            foreach (FootstepType steptype in System.Enum.GetValues(typeof(FootstepType)))
            {
                string eventName = GetEvent(surface, steptype);
                Debug.Log(this + ": event for " + surface + " " + steptype + " is " + eventName );
            }
        }
    }

}
