using System;
using UnityEngine;

/// <summary>
/// Shooing: for shooTime seconds the goose is turned along the shoo and driven at shooSpeed while
/// stick input is locked out. A shoo towards a point ends early once the point is reached, and any
/// shoo ends when something blocks the way ahead (Goose.safeToShoo).
/// </summary>
[Serializable]
public class GooseShooer
{
    Goose goose;

    [Header("Tunings")]
    public float shooTime = 0.4f;
    public float shooSpeed = 3f;
    public float arriveDistance = 0.2f;
    public ParticleSystem shooParticles;

    [HideInInspector]
    public bool isLockingMovement;

    Vector3 shooDirection;
    Vector3 shooTarget;
    bool hasTarget;
    float shooEndTime;

    public void Initialize(Goose goose)
    {
        this.goose = goose;
    }

    public void Update()
    {
        if (!isLockingMovement)
        {
            return;
        }
        if (hasTarget)
        {
            shooDirection = (shooTarget - goose.transform.position).LateralVector();
        }
        if (Time.time >= shooEndTime || !goose.safeToShoo || (hasTarget && shooDirection.magnitude < arriveDistance))
        {
            isLockingMovement = false;
            return;
        }
        // Mover drives the body along its forward at currentSpeed in FixedUpdate.
        goose.transform.rotation = Quaternion.LookRotation(shooDirection.normalized);
        goose.mover.currentSpeed = shooSpeed;
    }

    /// <summary>
    /// Shoos the goose directly away from the shooer.
    /// </summary>
    public void Shoo(GameObject shooer, bool showParticles)
    {
        StartShoo(shooer, goose.transform.position - shooer.transform.position, showParticles, false);
    }

    /// <summary>
    /// Shoos the goose along direction. Unless force is set, a shoo already under way is not
    /// restarted.
    /// </summary>
    public void Shoo(Vector3 direction, bool showParticles, bool force)
    {
        if (isLockingMovement && !force)
        {
            return;
        }
        StartShoo(null, direction, showParticles, false);
    }

    /// <summary>
    /// Shoos the goose until it reaches target (or shooTime runs out).
    /// </summary>
    public void ShooTowards(Vector3 target, bool showParticles)
    {
        shooTarget = target;
        StartShoo(null, target - goose.transform.position, showParticles, true);
    }

    void StartShoo(object shooer, Vector3 direction, bool showParticles, bool towards)
    {
        direction = direction.LateralVector();
        if (direction.magnitude < 0.001f)
        {
            direction = goose.transform.forward;
        }
        shooDirection = direction;
        hasTarget = towards;
        shooEndTime = Time.time + shooTime;
        isLockingMovement = true;
        // Turned at once so the next safeToShoo check looks along the shoo.
        goose.transform.rotation = Quaternion.LookRotation(direction.normalized);
        goose.newShoo = true;
        goose.gooseBeak.timeOfLastShoo = Time.time;
        goose.gooseEngine.SetTrigger(GooseAnimationParameters.justShooed);
        if (showParticles && shooParticles != null)
        {
            shooParticles.Play();
        }
        if (UntitledGooseAPI.OnGooseShooedEvent != null)
        {
            UntitledGooseAPI.OnGooseShooedEvent(this, new GooseShooedEventArgs(goose, shooer, direction));
        }
    }
}
