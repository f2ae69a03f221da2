// Stand-in for the FMOD Studio low-level C# API, 1.10 (not the real sound engine): events are looked
// up by path, keep their parameters and 3D position, and print one console line when started.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace FMOD
{
    public enum RESULT
    {
        OK,
        ERR_INVALID_HANDLE,
    }

    public struct VECTOR
    {
        public float x;
        public float y;
        public float z;

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct ATTRIBUTES_3D
    {
        public VECTOR position;
        public VECTOR forward;
        public VECTOR up;
    }
}

namespace FMOD.Studio
{
    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE,
    }

    /// <summary>An event path; any non-empty path names a valid event. Events are 2D unless placed.</summary>
    public struct EventDescription
    {
        internal string path;

        public bool isValid()
        {
            return !string.IsNullOrEmpty(path);
        }

        public RESULT is3D(out bool is3D)
        {
            is3D = false;
            return isValid() ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }
    }

    /// <summary>
    /// A handle to one playing (silent) event. The default value is an invalid handle; copies share
    /// the same instance, which becomes invalid once released.
    /// </summary>
    public struct EventInstance
    {
        internal class State
        {
            public string path;
            public Dictionary<string, float> parameters = new Dictionary<string, float>();
            public ATTRIBUTES_3D? attributes;
            public bool released;
        }

        internal State state;

        public bool isValid()
        {
            return state != null && !state.released;
        }

        public RESULT start()
        {
            if (!isValid()) return RESULT.ERR_INVALID_HANDLE;
            FMODUnity.RuntimeManager.Played(state.path, state.attributes?.position);
            return RESULT.OK;
        }

        public RESULT stop(STOP_MODE mode)
        {
            return isValid() ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }

        /// <summary>Nothing sounds, so a released instance is freed at once.</summary>
        public RESULT release()
        {
            if (!isValid()) return RESULT.ERR_INVALID_HANDLE;
            state.released = true;
            return RESULT.OK;
        }

        public RESULT set3DAttributes(ATTRIBUTES_3D attributes)
        {
            if (!isValid()) return RESULT.ERR_INVALID_HANDLE;
            state.attributes = attributes;
            return RESULT.OK;
        }

        public RESULT setParameterValue(string name, float value)
        {
            if (!isValid()) return RESULT.ERR_INVALID_HANDLE;
            state.parameters[name] = value;
            return RESULT.OK;
        }

        /// <summary>A parameter never set reads 0.</summary>
        public RESULT getParameterValue(string name, out float value, out float finalValue)
        {
            value = 0f;
            if (isValid()) state.parameters.TryGetValue(name, out value);
            finalValue = value;
            return isValid() ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }
    }

    /// <summary>A mixer bus by path; its volume (1 until set) is kept per path.</summary>
    public struct Bus
    {
        static readonly Dictionary<string, float> volumes = new Dictionary<string, float>();

        internal string path;

        public bool isValid()
        {
            return !string.IsNullOrEmpty(path);
        }

        public RESULT setVolume(float volume)
        {
            if (!isValid()) return RESULT.ERR_INVALID_HANDLE;
            volumes[path] = volume;
            return RESULT.OK;
        }

        public RESULT getVolume(out float volume, out float finalVolume)
        {
            volume = 1f;
            if (isValid() && volumes.TryGetValue(path, out float v)) volume = v;
            finalVolume = volume;
            return isValid() ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }
    }
}
