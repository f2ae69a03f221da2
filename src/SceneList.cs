/*
 * Static catalogue of scene asset paths grouped by SceneSet. GetWorldScenes maps a SceneSet to one
 * of the arrays, and GetScenes builds a new array with baseScene in front when asked. The four
 * demo sets share the same static scenes and each adds one dynamic scene, while CombinedWorld
 * holds a single scene and All holds only the main scene. The arrays are public static fields
 * returned by reference from GetWorldScenes, so changing an element there changes it for every
 * later caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneList
{
    /// <summary>
    /// GetScenes puts this path at index 0 when includeBase is true.
    /// </summary>
    public static string baseScene = "Assets/Scenes/base.unity";

    public static string mainScene = "Assets/Scenes/main.unity";

    /// <summary>
    /// Also the fallback GetWorldScenes returns for an unrecognised SceneSet.
    /// </summary>
    public static string[] allScenes = new string[]
        {
            "Assets/Scenes/main.unity",
        };

    // scenes for garden demo
    public static string[] gardenDemoScenes = new string[] {
            "Assets/Scenes/main.unity",
            "Assets/Scenes/parkStatic.unity",
            "Assets/Scenes/gardenStatic.unity",
            "Assets/Scenes/gardenDynamic.unity",
            "Assets/Scenes/highStreetStatic.unity",
            "Assets/Scenes/backyardsStatic.unity",
            "Assets/Scenes/pubStatic.unity",
            "Assets/Scenes/finaleStatic.unity",
            "Assets/Scenes/introStatic.unity",
            "Assets/Scenes/overworldStatic.unity",
        };

    // scenes for shop demo
    public static string[] shopDemoScenes = new string[] {
            "Assets/Scenes/main.unity",
            "Assets/Scenes/parkStatic.unity",
            "Assets/Scenes/gardenStatic.unity",
            "Assets/Scenes/highStreetStatic.unity",
            "Assets/Scenes/highStreetDynamic.unity",
            "Assets/Scenes/backyardsStatic.unity",
            "Assets/Scenes/pubStatic.unity",
            "Assets/Scenes/finaleStatic.unity",
            "Assets/Scenes/introStatic.unity",
            "Assets/Scenes/overworldStatic.unity",
        };

    // scenes for backyards demo
    public static string[] backyardDemoScenes = new string[] {
            "Assets/Scenes/main.unity",
            "Assets/Scenes/parkStatic.unity",
            "Assets/Scenes/gardenStatic.unity",
            "Assets/Scenes/highStreetStatic.unity",
            "Assets/Scenes/backyardsStatic.unity",
            "Assets/Scenes/backyardsDynamic.unity",
            "Assets/Scenes/pubStatic.unity",
            "Assets/Scenes/finaleStatic.unity",
            "Assets/Scenes/introStatic.unity",
            "Assets/Scenes/overworldStatic.unity",
        };

    // scenes for pub demo
    public static string[] pubDemoScenes = new string[] {
            "Assets/Scenes/main.unity",
            "Assets/Scenes/parkStatic.unity",
            "Assets/Scenes/gardenStatic.unity",
            "Assets/Scenes/highStreetStatic.unity",
            "Assets/Scenes/backyardsStatic.unity",
            "Assets/Scenes/pubStatic.unity",
            "Assets/Scenes/pubDynamic.unity",
            "Assets/Scenes/finaleStatic.unity",
            "Assets/Scenes/introStatic.unity",
            "Assets/Scenes/overworldStatic.unity",
        };

    // scenes for combined world
    public static string[] combinedWorldScenes = new string[] {
            "Assets/Scenes/combinedWorld.unity",
        };

    /// <summary>
    /// First and only entry of combinedWorldScenes; throws IndexOutOfRangeException if that array
    /// is ever emptied.
    /// </summary>
    public static string combinedWorld
    {
        get
        {
            return combinedWorldScenes[0];
        }
    }

    /// <summary>
    /// Checks each named member in turn; a value outside the six, for example an int cast to
    /// SceneSet, falls through to the warning instead of throwing.
    /// </summary>
    public static string[] GetWorldScenes(SceneSet set)
    {
        if (set == SceneSet.All)
        {
            return allScenes;
        }
        if (set == SceneSet.GardenDemo)
        {
            return gardenDemoScenes;
        }

        if (set == SceneSet.ShopDemo)
        {
            return shopDemoScenes;
        }

        if (set == SceneSet.BackyardDemo)
        {
            return backyardDemoScenes;
        }

        if (set == SceneSet.PubDemo)
        {
            return pubDemoScenes;
        }

        if (set == SceneSet.CombinedWorld)
        {
            return combinedWorldScenes;
        }

        Debug.LogWarning("error trying to get scene list");
        return allScenes;
    }

    // combines sets with overlays that need the base loaded
    public static string[] GetScenes(GameSettings gameSettings, bool includeBase = true)
    {
        // Always returns a new array, so callers may change it freely. Example: GardenDemo with
        // includeBase gives count 10 + 1 = 11, baseScene at 0 and the ten set scenes copied from
        // index 1; without the base the result is a plain copy of the set.
        string[] sceneSet = GetWorldScenes(gameSettings.sceneSet);

        int count = sceneSet.Length;
        if (includeBase)
        {
            count++;
        }
        string[] returnVal = new string[count];
        if (includeBase)
        {
            returnVal[0] = baseScene;
        }

        // Offset is 1 when the base was reserved at index 0, otherwise 0.
        sceneSet.CopyTo(returnVal, returnVal.Length - sceneSet.Length);

        return returnVal;

    }

    /// <summary>
    /// CombinedWorld is the only set that leaves out the main scene.
    /// </summary>
    public enum SceneSet
    {
        All,
        GardenDemo,
        ShopDemo,
        BackyardDemo,
        PubDemo,
        CombinedWorld,
    }
}
