// Stands in for the Unity engine: ParticleSystem and its modules as plain state (no particles are drawn).
namespace UnityEngine
{
    public enum ParticleSystemGradientMode { Color = 0, Gradient = 1, TwoColors = 2, TwoGradients = 3, RandomColor = 4 }

    public class ParticleSystem : Component
    {
        bool playing;
        float startTime;
        [SerializeField] bool emissionEnabled = true;
        [SerializeField] Burst[] bursts = new Burst[0];
        [SerializeField] MinMaxGradient startGradient = new MinMaxGradient { colorMax = Color.white, colorMin = Color.white };

        [field: SerializeField] public float duration { get; set; } = 5f;
        [field: SerializeField] public bool loop { get; set; } = true;
        [field: SerializeField] public float startDelay { get; set; }
        [field: SerializeField] public float startLifetime { get; set; } = 5f;
        [field: SerializeField] public float emissionRate { get; set; } = 10f;
        public Color startColor { get { return startGradient.colorMax; } set { startGradient = new MinMaxGradient { colorMax = value, colorMin = value }; } }
        /// <summary>
        /// For a system that does not loop, this stub counts it as playing until startDelay +
        /// duration + startLifetime after Play, where Unity follows the particles that are actually
        /// alive: with Play at time 10, no delay, duration 5 and lifetime 5, isPlaying turns false
        /// at time 20.
        /// </summary>
        public bool isPlaying { get { return playing && (loop || Time.time < startTime + startDelay + duration + startLifetime); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public MainModule main { get { return new MainModule(this); } }

        public void Play() { playing = true; startTime = Time.time; }
        public void Stop() { playing = false; }

        public struct Burst
        {
            public float time;
            public short minCount, maxCount;

            public Burst(float time, short min, short max) { this.time = time; minCount = min; maxCount = max; }
        }

        public struct MinMaxGradient
        {
            public ParticleSystemGradientMode mode;
            public Color colorMin, colorMax;
        }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;

            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }

            public bool enabled { get { return ps.emissionEnabled; } set { ps.emissionEnabled = value; } }
            public int burstCount { get { return ps.bursts.Length; } }
            public void SetBursts(Burst[] bursts) { ps.bursts = (Burst[])bursts.Clone(); }
            public void SetBurst(int index, Burst burst) { ps.bursts[index] = burst; }
        }

        public struct MainModule
        {
            readonly ParticleSystem ps;

            internal MainModule(ParticleSystem ps) { this.ps = ps; }

            public MinMaxGradient startColor { get { return ps.startGradient; } set { ps.startGradient = value; } }
        }
    }
}
