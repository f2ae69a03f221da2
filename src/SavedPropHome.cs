/*
 * In Awake, reads a saved bool by saveKey and enables or disables the PropHome component
 * accordingly. With the default settings, true enables it and false disables it.
 */
using UnityEngine;

public class SavedPropHome : MonoBehaviour
{
    public PropHome propHome;
    public string saveKey;
    public bool onWhenTrue = true;
    public bool onWhenFalse;

    public bool logVerbose;

    public void Awake()
    {
        bool value;
        bool loadedValue = SaveGameData.GetBoolValue(saveKey);
        if (logVerbose) Debug.Log("bool value for " + saveKey + " is " + loadedValue);
        

        // The saved value only selects which flag to apply, so any of the four mappings, including
        // inverted or constant, is possible.
        if (loadedValue) value = onWhenTrue;
        else value = onWhenFalse;

        if (logVerbose) Debug.Log("loading switch state for: " + propHome + " using state: " + value);


        propHome.enabled = value;
    }
}
