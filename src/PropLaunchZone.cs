/*
 * Launches loose props that sit in its trigger. Each tracked prop whose rigidbody is not kinematic
 * is fired once with the main launcher. If it is still tracked and non-kinematic after
 * howLongBeforeFallBack seconds, it is fired once more with the fallback launcher. A
 * TriggerTracker puts props into thrownZeroTimes on entry and removes them from both lists on
 * exit, so leaving the trigger ends a prop's sequence and re-entering restarts it. Launching can
 * be switched off, including automatically once no launchable prop remains.
 */
using UnityEngine;
using System.Collections.Generic;

public class PropLaunchZone : MonoBehaviour
{
    public TriggerTracker<Prop> triggerTracker;

    /// <summary>
    /// Props launched once, each paired with the Time.time of that first launch.
    /// </summary>
    public List<KeyValuePair<Prop,float>> thrownOnce;

    [Header("Launcers")]

    public PropLaunchEffect propLauncher;
    public PropLaunchEffect fallBackPropLauncher;
    public float howLongBeforeFallBack;

    [Header("Conditions")]

    public bool allowedToLaunch = true;
    /// <summary>
    /// When set, Update turns allowedToLaunch off once hasProps is false; only outside code turns
    /// it back on.
    /// </summary>
    public bool disallowWhenEmpty = false;

    [Header("Read Only")]
    public List<Prop> thrownZeroTimes;

    /// <summary>
    /// Same list instance as the tracker's components, so it shows the live contents, with one
    /// entry per overlapping collider.
    /// </summary>
    public List<Prop> triggerTrackerComponents;

    /// <summary>
    /// True if either list holds a prop with a non-kinematic rigidbody. Props that already had
    /// their fallback launch are in neither list and don't count.
    /// </summary>
    public bool hasProps
    {
        get
        {
            foreach (Prop prop in thrownZeroTimes)
            {
                if (!prop.rb.isKinematic)
                {
                    return true;
                }
            }
            foreach (KeyValuePair<Prop, float> prop in thrownOnce)
            {
                if (!prop.Key.rb.isKinematic)
                {
                    return true;
                }
            }
            return false;
        }
    }

    [Header("debug")]
    public bool logVerbose = false;



    private void Awake()
    {
        // Reuses a tracker assigned beforehand, otherwise creates one. The callbacks are added
        // with +=, so any already on an assigned tracker are kept.
        if (triggerTracker == null)
        {
            triggerTracker = new TriggerTracker<Prop>();
        }
        triggerTracker.onAdd += OnAdd;
        triggerTracker.onRemove += OnRemove;
        thrownZeroTimes = new List<Prop>();
        thrownOnce = new List<KeyValuePair<Prop, float>>();

        triggerTrackerComponents = triggerTracker.components;
    }
    private void Update()
    {
        if(logVerbose)
        {
            Debug.Log(this + " props to throw first time: " + thrownZeroTimes.Count + " props to throw second time: " + thrownOnce.Count);
        }

        // The lists keep changing through the trigger callbacks while launching is off; only the
        // launches are skipped.
        if (!allowedToLaunch)
        {
            return;
        }

        // Walks backwards so RemoveAt doesn't shift entries that haven't been visited yet.
        for (int i = thrownZeroTimes.Count - 1; i >= 0; i--)
        {
            Prop prop = thrownZeroTimes[i];
            if (!prop.rb.isKinematic)
            {
                Launch(prop, propLauncher);
                // The timestamp equals Time.time, so the fallback check below can't fire for this
                // prop in the same frame while howLongBeforeFallBack is zero or more.
                thrownOnce.Add(new KeyValuePair<Prop, float>(prop, Time.time));
                thrownZeroTimes.RemoveAt(i);
            }
        }
        for (int i = thrownOnce.Count - 1; i >= 0; i--)
        {
            if (!thrownOnce[i].Key.rb.isKinematic)
            {
                // Example: launched at 10.0 with howLongBeforeFallBack 3, this passes on the first
                // frame where Time.time exceeds 13.0. A kinematic prop waits here and keeps its
                // timestamp.
                if (thrownOnce[i].Value < (Time.time - howLongBeforeFallBack))
                {
                    Launch(thrownOnce[i].Key, fallBackPropLauncher);
                    // Dropped after the fallback, so a prop gets at most two launches per stay in
                    // the trigger.
                    thrownOnce.RemoveAt(i);
                }
            }
        }
        // Checked after launching, so the frame that empties the lists still fires its launches.
        if(disallowWhenEmpty && (!hasProps))
        {
            allowedToLaunch = false;
        }
    }

    private void Launch(Prop prop, PropLaunchEffect launcher)
    {
        if(logVerbose)
        {
            Debug.Log(this + " launching: " + prop + " with: " + launcher);
        }
        // The launcher is shared, so its target is overwritten on each call and has to be set
        // before Fire.
        launcher.specificProp.prop = prop;
        launcher.Fire();
    }

    /// <summary>
    /// Forwards the event to the tracker, whose onAdd and onRemove callbacks run OnAdd and
    /// OnRemove.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (triggerTracker == null)
        {
            triggerTracker = new TriggerTracker<Prop>();
        }
        triggerTracker.OnTriggerEnter(col);
    }

    private void OnTriggerExit(Collider col)
    {
        if (triggerTracker == null)
        {
            triggerTracker = new TriggerTracker<Prop>();
        }
        triggerTracker.OnTriggerExit(col);
    }

    private void RemoveIfInThrownOnce(Prop prop)
    {
        for (int i = thrownOnce.Count - 1; i >= 0; i--)
        {
            if (thrownOnce[i].Key == prop)
            {
                thrownOnce.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// A re-entering prop starts over with the main launcher and loses any pending fallback.
    /// </summary>
    private void OnAdd(Prop prop)
    {
        thrownZeroTimes.Add(prop);
        RemoveIfInThrownOnce(prop);
    }

    /// <summary>
    /// Runs only when the prop's last collider leaves, so a partial exit keeps it queued.
    /// </summary>
    private void OnRemove(Prop prop)
    {
        if(thrownZeroTimes.Contains(prop))
        {
            thrownZeroTimes.Remove(prop);
        }
        RemoveIfInThrownOnce(prop);
    }

}
