// Stand-in for Unity's Post Processing Stack v2 (not the real effects): volumes, profiles, effect
// settings and the camera layer keep what is set; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    [Serializable]
    public class ParameterOverride<T>
    {
        public bool overrideState;
        public T value;

        public void Override(T x)
        {
            overrideState = true;
            value = x;
        }
    }

    [Serializable]
    public sealed class FloatParameter : ParameterOverride<float>
    {
    }

    [Serializable]
    public sealed class BoolParameter : ParameterOverride<bool>
    {
    }

    [Serializable]
    public class PostProcessEffectSettings : ScriptableObject
    {
        public BoolParameter enabled = new BoolParameter { overrideState = true, value = false };
    }

    [Serializable]
    public sealed class DepthOfField : PostProcessEffectSettings
    {
        public FloatParameter focusDistance = new FloatParameter { value = 10f };
        public FloatParameter aperture = new FloatParameter { value = 5.6f };
        public FloatParameter focalLength = new FloatParameter { value = 50f };
    }

    [Serializable]
    public sealed class AmbientOcclusion : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter { value = 0f };
    }

    /// <summary>A list of effect settings, at most one of each type.</summary>
    public sealed class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        public T AddSettings<T>() where T : PostProcessEffectSettings
        {
            if (GetSetting<T>() != null) throw new InvalidOperationException("An effect can only be added once");
            // The added effect keeps enabled set to false here, unlike Post Processing v2, whose
            // AddSettings sets enabled to true on the effect it adds.
            T effect = (T)Activator.CreateInstance(typeof(T));
            settings.Add(effect);
            return effect;
        }

        /// <summary>Null when the profile has no such effect.</summary>
        public T GetSetting<T>() where T : PostProcessEffectSettings
        {
            foreach (var effect in settings)
            {
                if (effect is T) return (T)effect;
            }
            return null;
        }

        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            outSetting = GetSetting<T>();
            return outSetting != null;
        }
    }

    public sealed class PostProcessVolume : MonoBehaviour
    {
        PostProcessProfile _profile;

        /// <summary>This volume's own profile, made empty the first time it is read.</summary>
        public PostProcessProfile profile
        {
            get
            {
                // Unlike Post Processing v2, this stub has no shared profile, so the profile it
                // creates is never filled with copies of a shared profile's effects.
                if (_profile == null) _profile = new PostProcessProfile();
                return _profile;
            }
            set { _profile = value; }
        }
    }

    [Serializable]
    public sealed class FastApproximateAntialiasing
    {
        public bool fastMode = false;
    }

    [Serializable]
    public sealed class SubpixelMorphologicalAntialiasing
    {
        public enum Quality
        {
            Low,
            High
        }

        public Quality quality = Quality.High;
    }

    [Serializable]
    public sealed class TemporalAntialiasing
    {
        public float jitterSpread = 0.75f;
        public float sharpness = 0.25f;
        public float stationaryBlending = 0.95f;
        public float motionBlending = 0.85f;
    }

    /// <summary>The camera side: which antialiasing is used and how.</summary>
    public sealed class PostProcessLayer : MonoBehaviour
    {
        public enum Antialiasing
        {
            None,
            FastApproximateAntialiasing,
            SubpixelMorphologicalAntialiasing,
            TemporalAntialiasing
        }

        public Antialiasing antialiasingMode = Antialiasing.None;
        public TemporalAntialiasing temporalAntialiasing = new TemporalAntialiasing();
        public SubpixelMorphologicalAntialiasing subpixelMorphologicalAntialiasing = new SubpixelMorphologicalAntialiasing();
        public FastApproximateAntialiasing fastApproximateAntialiasing = new FastApproximateAntialiasing();
    }
}
