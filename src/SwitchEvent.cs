/// <summary>
/// A listener for a named switch event (SwitchEventManager).
/// </summary>
public delegate void SwitchEvent();
