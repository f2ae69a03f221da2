/*
 * Saves and restores Rewired controller map rebinds as one XML file per map under the persistent
 * data path. Saving takes player 0's map save data for a controller, keeps only maps in categories
 * 0, 3 and 8–10, and turns each map into formatted XML. Each file is named from the controller's
 * hardware name, the keyboard layout and the map category. LoadController builds the same names
 * from the controller's current maps, applies each existing file with AddMapFromXml, and writes
 * any missing file from the current maps. Save and load share GenerateFileName, so any change to
 * the naming scheme leaves existing files unfound.
 */
using Rewired;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Xml.Linq;
using System.Linq;

/// <summary>
/// This works pretty well but there are questions about maintainability, I tried something by saving static xml at one point but it never seemed to load
/// nice, also the default stuff by rewired is weird as well, it is difficult to iterate the defaults
/// </summary>
public class RebindDataManager
{
    /// <summary>
    /// File names follow ControlBinding_&lt;controller&gt;_&lt;category&gt;.xml; for keyboards, the
    /// layout name is inserted before the category.
    /// </summary>
    private const string REBIND_FILE_PREFIX = "ControlBinding";
    private const string REBIND_FILE_SUFFIX = ".xml";

    private const string JOYCON_CONTROLLER_NAME = "Joycon";

    // headers of attribute format of xml
    private const string POST_HEADER_TAG = "<sourceMapId>";
    private const string ACTION_ID_START_TAG = "<actionId>";
    private const string ELEMENT_ID_START_TAG = "<elementIdentifierId>";
    private const string ELEMENT_ID_END_TAG = "</elementIdentifierId>";

    /// <summary>
    /// Saves keyboard, mouse and joystick maps in turn; a type with no controller only logs a
    /// warning.
    /// </summary>
    public static void SaveAll()
    {
        Save(ControllerType.Keyboard);
        Save(ControllerType.Mouse);
        Save(ControllerType.Joystick);
    }

    public static void Save(Controller controller)
    {
        List<ControllerMapSaveData> saveData = new List<ControllerMapSaveData>();
        // Unlike the per-type overload, an empty result here writes nothing and logs nothing.
        saveData.AddRange(GetControllerRebindSaveData(0, controller.type, controller.id));

        for (int i = 0; i < saveData.Count; ++i)
        {
            string saveFileName = GenerateFileName(saveData[i]);
            string fullFilePath = Path.Combine(SaveManager.PersistentDataPath, saveFileName);

            if (SaveManager.DoesFileExist(fullFilePath))
            {
                Debug.Log("Overwriting previous rebind file");
            }

            SaveManager.SaveFile(fullFilePath, GetProcessedRebindSaveXml(saveData[i]));
        }
    }

    public static void Save(ControllerType controllerType)
    {
        List<ControllerMapSaveData> saveData = new List<ControllerMapSaveData>();

        // Controllers come from BaseManager's player, while their map data is read from Rewired
        // player 0 in GetControllerRebindSaveData.
        var controllers = BaseManager.instance.player.controllers.Controllers;

        if (controllers != null)
        {
            foreach (var controller in controllers)
            {
                if (controller == null) continue;

                if (controllerType == controller.type)
                {
                    saveData.AddRange(GetControllerRebindSaveData(0, controllerType, controller.id));
                }
            }
        }

        if (saveData.Count == 0)
        {
            // Rewired WILL throw an error above, but this shouldn't occur and is an avoidable situation
            Debug.LogWarning("Attempting to save rebind data of a type with no controller of that type active");
            return;
        }

        for (int i = 0; i < saveData.Count; ++i)
        {
            string saveFileName = GenerateFileName(saveData[i]);
            string fullFilePath = Path.Combine(SaveManager.PersistentDataPath, saveFileName);

            if (SaveManager.DoesFileExist(fullFilePath))
            {
                Debug.Log("Overwriting previous rebind file");
            }

            SaveManager.SaveFile(fullFilePath, GetProcessedRebindSaveXml(saveData[i]));
        }
    }

