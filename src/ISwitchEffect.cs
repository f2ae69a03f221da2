/// <summary>
/// Something a switch drives: PeckSwitch calls SetState on every one on its object.
/// </summary>
public interface ISwitchEffect
{
    void SetState(int state, SwitchUser switchUser);
}
