// Stand-in for Unity's AudioSource and AudioListener (UnityEngine): they hold what the code sets; no sound is made.
// A clip plays for its length (0 for the missing art) unless it loops.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        [SerializeField]
        private AudioClip _clip;
        [SerializeField]
        private bool _loop;
        [SerializeField]
        private float _volume = 1f;
        [SerializeField]
        private float _pitch = 1f;
        [SerializeField]
        private bool _playOnAwake = true;
        private bool _playing;
        private float _startedAt;

        public AudioClip clip
        {
            get { return _clip; }
            set { _clip = value; }
        }

        public bool loop
        {
            get { return _loop; }
            set { _loop = value; }
        }

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        public float pitch
        {
            get { return _pitch; }
            set { _pitch = value; }
        }

        public bool playOnAwake
        {
            get { return _playOnAwake; }
            set { _playOnAwake = value; }
        }

        public bool isPlaying
        {
            get
            {
                if (!_playing || _clip == null || !isActiveAndEnabled)
                {
                    return false;
                }
                return _loop || Time.unscaledTime - _startedAt < _clip.length;
            }
        }

        public void Play()
        {
            _playing = true;
            _startedAt = Time.unscaledTime;
        }

        /// <summary>
        /// The body is empty: Unity plays the clip once over the source, while here nothing plays
        /// and isPlaying is unchanged.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }

    }

    public sealed class AudioListener : Behaviour
    {
        /// <summary>
        /// isPlaying never reads this. In Unity, pausing the listener halts every source.
        /// </summary>
        public static bool pause { get; set; }

    }
}
