using UnityEngine;

/// <summary>
/// Throws a prop: Fire gives specificProp a velocity of launchSpeed along this transform's
/// forward, and raises the mod API's throw event.
/// </summary>
public class PropLaunchEffect : MonoBehaviour
{
    public PropReference specificProp = new PropReference();
    public float launchSpeed = 5f;

    void Start()
    {
        specificProp.Initialize();
    }

    public void Fire()
    {
        Prop prop = specificProp.prop;
        if (prop == null)
        {
            return;
        }
        Vector3 direction = transform.forward;
        prop.rb.velocity = direction * launchSpeed;
        if (UntitledGooseAPI.OnPropThrowEvent != null)
        {
            UntitledGooseAPI.OnPropThrowEvent(prop, new PropThrowEventArgs(direction, this));
        }
    }
}
