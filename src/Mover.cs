/*
 * Drives walking motion for a goose. Update turns the stick aim into a target heading and a speed
 * that changes by bounded steps. FixedUpdate writes that speed along the goose's forward into the
 * rigidbody and rotates toward the heading. The tuning starts as the walking set and can be
 * replaced through ApplyGooseTuningState.
 */
using System.Xml.Serialization;
using UnityEngine;

public class Mover
{
    public Goose goose;
    Rigidbody rb;
    public float currentSpeed;

    Quaternion rotationTarget;

    GooseTuning gooseTuning;

    public Mover(Goose useThisGoose)
    {
        goose = useThisGoose;
        rb = goose.GetComponent<Rigidbody>();

        gooseTuning = goose.tuningData.tuningSet.walking;
    }

    public void ApplyGooseTuningState(GooseTuning gooseTuning)
    {
        this.gooseTuning = gooseTuning;
    }

    public void Update()
    {
        Vector3 aim = goose.stickAim;
        float aimMag = aim.magnitude;

        float dot = Vector3.Dot(aim.normalized, goose.transform.forward);

        float clampedDot = Mathf.Clamp(dot, 0, 1);

        if (aimMag > 0.1f)
            rotationTarget = Quaternion.LookRotation(aim);
        else
            clampedDot = 1;

        // Speed chases aimMag × maxSpeed, but may only move a bounded step per frame. The upward
        // step is scaled by how far the aim faces forward, so aiming behind gives no acceleration.
        // With maxSpeed 4, accelerationUp 2, deltaTime 0.02 and dot 0.5, speed may rise by 0.08.
        currentSpeed = Mathf.Clamp(aimMag * gooseTuning.maxSpeed, currentSpeed - gooseTuning.accelerationDown * gooseTuning.maxSpeed * Time.deltaTime, currentSpeed + gooseTuning.accelerationUp * gooseTuning.maxSpeed * Time.deltaTime * clampedDot);

        goose.gooseEvents.CheckBadCorner(aimMag, dot);

        FlapIfFalling();
    }

    public void FixedUpdate()
    {
        Vector3 velocity = (goose.transform.forward * currentSpeed);
        // Keeps the rigidbody's own vertical velocity so falling and gravity are untouched.
        velocity.y = rb.velocity.y;
        rb.velocity = velocity;

        Vector3 aim = goose.stickAim;
        float aimMag = aim.magnitude;

        if (aimMag > 0.1f)
        {
            float currentSpeedT = currentSpeed / gooseTuning.maxSpeed;

            // Turn rate blends from the stationary to the top-speed value as speed approaches
            // maxSpeed.
            float maxRot = Mathf.SmoothStep(gooseTuning.turnSpeedAtStationary, gooseTuning.turnSpeedAtMaxSpeed, currentSpeedT);

            rb.rotation = Quaternion.RotateTowards(goose.transform.rotation, rotationTarget, maxRot * Time.deltaTime);
        }
        else
        {
            rb.rotation = Quaternion.RotateTowards(goose.transform.rotation, Quaternion.LookRotation(goose.transform.forward.LateralVector()), 360 * Time.deltaTime);
        }
    }

    public bool IsFalling()
    {
        // Falling means descending faster than 2 units per second. FlapIfFalling sets the
        // justShooed trigger on every frame this holds.
        return rb.velocity.y < -2.0f;
    }

    public void FlapIfFalling()
    {
        if (IsFalling())
            goose.gooseEngine.SetTrigger(GooseAnimationParameters.justShooed);
    }
}
