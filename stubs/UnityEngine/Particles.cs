// Stand-in for UnityEngine.ParticleSystem (Unity engine): simulates and draws nothing. The system records whether it
// plays (from the start, as Unity's play-on-awake default) and the module values the code sets; the modules are
// views on the system, so `var m = ps.main; m.loop = false;` changes the system, as in Unity. A ParticleSystemRenderer
// is added with the system, as Unity does.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool playing = true;
        bool looping = true;
        MinMaxCurve startSpeedValue = 5f;
        MinMaxGradient startColorValue = Color.white;
        bool velocityEnabled;
        ParticleSystemSimulationSpace velocitySpace = ParticleSystemSimulationSpace.Local;
        MinMaxCurve velocityX, velocityY, velocityZ;

        internal override void Attach(GameObject go)
        {
            base.Attach(go);
            if (go.GetComponent(typeof(ParticleSystemRenderer)) == null) go.AddComponent(typeof(ParticleSystemRenderer));
        }

        /// <summary>
        /// Unity's Play and Stop also act on child particle systems by default; here they set only
        /// this system's flag.
        /// </summary>
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void Clear() { }

        public MainModule main { get { return new MainModule(this); } }
        public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public bool loop { get { return ps.looping; } set { ps.looping = value; } }
            public MinMaxCurve startSpeed { get { return ps.startSpeedValue; } set { ps.startSpeedValue = value; } }
            public MinMaxGradient startColor { get { return ps.startColorValue; } set { ps.startColorValue = value; } }
        }

        public struct VelocityOverLifetimeModule
        {
            readonly ParticleSystem ps;
            internal VelocityOverLifetimeModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get { return ps.velocityEnabled; } set { ps.velocityEnabled = value; } }
            public ParticleSystemSimulationSpace space { get { return ps.velocitySpace; } set { ps.velocitySpace = value; } }
            public MinMaxCurve x { get { return ps.velocityX; } set { ps.velocityX = value; } }
            public MinMaxCurve y { get { return ps.velocityY; } set { ps.velocityY = value; } }
            public MinMaxCurve z { get { return ps.velocityZ; } set { ps.velocityZ = value; } }
        }

        public struct MinMaxCurve
        {
            float multiplier;
            AnimationCurve curve;
            MinMaxCurve(float constant) { multiplier = constant; curve = null; }
            public MinMaxCurve(float multiplier, AnimationCurve curve) { this.multiplier = multiplier; this.curve = curve; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MinMaxGradient
        {
            Color color;
            MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }
    }

    public class ParticleSystemRenderer : Renderer { }

    public enum ParticleSystemSimulationSpace { Local = 0 }
}
