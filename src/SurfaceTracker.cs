using System;
using UnityEngine;

/// <summary>
/// Tracks the ground under a foot through its trigger: the surface is named by the ground
/// collider's physic material (e.g. a material called "Wood"), else it is defaultSurface.
/// </summary>
public class SurfaceTracker : MonoBehaviour
{
    public FootstepSurface defaultSurface = FootstepSurface.Grass;

    private Collider ground;

    public FootstepSurface surface
    {
        get
        {
            FootstepSurface named;
            if (ground != null && ground.sharedMaterial != null
                && Enum.TryParse(ground.sharedMaterial.name, true, out named))
            {
                return named;
            }
            return defaultSurface;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!other.isTrigger)
        {
            ground = other;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other == ground)
        {
            ground = null;
        }
    }

    /// <summary>
    /// Forgets the ground, as when the foot is switched off and gets no trigger exits.
    /// </summary>
    public void Clear()
    {
        ground = null;
    }
}
