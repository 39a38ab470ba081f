// Stand-in for UnityEngine.Renderer, ParticleSystem and ParticleSystemRenderer: no drawing; they keep the values
// the game sets. A renderer's materials are its own copies, made on first use.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] own;
        public int sortingOrder;

        public Material[] materials
        {
            get
            {
                if (own == null) own = new[] { new Material { name = name + " (Instance)" } };
                return own;
            }
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public float lengthScale = 2f;
        public float velocityScale;
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1f;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
