// Stand-in for UnityEngine.ParticleSystem (Unity engine): keeps whether it is playing; nothing is emitted.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
    }
}
