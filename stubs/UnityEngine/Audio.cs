// Stands in for part of the Unity engine: AudioClip and AudioSource. There is no sound device:
// a source keeps its clip, loop flag and whether it is playing.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        bool playing;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        // True from Play (or PlayDelayed) until Stop.
        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = true;
        }

        public void PlayDelayed(float delay)
        {
            playing = true;
        }

        // A one-shot plays over the source and leaves its state alone; there is nothing to hear.
        public void PlayOneShot(AudioClip clip)
        {
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