    /// <summary>
    /// Returns an empty list when the player is missing or the controller isn't assigned to it, so
    /// callers then write or load nothing.
    /// </summary>
    private static List<ControllerMapSaveData> GetControllerRebindSaveData(int playerId, ControllerType controllerType, int controllerId)
    {
        List<ControllerMapSaveData> saveData = new List<ControllerMapSaveData>();

        Player player = ReInput.players.GetPlayer(playerId);

        if (player == null)
        {
            return saveData;
        }

        if (player.controllers.ContainsController(controllerType, controllerId))
        {
            ControllerMapSaveData[] myMapSaveData =
                player.controllers.maps.GetMapSaveData(controllerType, controllerId, false); // don't include defaults

            if (myMapSaveData != null)
            {
                for (int i = 0; i < myMapSaveData.Length; i++)
                {
                    // Only save gameplay map data
                    var categoryId = myMapSaveData[i].map.categoryId; // save data "category id" is actually "map category id"
                    // Keeps categories 0, 3, 8, 9 and 10 only; for example, a map in category 5 or
                    // 11 is skipped and one in category 9 is saved.
                    if (categoryId != 0
                        && categoryId != 3
                        && (categoryId < 8 || categoryId > 10)) continue;

                    saveData.Add(myMapSaveData[i]);
                }
            }
        }

        return saveData;
    }

    /// <summary>
    /// Steps run in this order: header comment, keyboard element-id removal, re-indenting, then
    /// action-name comments. Only keyboard maps lose their elementIdentifierId tags.
    /// </summary>
    private static string GetProcessedRebindSaveXml(ControllerMapSaveData data)
    {
        string xml = data.map.ToXmlString();

        xml = AddHeader(xml, data.controllerType == ControllerType.Keyboard); // additional header about keyboard key codes
        if (data.controllerType == ControllerType.Keyboard)
        {
            xml = RemoveElementIdTags(xml);
        }
        xml = PrettifyXml(xml);
        xml = AddHelperTagsToActionIds(xml);

        return xml;
    }

    /// <summary>
    /// Removes each elementIdentifierId start tag through its end tag, content included. For
    /// example, a start tag at 100 and an end tag at 122 (content "5") give 122 - 100 + 22 = 44
    /// characters removed. The loop stops when no start tag remains, or aborts with the edits so
    /// far when the tag sits at index 0 or the computed length isn't positive.
    /// </summary>
    private static string RemoveElementIdTags(string xml)
    {
        for(int sIndex = 0 ; sIndex >= 0; sIndex++)
        {
            int startTagIndex = sIndex = xml.IndexOf(ELEMENT_ID_START_TAG, sIndex);
            if (startTagIndex < 0) break;
            int removalLength = (xml.IndexOf(ELEMENT_ID_END_TAG, startTagIndex) - startTagIndex) + ELEMENT_ID_END_TAG.Length;
            if(startTagIndex > 0 && removalLength > 0)
            {
                xml = xml.Remove(startTagIndex, removalLength);
            }
            else
            {
                Debug.Log("Something has gone wrong attempting to format rebind xml - Aborting nice formatting");
                break;
            }
        }

       return xml;
    }

    /// <summary>
    /// Re-indents the text through XDocument; if parsing fails, the exception is swallowed and the
    /// input is returned unchanged.
    /// </summary>
    private static string PrettifyXml(string xml)
    {
        try {
            // Throws an error on final loading of rebind file

            xml =  XDocument.Parse(xml).ToString(); // Makes xml data a bit more readable
        } catch(Exception) {}
       return xml;
    }

    /// <summary>
    /// Inserts a comment with the action's localized name right after each &lt;actionId&gt; start
    /// tag, so &lt;actionId&gt;5&lt;/actionId&gt; becomes &lt;actionId&gt;&lt;!-- name
    /// --&gt;5&lt;/actionId&gt;. The search then resumes after the inserted comment. Non-numeric
    /// content gets no comment, and the loop ends once a search finds no further tag.
    /// </summary>
    private static string AddHelperTagsToActionIds(string xml)
    {
        int sIndex = 0;
        int aIndex = 0;
        do
        {
            aIndex = sIndex = xml.IndexOf(ACTION_ID_START_TAG, sIndex);

            sIndex += ACTION_ID_START_TAG.Length;

            // The content runs up to the next '<', which is the closing tag.
            int contentLength = xml.IndexOf("<", sIndex) - sIndex;
            string actionIdText = xml.Substring(sIndex, contentLength);

            int actionId = -1;

            if(int.TryParse(actionIdText, out actionId))
            {
                string helperTag = "<!-- " + ControllerText.GetLocStringForAction(actionId) + " -->";
                xml = xml.Insert(sIndex, helperTag);
                sIndex += helperTag.Length;
            }
        }
        while (aIndex >= 0);

        return xml;
    }

    private static string AddHeader(string xml, bool includeKeyCodeDetails)
    {
        int postHeaderIndex = xml.IndexOf(POST_HEADER_TAG);

        // Add header to the xml
        xml = xml.Insert(postHeaderIndex, GenerateHeader(includeKeyCodeDetails) + "\n");

        return xml;
    }

