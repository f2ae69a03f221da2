// Stand-in for the FMOD Studio Unity integration, FMODUnity 1.10 (not the real one): events by path,
// silent; each start and each one-shot prints one console line and is recorded in RuntimeManager.played.
using System;
using System.Collections.Generic;
using FMOD;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
    [AttributeUsage(AttributeTargets.Field)]
    public class EventRefAttribute : Attribute
    {
    }

    public class EventNotFoundException : Exception
    {
        public string Path;

        public EventNotFoundException(string path) : base("FMOD Studio event not found '" + path + "'")
        {
            Path = path;
        }
    }

    public static class RuntimeManager
    {
        /// <summary>Paths of the events started or played as one-shots, oldest first. Tests may clear it.</summary>
        public static readonly List<string> played = new List<string>();

        /// <summary>Any non-empty path is a valid event; an empty or null one gives an invalid description.</summary>
        public static EventDescription GetEventDescription(string path)
        {
            return new EventDescription { path = path };
        }

        public static EventInstance CreateInstance(string path)
        {
            if (!GetEventDescription(path).isValid())
            {
                throw new EventNotFoundException(path);
            }
            return new EventInstance { state = new EventInstance.State { path = path } };
        }

        public static Bus GetBus(string path)
        {
            return new Bus { path = path };
        }

        /// <summary>Plays a 2D one-shot.</summary>
        public static void PlayOneShot(string path)
        {
            EventInstance instance = CreateInstance(path);
            instance.start();
            instance.release();
        }

        public static void PlayOneShot(string path, Vector3 position)
        {
            EventInstance instance = CreateInstance(path);
            instance.set3DAttributes(RuntimeUtils.To3DAttributes(position));
            instance.start();
            instance.release();
        }

        internal static void Played(string path, VECTOR? position)
        {
            played.Add(path);
            Console.WriteLine(position.HasValue ? "[sound] " + path + " at " + position.Value : "[sound] " + path);
        }
    }

    public static class RuntimeUtils
    {
        public static VECTOR ToFMODVector(this Vector3 vector)
        {
            return new VECTOR { x = vector.x, y = vector.y, z = vector.z };
        }

        public static ATTRIBUTES_3D To3DAttributes(this Vector3 position)
        {
            return new ATTRIBUTES_3D
            {
                position = position.ToFMODVector(),
                forward = new VECTOR { z = 1f },
                up = new VECTOR { y = 1f },
            };
        }

        public static ATTRIBUTES_3D To3DAttributes(this Transform transform)
        {
            return new ATTRIBUTES_3D
            {
                position = transform.position.ToFMODVector(),
                forward = transform.forward.ToFMODVector(),
                up = (transform.rotation * Vector3.up).ToFMODVector(),
            };
        }

        public static ATTRIBUTES_3D To3DAttributes(this GameObject gameObject)
        {
            return To3DAttributes(gameObject.transform);
        }
    }

    /// <summary>Names the event it would play at its own position.</summary>
    public class StudioEventEmitter : MonoBehaviour
    {
        [EventRef]
        public string Event = "";
    }

    /// <summary>Where the sounds are heard from; nothing is heard, so it only marks a place.</summary>
    public class StudioListener : MonoBehaviour
    {
    }
}
