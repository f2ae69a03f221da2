/*
 * Goose state that pulls the goose onto the current pose's transform and lets a firm stick push
 * end the pose.
 */
using System.Xml.Serialization;
using UnityEngine;
public class PoseState : IGooseState
{
    public Goose goose;

    private bool clearedFlick;
    public Vector3 velocity;
    public PoseState(Goose goose)
    {
        this.goose = goose;
    }
    public void Enter()
    {
        clearedFlick = false;
    }
    public void Exit()
    {
    }
    public void Update()
    {
        var aim = goose.stickAim;
        float mag = aim.magnitude;

        // The stick must first return near center after entering, so a push already held does not
        // end the pose at once. A later push over 0.7 then deactivates the poser, unless the pose
        // forbids leaving.
        if (mag < 0.2f)
            clearedFlick = true;

        if (mag > 0.7f && clearedFlick && !goose.goosePoser.currentPose.gooseCantExit)
            goose.goosePoser.Deactivate();
    }
    public void FixedUpdate()
    {
        // Position eases in with a 0.05 smooth time, and rotation turns at up to 900 degrees per
        // second, both through the rigidbody.
        Vector3 pos = Vector3.SmoothDamp(goose.transform.position, goose.goosePoser.currentPose.transform.position, ref velocity, 0.05f, Mathf.Infinity, Time.fixedDeltaTime);
        Quaternion rot = Quaternion.RotateTowards(goose.transform.rotation, goose.goosePoser.currentPose.transform.rotation, 900 * Time.fixedDeltaTime);

        goose.rb.MovePosition(pos);
        goose.rb.MoveRotation(rot);
    }
}
