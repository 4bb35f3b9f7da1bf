// Stands in for the Unity engine: AudioSource, AudioClip and AudioListener (play state on the frame clock, no sound).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float endTime;

        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public float volume { get; set; } = 1f;
        [field: SerializeField] public bool loop { get; set; }
        [field: SerializeField] public bool playOnAwake { get; set; } = true;
        /// <summary>
        /// No sound is produced; unlike Unity, playing state here follows only the clip length and
        /// the frame clock.
        /// </summary>
        public bool isPlaying { get { return playing && clip != null && (loop || Time.time < endTime); } }

        public void Play() { PlayDelayed(0f); }

        public void PlayDelayed(float delay)
        {
            playing = clip != null;
            endTime = Time.time + delay + (clip != null ? clip.length : 0f);
        }

        public void Stop() { playing = false; }
    }

    public class AudioListener : Behaviour { }
}
