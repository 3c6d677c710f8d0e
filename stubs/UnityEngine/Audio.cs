// Stand-in for the game engine: sound (silent).
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>
        /// This stub plays nothing, unlike Unity's AudioSource.
        /// </summary>
        public void Play() { }
        public void Stop() { }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        public void TransitionTo(float timeToReach) { }
    }
}
