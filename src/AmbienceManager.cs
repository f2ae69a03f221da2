/*
 * Blends ambience between game areas by the camera's distance to each area. AmbienceSample objects
 * register into per-area lists, and AmbienceVolume triggers mark areas active or inactive. Each
 * frame, Update turns the distance from the camera to each active area's closest sample into a
 * strength, and writes it as an FMOD parameter on one looping event. The areas are built by
 * whichever of AddSample or Start runs first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-area state: the registered samples, the active flag set by volumes, and the last distance
/// and strength written to the parameter named parameterName.
/// </summary>
public class AmbienceArea
{
    public List<AmbienceSample> samples;
    public bool active;
    public float strength;
    public float distanceToClosestSample;
    public string parameterName; 

    public AmbienceArea(string parameterName)
    {
        samples = new List<AmbienceSample>();
        this.parameterName = parameterName;
    }

    public AmbienceSample GetClosestSample(Vector3 position, out float sqrDistance)
    {
        return Closest.GetClosest<AmbienceSample>(samples, position, out sqrDistance, false);
    }
}

[System.Serializable]
public class AmbienceManager : MonoBehaviour
{
    public bool logVerbose;
    [FMODUnity.EventRef]
    public string eventName;

    /// <summary>
    /// Only enum values listed here get an AmbienceArea in Initialize, so AddSample or SetArea with
    /// any other area throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<GoalListArea, string> areaParameters = new Dictionary<GoalListArea, string>
    {
        { GoalListArea.Intro, "distance_intro" },
        { GoalListArea.Garden, "distance_garden" },
        { GoalListArea.Shops, "distance_shop" },
        { GoalListArea.Backyards, "distance_backyard" },
        { GoalListArea.Pub, "distance_pub" },
    };

    public static string parameter = "amb_distance";

    public Dictionary<int, AmbienceArea> areas;
    public FMOD.Studio.EventInstance eventInstance;

    public static AmbienceManager instance
    {
        get
        {
            return GameManager.instance.ambienceManager;
        }
    }

    public static void AddSample(AmbienceSample sample)
    {
        // A sample's Start can run before this manager's Start, so either one may build the areas
        // first.
        if(instance.areas == null)
        {
            instance.Initialize();
        }

        instance.areas[(int)sample.area].samples.Add(sample);
    }

    public static void SetArea(GoalListArea area, bool value)
    {
        instance.areas[(int)area].active = value;
    }

    void Initialize()
    {
        areas = new Dictionary<int, AmbienceArea>();
        foreach(GoalListArea v in System.Enum.GetValues(typeof(GoalListArea)))
        {
            string parameterName;
            if(areaParameters.TryGetValue(v, out parameterName))
            {
                areas.Add((int)v, new AmbienceArea(parameterName));
            }
        }
    }

    void Update()
    {
        //find all of the actives
        float sum = 0.0f;
        Vector3 cameraPosition = GameManager.instance.cameraManager.transform.position;
        foreach(KeyValuePair<int, AmbienceArea> v in areas)
        {
            AmbienceArea area = v.Value;
            if(area.active)
            {
                area.GetClosestSample(cameraPosition, out float sqrDistance);
                float distance = Mathf.Sqrt(sqrDistance);
                area.distanceToClosestSample = distance;
                sum += distance;
            }
        }

        foreach (KeyValuePair<int, AmbienceArea> v in areas)
        {
            AmbienceArea area = v.Value;
            if (area.active)
            {
                // Strength is the share of the summed distance that belongs to the other active
                // areas; for example, active areas at 3 and 7 give a sum of 10 and strengths of
                // 0.7 and 0.3. A lone active area would get (d - d) / d = 0, so equality sets 1
                // instead. This also covers a zero sum.
                if(sum == area.distanceToClosestSample)
                {
                    area.strength = 1.0f;
                }
                else
                {
                    area.strength = (sum - area.distanceToClosestSample) / sum;
                }
                eventInstance.setParameterValue(area.parameterName, area.strength);
                if (logVerbose) Debug.Log("" + area.samples[0].area + " ambience has strength: " + area.strength);

            }
            else
            {
                // Inactive areas are written 0 every frame rather than keeping their last
                // strength.
                eventInstance.setParameterValue(area.parameterName, 0.0f);
            }
        }

        // Starting the event only after the loop above means it first plays with every area
        // parameter already set.
        if (!isStarted)
        {
            eventInstance.start();
            isStarted = true;
        }
    }

    bool isStarted;
    void Start()
    {
        if (instance.areas == null)
        {
            instance.Initialize();
        }

        // startNow is false, so the event stays stopped until the first Update has set its
        // parameters.
        eventInstance = AudioManager.BeginEvent(eventName, GameManager.instance.cameraManager.transform, false);
    }

    private void OnDisable()
    {
        AudioManager.EndEvent(eventInstance);
    }

    AmbienceArea GetArea(GoalListArea area)
    {
        return areas[(int)area];
    }
}
