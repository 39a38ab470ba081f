// Stand-in for UnityEngine.Renderer, ParticleSystem and ParticleSystemRenderer: no drawing; they keep the values
// the game sets. A renderer's materials are its own copies, made on first use.
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] own;
        public int sortingOrder;
        /// the mesh's materials as the view names them; one blank material when it names none.
        public Material[] sharedMaterials = new Material[0];

        public Material[] materials
        {
            get
            {
                if (own == null)
                    own = sharedMaterials.Length == 0 ? new[] { new Material { name = name + " (Instance)" } }
                        : sharedMaterials.Select(m => new Material { name = m.name + " (Instance)", color = m.color }).ToArray();
                return own;
            }
        }

        public Material material
        {
            get { return materials[0]; }
            set { materials[0] = value; }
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
    }
}
