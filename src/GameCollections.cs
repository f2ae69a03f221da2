using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared lists of the things the goose and people look for, and objects registered by name
/// (the names [ManagedReferenceName] fields hold). Instance is made on first use; assigning a new
/// one starts from empty lists and names.
/// </summary>
public class GameCollections
{
    private static GameCollections instance;

    public static GameCollections Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameCollections();
            }
            return instance;
        }
        set { instance = value; }
    }

    public List<Brain> allBrains = new List<Brain>();
    public List<BeakHandle> allBeakHandles = new List<BeakHandle>();
    public List<PeckSwitch> allBeakablePeckSwitches = new List<PeckSwitch>();
    public List<GooseIdleLookTarget> allGooseIdleLookTargets = new List<GooseIdleLookTarget>();
    public List<HidingPlace> allHidingPlaces = new List<HidingPlace>();

    private Dictionary<string, Object> registeredObjects = new Dictionary<string, Object>();

    /// <summary>
    /// Registers a GameObject or component under a name; a later registration of the name wins.
    /// </summary>
    public static void RegisterObject(string name, Object obj)
    {
        Instance.registeredObjects[name] = obj;
    }

    /// <summary>
    /// The T on the object registered under name, or null (with a warning) when there is none.
    /// </summary>
    public static T GetRegisteredObject<T>(string name) where T : Component
    {
        Object obj;
        if (name != null && Instance.registeredObjects.TryGetValue(name, out obj) && obj != null)
        {
            GameObject gameObject = obj as GameObject;
            if (gameObject == null)
            {
                gameObject = ((Component)obj).gameObject;
            }
            T result = gameObject.GetComponent<T>();
            if (result != null)
            {
                return result;
            }
        }
        Debug.LogWarning("no " + typeof(T).Name + " is registered as " + name);
        return null;
    }

    /// <summary>
    /// The brain of the given person, or null when nobody registered is them.
    /// </summary>
    public static Brain GetFolk(Folk folk)
    {
        foreach (Brain brain in Instance.allBrains)
        {
            if (brain.specificPerson != null && brain.specificPerson.who == folk)
            {
                return brain;
            }
        }
        return null;
    }
}
