/*
 * Hands props that enter a PropZone to the owner's brain. For each PropHome on this object or its
 * children that a prop fits, the brain is made to know the prop, adopting it if it was unknown.
 * The brain then records the prop as a switcheroo prop for that home.
 */
using UnityEngine;

public class SwitcherooAdoptGroup : MonoBehaviour
{
    public Folk Owner;
    private Brain brain;
    public PropZone propZone;
    public PropHomeReference fallbackHome;
    [HideInInspector]
    public PropHome[] homesOfGroup;
    public bool logVerbose;

    void Start()
    {
        brain = GameCollections.GetFolk(Owner);
        propZone.onAddProp += AddHoldable;
        propZone.onRemoveProp += RemoveHoldable;
        fallbackHome.Initialize();
        homesOfGroup = GetComponentsInChildren<PropHome>();
    }

    static bool IsRelevant(Prop prop, PropHome propHome)
    {
        // A home matches by group, ignoring the none group, or by its referenced prop when one is
        // set.
        return ((propHome.homeGroup != PropGroup.none) && (propHome.homeGroup == prop.propGroup))
                || (propHome.propReference.prop != null && prop == propHome.propReference.prop);
    }

    void AddHoldable(Prop prop)
    {
        if(logVerbose)
        {
            Debug.Log(this + " checking for relevancy of prop: " + prop);
        }


        // Several homes can match, and then SetAsSwitcherooZoneProp runs once per home, in
        // GetComponentsInChildren order.
        foreach (PropHome propHome in homesOfGroup)
        {
            if (IsRelevant(prop, propHome))
            {
                if(logVerbose)
                {
                    Debug.Log(this + " has a new relevant prop: " + prop);
                }
                KnowsProp knowsProp = brain.knows.GetKnowsProp(prop);
                if (knowsProp == null)
                {
                    knowsProp = brain.knows.knowsManager.AdoptPropIfNeeded(prop);
                }
                knowsProp.tidyDecisions.SetAsSwitcherooZoneProp(this, propHome);
            }
        }
    }

    void RemoveHoldable(Prop prop)
    {
    }
}
