/// <summary>
/// Colours the pad's light bar can show.
/// </summary>
public enum LightBarColor
{
    LightBarWhite,
    LightBarOrange
}
