/// <summary>
/// Implemented by things that must run after the IK solvers have posed the goose for the frame.
/// </summary>
public interface IPostIKUpdatable
{
    void PostIKUpdate();
}
