/// <summary>
/// Rewired action ids the goose reads directly.
/// </summary>
public static class GooseInput
{
    public const int RUN = MGR.INPUTS.ACTION_RUN;
    public const int FLAP = MGR.INPUTS.ACTION_FLAP;
}
