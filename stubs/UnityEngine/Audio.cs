// Stand-in for the UnityEngine engine API (not the real engine): AudioSource, AudioClip, AudioListener. Plain: nothing sounds.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }
}
