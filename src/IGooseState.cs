/// <summary>
/// A goose movement state; Goose.SwapToState calls Exit on the old state and Enter on the new one,
/// and Goose.Update calls Update on the current state every frame.
/// </summary>
public interface IGooseState
{
    void Enter();
    void Exit();
    void Update();
}
