/// <summary>
/// Kinds of step, each with its own sound per surface (FootstepSoundEvents).
/// </summary>
public enum FootstepType
{
    Walk,
    Scuff,
    Run,
    Sneak,
    Turn
}
