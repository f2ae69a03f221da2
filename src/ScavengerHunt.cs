/*
 * Tracks a scavenger hunt over the PropZone on the same object. The zone's add and remove
 * callbacks call Refresh with the changed prop. Refresh updates three kinds of target: single
 * props, collections that must all be in the zone, and a required count of props from one group.
 * Each target's SubGoalInfo fires switch events when its satisfied state flips. When an arrival
 * leaves every target satisfied, huntCompleteEventName fires once, and later changes are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScavengerHunt : MonoBehaviour
{

    PropZone propZone;

    /// <summary>
    /// Props counted as present: those in the zone and not held when they arrived, or those dropped
    /// while inside the zone.
    /// </summary>
    List<Prop> presentAndUnheld;

    [System.Serializable]
    public class SubGoalInfo
    {
        /// <summary>
        /// Names the switch events. If it is empty or null, no events fire, but the state is still
        /// tracked and still counted by IsComplete.
        /// </summary>
        public string subGoalName;
        string awardEventName;
        string unawardEventName;

        [HideInInspector]
        bool hasSubGoal;

        bool _isPresent;
        /// <summary>
        /// The setter acts only on a change: false to true calls Award, true to false calls
        /// Unaward, and assigning the same value again fires nothing.
        /// </summary>
        [HideInInspector]
        public bool isPresent
        {
            get { return _isPresent; }
            set
            {
                if (_isPresent != value)
                {
                    _isPresent = value;
                    if (value)
                    {
                        Award();
                    }
                    else
                    {
                        Unaward();
                    }
                }
            }
        }

        /// <summary>
        /// Must run before isPresent changes, since until then hasSubGoal is false and no events
        /// fire. For example, the name Bell gives awardSubGoal-Bell and unawardSubGoal-Bell.
        /// </summary>
        public void Initialize()
        {
            hasSubGoal = !string.IsNullOrEmpty(subGoalName);
            awardEventName = "awardSubGoal-" + subGoalName;
            unawardEventName = "unawardSubGoal-" + subGoalName;
        }

        private void Award()
        {
            if (hasSubGoal)
            {
                Debug.Log("awarding: " + awardEventName);
                SwitchEventManager.TriggerEvent(awardEventName);
            }
        }
        private void Unaward()
        {
            if (hasSubGoal)
            {
                Debug.Log("awarding: " + unawardEventName);
                SwitchEventManager.TriggerEvent(unawardEventName);
            }
        }
    }

    [System.Serializable]
    public class PropGroupHuntable
    {
        public PropGroup propGroup;
        public int requiredNumber = 1;
        public SubGoalInfo subGoalInfo;

        List<Prop> presentProps;

        public void Initialize()
        {
            subGoalInfo.Initialize();
            presentProps = new List<Prop>();
        }

        /// <summary>
        /// Example with requiredNumber 2: the first matching arrival gives a count of 1 and no
        /// award. The second gives 2, which awards the sub-goal and sets possiblyCompleted. One
        /// prop leaving drops the count to 1 and unawards it.
        /// </summary>
        public void Refresh(Prop changedProp, bool changedPropIsPresent, ref bool possiblyCompleted, PropZone propZone)
        {
            if
            (
                    changedProp.MatchesPropGroup(propGroup)
            )
            {
                if (changedPropIsPresent)
                {
                    presentProps.Add(changedProp);
                }
                if (!changedPropIsPresent)
                {
                    presentProps.Remove(changedProp);
                }
                // Reassigned on every matching change, but the setter fires events only when the
                // result flips.
                subGoalInfo.isPresent = (presentProps.Count >= requiredNumber);
                // Only arrivals can complete the hunt, so a departure never sets the flag.
                if (subGoalInfo.isPresent && changedPropIsPresent)
                {
                    possiblyCompleted = true;
                }
            }
        }
    }

    [System.Serializable]
    public class SingleHuntable
    {
        public PropReference propReference;
        public SubGoalInfo subGoalInfo;
        public void Initialize()
        {
            propReference.Initialize();
            subGoalInfo.Initialize();
        }
        /// <summary>
        /// Presence follows the referenced prop directly, and any arrival of that prop sets
        /// possiblyCompleted.
        /// </summary>
        public void Refresh(Prop changedProp, bool changedPropIsPresent, ref bool possiblyCompleted)
        {
            if (changedProp == propReference.prop)
            {
                subGoalInfo.isPresent = changedPropIsPresent;
                if (changedPropIsPresent)
                {
                    possiblyCompleted = true;
                }
            }
        }
    }

    [System.Serializable]
    public class CollectionHuntable
    {
        public PropReference[] propReferences;
        public SubGoalInfo subGoalInfo;
        public void Initialize()
        {
            foreach (PropReference propReference in propReferences)
            {
                propReference.Initialize();
            }
            subGoalInfo.Initialize();
        }
        /// <summary>
        /// Example with references A, B and C: if A and B are already in the zone, C's arrival
        /// makes the collection present, and any one of them leaving clears it. The other members
        /// are checked against the zone's raw props, which can include held ones.
        /// </summary>
        public void Refresh(Prop changedProp, bool changedPropIsPresent, ref bool possiblyCompleted, PropZone propZone)
        {
            foreach (PropReference referenceProp in propReferences)
            {
                if (changedProp == referenceProp.prop)
                {
                    // Any departure clears the collection at once, without checking the other
                    // members.
                    if (changedPropIsPresent == false)
                    {
                        subGoalInfo.isPresent = false;
                        return;
                    }
                    foreach (PropReference otherReferenceProp in propReferences)
                    {
                        if (otherReferenceProp != referenceProp)
                        {
                            if (!propZone.props.Contains(otherReferenceProp.prop))
                            {
                                // Another member is missing, so the collection's state is left
                                // unchanged.
                                return;
                            }
                        }
                    }
                    subGoalInfo.isPresent = true;
                    possiblyCompleted = true;
                }
            }
        }
    }

    public PropGroupHuntable[] propGroupHuntables;
    public SingleHuntable[] SingleHuntables;
    public CollectionHuntable[] CollectionHuntables;

    public string huntCompleteEventName;

    /// <summary>
    /// Set on completion. From then on Refresh returns at once, so sub-goals no longer award or
    /// unaward.
    /// </summary>
    bool hasBeenCompleted;

    void Start()
    {
        // Subscribing through the PropZone properties creates its tracker if needed, so this works
        // whichever Start runs first.
        propZone = GetComponent<PropZone>();
        presentAndUnheld = new List<Prop>();
        propZone.onAddProp += AddPropToZone;
        propZone.onRemoveProp += RemovePropFromZone;

        foreach (SingleHuntable singleHuntable in SingleHuntables)
        {
            singleHuntable.Initialize();
        }
        foreach (CollectionHuntable collectionHuntable in CollectionHuntables)
        {
            collectionHuntable.Initialize();
        }
        foreach(PropGroupHuntable huntable in propGroupHuntables)
        {
            huntable.Initialize();
        }
    }

    void AddPropToZone(Prop prop)
    {
        // A held prop is not counted yet; its drop is awaited instead.
        if (prop.heldBy)
        {
            prop.propEvents.onDrop += PropIsDropped;
        }
        else
        {
            presentAndUnheld.Add(prop);
            Refresh(prop, true);
        }
    }

    void PropIsDropped(Prop prop, Holder holder)
    {
        // Counts the prop only if it is still in the zone and not already counted. It then
        // unsubscribes, so each subscription handles one drop.
        if (propZone.props.Contains(prop) && !presentAndUnheld.Contains(prop))
        {
            presentAndUnheld.Add(prop);
            Refresh(prop, true);
        }
        prop.propEvents.onDrop -= PropIsDropped;
    }

    void RemovePropFromZone(Prop prop)
    {
        // Refreshes the prop as absent whether or not it was counted, so a held prop carried out
        // still reports a departure.
        presentAndUnheld.Remove(prop);
        Refresh(prop, false);
    }

    void Refresh(Prop changedProp, bool changedPropIsPresent)
    {
        if (hasBeenCompleted)
        {
            return;
        }
        // Set by any target this arrival satisfied, so the full IsComplete scan runs only in those
        // cases.
        bool possiblyCompleted = false;

        foreach (SingleHuntable singleHuntable in SingleHuntables)
        {
            singleHuntable.Refresh(changedProp, changedPropIsPresent, ref possiblyCompleted);
        }
        foreach (CollectionHuntable collectionHuntable in CollectionHuntables)
        {
            collectionHuntable.Refresh(changedProp, changedPropIsPresent, ref possiblyCompleted, propZone);
        }
        // Props without a group skip the group targets entirely.
        if (changedProp.propGroup != PropGroup.none)
        {
            foreach (PropGroupHuntable propGroupHuntable in propGroupHuntables)
            {
                propGroupHuntable.Refresh(changedProp, changedPropIsPresent, ref possiblyCompleted, propZone);
            }
        }

        // With no targets at all, nothing sets possiblyCompleted, so an empty hunt never completes
        // here, even though IsComplete would return true.
        if (possiblyCompleted && changedPropIsPresent && IsComplete())
        {
            SwitchEventManager.TriggerEvent(huntCompleteEventName);
            hasBeenCompleted = true;
        }
    }

    /// <summary>
    /// True when every target's sub-goal is present across all three arrays, checked in that order
    /// with an early exit.
    /// </summary>
    public bool IsComplete()
    {
        foreach (SingleHuntable singleHuntable in SingleHuntables)
        {
            if (!singleHuntable.subGoalInfo.isPresent)
            {
                return false;
            }
        }
        foreach (CollectionHuntable collectionHuntable in CollectionHuntables)
        {
            if (!collectionHuntable.subGoalInfo.isPresent)
            {
                return false;
            }
        }
        foreach (PropGroupHuntable propGroupHuntable in propGroupHuntables)
        {
            if (!propGroupHuntable.subGoalInfo.isPresent)
            {
                return false;
            }
        }
        return true;
    }
}
