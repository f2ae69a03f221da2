// Stand-in for the UnityEngine engine API (not the real engine): Application and PlayerPrefs (kept in a file).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string dataFolder;

        /// <summary>The folder for saves and prefs (created on read); the host sets it. Default: "Data" under the current directory.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = dataFolder ?? Path.Combine(Directory.GetCurrentDirectory(), "Data");
                Directory.CreateDirectory(path);
                return path;
            }
            set { dataFolder = value; }
        }

        /// <summary>Set by Quit for the host to read.</summary>
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
            Debug.Log("Application.Quit");
        }
    }

    /// <summary>Preferences kept in playerprefs.txt in Application.persistentDataPath, one "key value" line each (key escaped); read again when that folder changes, written on each Set.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        static Dictionary<string, int> Values
        {
            get
            {
                var file = FilePath;
                if (values != null && loadedFrom == file) return values;
                values = new Dictionary<string, int>();
                loadedFrom = file;
                if (File.Exists(file))
                    foreach (var line in File.ReadAllLines(file))
                    {
                        var parts = line.Split(' ');
                        if (parts.Length == 2 && int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out var v)) values[Uri.UnescapeDataString(parts[0])] = v;
                    }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Values) lines.Add(Uri.EscapeDataString(pair.Key) + " " + pair.Value.ToString(CultureInfo.InvariantCulture));
            File.WriteAllLines(FilePath, lines);
        }
    }
}