    /// <summary>
    /// Always includes the generation line; keyboard files add a second line pointing to the
    /// key-code reference.
    /// </summary>
    private static string GenerateHeader(bool includeKeyCodeDetails)
    {
        string header = "";
        header += "<!-- This XML file is (mostly) generated by Guavaman's Rewired plugin for Unity plugin -->";

        if(includeKeyCodeDetails)
        {
            header += "\n<!-- Keyboard Key Codes can be found here: http://guavaman.com/projects/rewired/docs/api-reference/html/T_Rewired_KeyboardKeyCode.htm -->";
        }

        return header;
    }

   /// <summary>
   /// Drops everything through the first '?&gt;'. A missing marker gives -1 + 2 = 1, which fails
   /// the &gt; 2 check, logs a warning and returns an empty string; a marker within the last three
   /// characters does the same.
   /// </summary>
   private static string RemoveXMLHeader(string xml)
   {
        int postHeaderIndex = xml.IndexOf("?>") + 2;
        if(postHeaderIndex > 2 && postHeaderIndex < xml.Length -3)
        {
            return xml.Remove(0, postHeaderIndex);
        }
        else
        {
            Debug.LogWarning("Error chopping out xml header from rewired");
        }
        return "";
   }

    /// <summary>
    /// Loads every controller Rewired knows of; the overload below limits this to one type.
    /// </summary>
    public static void LoadAll()
    {
        foreach (Controller controller in ReInput.controllers.Controllers)
        {
            LoadController(controller);
        }
    }

    public static void LoadAll(ControllerType type)
    {
        foreach (Controller controller in ReInput.controllers.GetControllers(type))
        {
            LoadController(controller);
        }
    }

    /// <summary>
    /// File names come from the maps the controller has now, so only files matching those maps are
    /// read. An existing file is applied, and a missing one is created from the current maps so the
    /// next load finds it.
    /// </summary>
    public static void LoadController(Controller controller)
    {
        List<ControllerMapSaveData> saveData = GetControllerRebindSaveData(0, controller.type, controller.id);

        for(int i = 0; i < saveData.Count; ++i)
        {
            string saveFileName = GenerateFileName(saveData[i]);
            string fullFilePath = Path.Combine(SaveManager.PersistentDataPath, saveFileName);

            if (SaveManager.DoesFileExist(fullFilePath))
            {
                ApplyControllerRebindData(SaveManager.LoadFile(fullFilePath), controller);
            }
            else
            {
                SaveManager.SaveFile(fullFilePath, GetProcessedRebindSaveXml(saveData[i]));
            }
        }
    }

    /// <summary>
    /// Adds the map parsed from the file to BaseManager's player for this controller and returns
    /// Rewired's success flag.
    /// </summary>
    private static bool ApplyControllerRebindData(string xml, Controller controller)
    {
        Player player = BaseManager.instance.player;

        List<string> maps = new List<string>();

        // This method is really only built for only one save
        maps.Add(xml);

        return player.controllers.maps.AddMapFromXml(controller.type, controller.id, xml);
    }

    /// <summary>
    /// Spaces become underscores, so "My Pad 2" becomes "My_Pad_2". JOYCON_CONTROLLER_NAME would
    /// replace the hardware name, but IsJoyconController returns false for every controller.
    /// </summary>
    public static string GetControllerSaveName(Controller controller)
    {
        string controllerSaveName = controller.hardwareName;

        if (IsJoyconController(controller))
        {
            controllerSaveName = JOYCON_CONTROLLER_NAME;
        }

        return controllerSaveName.Replace(" ", "_");
    }

    private static string GenerateFileName(ControllerMapSaveData data)
    {
        string controllerName = GetControllerSaveName(data.controller);
        // The category id indexes ControllerText.categoryStringTable, so every saved category
        // needs an entry there.
        string mapCategory = ControllerText.categoryStringTable[data.categoryId];

        // Keyboard names also carry the layout, so each keyboard layout gets its own file.
        if(data.controllerType == ControllerType.Keyboard)
        {
            string controllerLayout = ControllerText.GetLayoutName(data.layoutId);
            return REBIND_FILE_PREFIX + "_"+ controllerName + "_" + controllerLayout + "_" + mapCategory + REBIND_FILE_SUFFIX;
        }

        return REBIND_FILE_PREFIX + "_" + controllerName + "_" + mapCategory + REBIND_FILE_SUFFIX;
    }

    private static bool IsJoyconController(Controller controller)
    {
        return false;
    }
}
