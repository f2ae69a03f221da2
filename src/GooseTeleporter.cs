using UnityEngine;

/// <summary>
/// Puts the goose back where it started if it falls below killHeight (out of the world).
/// </summary>
public class GooseTeleporter
{
    public Goose goose;
    public float killHeight = -50f;
    public Vector3 safePosition;

    public GooseTeleporter(Goose goose)
    {
        this.goose = goose;
        safePosition = goose.transform.position;
    }

    public void Update()
    {
        if (goose.transform.position.y < killHeight)
        {
            goose.transform.position = safePosition;
            goose.rb.velocity = Vector3.zero;
            goose.mover.currentSpeed = 0;
        }
    }
}
