// Stand-in for UnityEngine.ParticleSystem (Unity particles, pre-2017 API plus the main module): settings kept as state, playing for its duration (or until stopped when looping), no particles simulated.
namespace UnityEngine
{
    public partial class ParticleSystem : Component
    {
        public float startSpeed = 5f, duration = 5f;
        public bool loop = true, playOnAwake = true;
        public MinMaxGradient startColorGradient = new MinMaxGradient(Color.white);
        bool played;
        float startedAt = Time.time;

        public Color startColor { get { return startColorGradient.color; } set { startColorGradient = new MinMaxGradient(value); } }
        public MainModule main { get { return new MainModule(this); } }
        public bool isPlaying { get { return (played || playOnAwake) && (loop || Time.time - startedAt < duration); } }
        public void Play() { played = true; startedAt = Time.time; }

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxGradient startColor { get { return ps.startColorGradient; } set { ps.startColorGradient = value; } }
        }

        public struct MinMaxGradient
        {
            public Color colorMax;
            public MinMaxGradient(Color color) { colorMax = color; }
            public MinMaxGradient(Color min, Color max) { colorMax = max; }
            public Color color { get { return colorMax; } }
        }
    }
}
