using UnityEngine;

/// <summary>
/// Switches the UI camera between menu mode and gameplay mode.
/// </summary>
public class UICameraManager : MonoBehaviour
{
    private static UICameraManager instance;

    public static bool isInMenuMode { get; private set; }

    /// <summary>
    /// Draws the menu world: on in menu mode, off in gameplay.
    /// </summary>
    public Camera menuCamera;

    void Awake()
    {
        instance = this;
    }

    public static void SetToMenuMode(bool value)
    {
        isInMenuMode = value;
        if (instance != null && instance.menuCamera != null)
        {
            instance.menuCamera.enabled = value;
        }
    }
}
