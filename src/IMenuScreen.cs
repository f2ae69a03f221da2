/// <summary>
/// A menu screen that takes the routed UI input. UIInputManager.Subscribe adds each method to its
/// matching input event.
/// </summary>
public interface IMenuScreen {
    void Left();
    void Right();
    void Up();
    void Down();
    void Accept();
    void Back();
    void Tertiary();
    void Pause();
    void Goals();
    void Esc();
}
