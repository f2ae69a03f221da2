using UnityEngine;

/// <summary>
/// The screen shown before the main menu on launch. Accept or Pause ends it early through
/// MainMenuBase.SplashScreenIsOver, which an animation event may also call.
/// </summary>
public class SplashScreenMenu : MonoBehaviour, IMenuScreen {
    public void Activate() {
        this.enabled = true;
    }

    private void Finish() {
        MainMenuBase.instance.SplashScreenIsOver();
    }

    #region UIInputControl
    public void Left() {
    }

    public void Right() {
    }

    public void Up() {
    }

    public void Down() {
    }

    public void Accept() {
        this.Finish();
    }

    public void Back() {
    }

    public void Tertiary() {
    }

    public void Pause() {
        this.Finish();
    }

    public void Goals() {
    }

    public void Esc() {
    }

    public void OnEnable() {
        UIInputManager.Subscribe(this);
    }

    public void OnDisable() {
        UIInputManager.Unsubscribe(this);
    }
    #endregion
}
