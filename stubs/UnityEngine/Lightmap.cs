// Stand-in for UnityEngine.LightmapData and LightmapSettings: the scene's baked lightmaps, only remembered.
namespace UnityEngine
{
    public class LightmapData
    {
        public Texture2D lightmapFar;
    }

    public class LightProbes : Object { }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps = new LightmapData[0];
        public static LightProbes lightProbes;
    }
}
