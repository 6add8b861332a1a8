// Stand-in for the Unity engine: audio. Nothing is heard; sources hold their clip, loop, volume and
// whether they play, the listener its volume.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        internal bool playing;

        public void Play()
        {
            playing = true;
        }

        public void PlayScheduled(double time)
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }
}
