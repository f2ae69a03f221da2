/// <summary>
/// Ground kinds with their own footstep sounds (FootstepSoundEvents).
/// </summary>
public enum FootstepSurface
{
    Grass,
    Concrete,
    Water,
    Dirt,
    DeepWater,
    Wood,
    Table,
    Cardboard,
    Dumpster,
    Fence,
    Blanket,
    Bush,
    Gravel,
    Mud,
    Squelch,
    Gate,
    Bikewheel
}
