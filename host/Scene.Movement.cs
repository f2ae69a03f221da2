using UnityEngine;

/// <summary>
/// The goose's moves in the scene: the speeds that look like running, the wings' furl tunings, a
/// pose spot, feet grounded after the IK with a kerb to step on, the strain emote, a flower to
/// glance at, the goose position for shaders, and the point the gate shoos the goose to.
/// </summary>
public partial class Scene
{
    partial void AddMovement()
    {
        goose.runningnessSmoothTime = 0.1f;
        goose.runningnessGracePeriod = 0.3f;
        goose.runningnessMinSpeed = 1;
        goose.isRunningByDefaultMinSpeed = 3;
        goose.gooseWings.furlOutSpeed = 4;
        goose.gooseWings.furlInSpeed = -4;
        goose.gooseWings.flapLayerCurve = AnimationCurve.Linear(0, 0, 1, 1);
        var pose = Make("PoseSpot", null, new Vector3(-4, 0, -4)).AddComponent<GoosePose>();
        pose.radius = 0.5f;
        pose.transform.rotation = Quaternion.Euler(0, 90, 0);
        foreach (var side in new[] { "L", "R" })
        {
            var foot = Make("Foot" + side, goose.gameObject, new Vector3(side == "L" ? -0.1f : 0.1f, 0, 0)).AddComponent<SimpleGrounder>();
            foot.layerMask = 1;
            foot.rayCastOffset = 0.3f;
            foot.rayCastLength = 0.6f;
            foot.maxTranslation = 0.1f;
            foot.translateFoot = true;
        }
        // The feet step up onto the kerb.
        var kerb = Make("Kerb", null, new Vector3(0, -0.45f, -2), typeof(BoxCollider));
        kerb.GetComponent<BoxCollider>().size = new Vector3(2, 1, 1);
        goose.gameObject.AddComponent<GooseFeelings>().draggingEmoter.system = Make("StrainPuffs", goose.gameObject, Vector3.zero).AddComponent<ParticleSystem>();
        Make("Flower", null, new Vector3(0, 0.3f, -3.5f)).AddComponent<GooseIdleLookTarget>();
        Add<GoosePositionShader>("GoosePositionShader");
        named["Gate"].GetComponent<ShooTrigger>().shooAim = Make("GateAim", null, new Vector3(5, 0, -4)).transform;
    }
}
