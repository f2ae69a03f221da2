/// <summary>
/// Kinds of prop that zones and homes can ask for instead of one particular prop.
/// </summary>
public enum PropGroup
{
    none,
    hat,
    food,
    toy,
    tool
}
