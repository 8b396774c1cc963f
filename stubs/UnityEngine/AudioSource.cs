// Stand-in for Unity's AudioSource: there is no sound device, so it shows what it was asked to play.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("sound " + clip.name + (loop ? " (looping)" : ""));
        }

        public void Stop()
        {
            if (isPlaying) Debug.Log("sound " + clip.name + " stopped");
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Debug.Log("sound " + oneShot.name);
        }
    }
}
