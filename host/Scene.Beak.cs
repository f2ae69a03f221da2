using UnityEngine;

/// <summary>
/// The beak's part of the scene. Nothing here bends the neck down, so the switch stands at beak
/// height, the small props stand on the ground as tall as that, and the crate's handle sits
/// on its top. The goose's model is a tenth of a unit to the metre, as the drag joint's anchor
/// (0,6,0) and the head collider's drag place (0,4,0) in its space assume, and the head collider
/// is a child of the head, as the dragger moves it on its own; the goose's parts keep their places
/// and sizes. The goose drags at a walk; the props sound when grabbed and let go; a hall changes
/// the honk, and walls on the HonkBlocking layer stop it; the post-IK pass (the target marker,
/// feet, depth of field) runs on the managers.
/// </summary>
public partial class Scene
{
    partial void AddBeak()
    {
        carryProp.transform.position = new Vector3(0, 0.6f, 1.2f);
        named["CrateHandle"].transform.position = new Vector3(-3, 0.6f, 0);
        peckSwitch.transform.position = new Vector3(2, 0.7f, 0);

        var parts = goose.GetComponentsInChildren<Transform>(true);
        var places = new Vector3[parts.Length];
        for (int i = 0; i < parts.Length; i++) places[i] = parts[i].position;
        goose.transform.localScale = Vector3.one * 0.1f;
        foreach (Transform part in goose.transform) part.localScale = Vector3.one * 10;
        for (int i = 0; i < parts.Length; i++) parts[i].position = places[i];
        var body = goose.GetComponent<CapsuleCollider>();
        body.radius *= 10;
        body.height *= 10;
        body.center = Vector3.up * body.height / 2;
        var head = goose.holdParent.parent.gameObject;
        Object.DestroyImmediate(head.GetComponent<SphereCollider>());
        Make("HeadCollider", head, head.transform.position, typeof(SphereCollider)).GetComponent<SphereCollider>().radius = 0.15f;

        // The joint keeps the goose within 0.35 of the handle: the stick toward it bends from 0.1 out.
        goose.tuningData.tuningSet.dragTuning = new DragTuning { allowCorrection = true, correctionAngle = 45, freeAimDistance = 0.1f, fullyCorrectedDistance = 0.3f, speed = 1 };
        foreach (var prop in new[] { carryProp, dragProp })
        {
            prop.propSounds.grabSound = "event:/props/" + prop.name.ToLower() + "_grab";
            prop.propSounds.releaseSound = "event:/props/" + prop.name.ToLower() + "_release";
        }
        MakeZone("Hall", new Vector3(-6, 0.5f, 0), new Vector3(2, 1, 2)).AddComponent<HonkOverrideZone>().honkEvent = "event:/goose/honk_hall";
        LayerMask.SetLayerName(11, "HonkBlocking");
    }
}
