// Stand-in for the Unity engine: ParticleSystem. Nothing is emitted; it holds whether it plays, its
// duration and start colour.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float duration = 5f;
        public Color startColor = Color.white;
        internal bool playing;

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
