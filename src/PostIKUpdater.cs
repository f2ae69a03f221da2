using UnityEngine;

/// <summary>
/// Runs PostIKUpdate on every active IPostIKUpdatable in the scene each frame, in LateUpdate, once
/// the IK solvers have posed the bodies.
/// </summary>
public class PostIKUpdater : MonoBehaviour
{
    void LateUpdate()
    {
        foreach (MonoBehaviour behaviour in FindObjectsOfType<MonoBehaviour>())
        {
            if (behaviour is IPostIKUpdatable && behaviour.isActiveAndEnabled)
            {
                ((IPostIKUpdatable)behaviour).PostIKUpdate();
            }
        }
    }
}
