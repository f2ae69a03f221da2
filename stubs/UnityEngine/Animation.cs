// Stand-in for the UnityEngine engine API (not the real engine): Animator (keeps parameters, layer weights and the
// last played state; animates nothing), animation events and clips, AnimationCurve (linear between keys).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps what is set: parameters by name hash, triggers, layer weights and the state last played on each layer.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        readonly Dictionary<int, int> ints = new Dictionary<int, int>();
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        readonly HashSet<int> triggers = new HashSet<int>();
        readonly Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        /// <summary>Layer names by index; a name asked for with GetLayerIndex is added if new.</summary>
        public readonly List<string> layerNames = new List<string> { "Base Layer" };

        /// <summary>CRC-32 of the name, as Unity hashes parameter and state names.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (char ch in name)
            {
                crc ^= (byte)ch;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return (int)~crc;
        }

        static T Get<T>(Dictionary<int, T> d, int id) => d.TryGetValue(id, out T v) ? v : default(T);

        public void SetFloat(string name, float value) => floats[StringToHash(name)] = value;
        public float GetFloat(string name) => Get(floats, StringToHash(name));
        public void SetInteger(string name, int value) => ints[StringToHash(name)] = value;
        public void SetBool(string name, bool value) => bools[StringToHash(name)] = value;
        public bool GetBool(string name) => Get(bools, StringToHash(name));
        public void SetTrigger(string name) => triggers.Add(StringToHash(name));
        public void ResetTrigger(string name) => triggers.Remove(StringToHash(name));
        /// <summary>True from SetTrigger until ResetTrigger (no state machine consumes triggers here).</summary>
        public bool IsTriggerSet(string name) => triggers.Contains(StringToHash(name));

        public int GetLayerIndex(string layerName)
        {
            int i = layerNames.IndexOf(layerName);
            if (i < 0) { layerNames.Add(layerName); i = layerNames.Count - 1; }
            return i;
        }
        public void SetLayerWeight(int layerIndex, float weight) => layerWeights[layerIndex] = weight;
        public float GetLayerWeight(int layerIndex) => layerWeights.TryGetValue(layerIndex, out float w) ? w : layerIndex == 0 ? 1f : 0f;

        /// <summary>Records stateName as the current state of the layer (0 if -1), at normalizedTime (0 if not given).</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            int dot = stateName.LastIndexOf('.');
            states[layer < 0 ? 0 : layer] = new AnimatorStateInfo
            {
                fullPathHash = StringToHash(stateName),
                shortNameHash = StringToHash(stateName.Substring(dot + 1)),
                normalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime,
                length = 1f,
            };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Get(states, layerIndex);
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash, shortNameHash;
        public float normalizedTime, length;
        /// <summary>True for the state's short name or its full "Layer.State" path.</summary>
        public bool IsName(string name)
        {
            int h = Animator.StringToHash(name);
            return h == fullPathHash || h == shortNameHash;
        }
    }

    /// <summary>Base of scripts attached to animator states.</summary>
    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AnimationClip : Object
    {
        /// <summary>Seconds.</summary>
        public float length = 1f;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    /// <summary>What an animation event passes to the method it names.</summary>
    public class AnimationEvent
    {
        public string functionName = "";
        public string stringParameter = "";
        public AnimatorClipInfo animatorClipInfo;
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    /// <summary>Keys sorted by time; Evaluate interpolates linearly between them and holds the end values outside.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = (Keyframe[])keys.Clone();
            Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time));
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
            => new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
