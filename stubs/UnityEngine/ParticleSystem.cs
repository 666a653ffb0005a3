// Stand-in for UnityEngine.ParticleSystem (Unity engine): keeps whether it is playing; nothing is emitted.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }

        public void Play() { isPlaying = true; isPaused = false; }
        public void Pause() { isPlaying = false; isPaused = true; }
        public void Stop() { isPlaying = false; isPaused = false; }
        public void Clear() { }
    }
}
