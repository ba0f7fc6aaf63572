// Stand-in for Unity's engine: LightmapData (written from its callers in src/).
namespace UnityEngine
{
    public class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
    }
}
