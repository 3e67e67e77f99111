// A plain stand-in for the Unity engine, not the engine itself: what a renderer would read, kept as
// values, with only the members that the game's scripts and the example host call. It draws nothing.
namespace UnityEngine
{
    public class Material
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Renderer : Component
    {
        // Each renderer has a material of its own.
        public Material material = new Material();

        internal override Component Copy()
        {
            Renderer copy = (Renderer)base.Copy();
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
        private float duration = 5f;
        private float startRotation;
        private Color startColor = new Color(1f, 1f, 1f);
        private float rateOverTime = 10f;

        public bool isStopped { get; private set; }

        // The modules are views: what is set on them is set on the particle system.
        public MainModule main => new MainModule(this);

        public EmissionModule emission => new EmissionModule(this);

        public void Stop()
        {
            isStopped = true;
        }

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float duration { get => system.duration; set => system.duration = value; }

            public float startRotation { get => system.startRotation; set => system.startRotation = value; }

            public Color startColor { get => system.startColor; set => system.startColor = value; }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float rateOverTime { get => system.rateOverTime; set => system.rateOverTime = value; }
        }
    }
}
