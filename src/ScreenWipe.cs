using UnityEngine;

/// <summary>
/// The circle wipe of screen transitions; it closes on and opens from the first goose, or from the
/// middle of the screen when there is none.
/// </summary>
public class ScreenWipe : MonoBehaviour
{
    /// <summary>
    /// Centre of the wipe as a viewport point (0..1 across and up).
    /// </summary>
    public Vector3 target = new Vector3(0.5f, 0.5f, 0f);
    const string shaderWipeCenter = "_WipeCenter";

    public void RefreshTarget()
    {
        GameManager manager = GameManager.instance;
        this.target = new Vector3(0.5f, 0.5f, 0f);
        if (manager != null && manager.mainCamera != null && manager.allGeese.Count > 0 && manager.allGeese[0] != null)
            this.target = manager.mainCamera.WorldToViewportPoint(manager.allGeese[0].transform.position);
        Shader.SetGlobalVector(shaderWipeCenter, this.target);
    }
}
