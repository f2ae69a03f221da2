/// <summary>
/// Distinguishes the two kinds of agent: the goose and humans.
/// </summary>
public enum AgentType
{
    Goose,
    Human,
}
