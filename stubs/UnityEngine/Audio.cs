// Stand-in for UnityEngine.AudioSource and AudioListener: no sound; a source remembers its clip, volume, mute
// and whether it plays. A clip that does not loop plays for its length (a blank clip: to the next frame).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public float time;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = true;
        }

        public void Stop()
        {
            time = 0;
            isPlaying = false;
        }

        void Update()
        {
            if (!isPlaying || loop) return;
            time += Time.unscaledDeltaTime;
            if (clip == null || time >= clip.length) Stop();
        }
    }

    /// The ears of the scene: while it is off nothing is heard.
    public class AudioListener : Behaviour
    {
    }
}
