// Stand-in for UnityEngine.LayerMask: the project's named layers.
namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Scene", "Floor", "UI3DEffect", "UIEffect", "Player", "Enemy" };

        public static int NameToLayer(string name)
        {
            return System.Array.IndexOf(names, name);
        }

        /// The mask of the named layers; a name that is no layer adds nothing.
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
                if (NameToLayer(n) >= 0) mask |= 1 << NameToLayer(n);
            return mask;
        }
    }
}
