/*
 * File-based ISaveSystem rooted at Application.persistentDataPath, where slot n maps to a file
 * named savegame n .save. SaveGameData is written and read with BinaryFormatter; loading routes
 * type names through SaveGameDataBinder, which binds only the names in validTypes and maps any
 * other to object with an error logged. Plain text files are read and written at paths the caller
 * supplies.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class StandaloneSaveSystem : ISaveSystem
{
    public string PersistentDataPath { get { return Application.persistentDataPath; } }


    public void SaveToSlot(int slot, SaveGameData saveGameData)
        {
            // File.Create overwrites any existing file for this slot.
            using (FileStream fileStream = File.Create(GetSavePath(slot)))
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(fileStream, saveGameData);
            }
        }

        public void SaveFile(string path, string data)
        {
            File.WriteAllText(path, data);
        }

        public SaveGameData LoadSlot(int slot)
        {
            string path = GetSavePath(slot);
            // A missing file gives a fresh SaveGameData instead of an exception; errors while
            // reading an existing file propagate to the caller.
            if (File.Exists(path))
            {
                Debug.Log("loading from " + path);
                SaveGameData result;
                using (FileStream fileStream = File.Open(path, FileMode.Open))
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Binder = new SaveGameDataBinder();
                    // If the root type was bound to object by the binder, this cast throws
                    // InvalidCastException.
                    result = (SaveGameData)binaryFormatter.Deserialize(fileStream);
                }
                Debug.Log("sucessfully loaded savegame data from " + path);
                return result;
            }
            Debug.Log("savefile doesn't exist. didn't load any data");
            return new SaveGameData();
        }

        public string LoadFile(string path)
        {
            return File.ReadAllText(path);
        }

        public bool DoesFileExist(int slot)
        {
            return File.Exists(this.GetSavePath(slot));
        }

        public bool DoesFileExist(string path)
        {
            return File.Exists(path);
        }

        public DateTime GetDateTime(int slot)
        {
            return File.GetLastWriteTime(GetSavePath(slot));
        }

        public void DeleteSaveFile(int slot)
        {
            File.Delete(GetSavePath(slot));
        }

        public void Cleanup()
        {
        }

        private string GetSavePath(int slot)
        {
            // Example: slot 2 gives persistentDataPath + "/savegame2.save".
            return Application.persistentDataPath + "/savegame" + slot + ".save";
        }

        /// <summary>
        /// Compared by exact string equality with the serialized type name; the generic list entry
        /// spells out its element type's full assembly-qualified name.
        /// </summary>
        static string[] validTypes = new string[]
        {
            "SaveGameData",
            "SaveGameEntry",
            "System.Collections.Generic.List`1[[SaveGameEntry, Assembly-CSharp, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null]]",
        };

        public class SaveGameDataBinder : SerializationBinder
        {
            /// <summary>
            /// Unlisted names bind to object; listed ones are resolved by Type.GetType on
            /// "typeName, assemblyName", which returns null if that lookup fails.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                bool validType = false;
                foreach (string t in validTypes)
                {
                    if (typeName == t)
                    {
                        validType = true;
                    }
                }
                if (!validType)
                {
                    Debug.LogError("bad save file type "+ typeName);
                    return typeof(object);
                }

                string objectToBeDeserializedName = string.Format("{0}, {1}", typeName, assemblyName);
                // this is the returned Type object
                Type toReturn = Type.GetType(objectToBeDeserializedName);
                return toReturn;
            }
        }
}
