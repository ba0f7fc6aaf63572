// Stand-in for Unity's engine: LightmapSettings (written from its callers in src/).
namespace UnityEngine
{
    public static class LightmapSettings
    {
        private static LightmapData[] _lightmaps = new LightmapData[0];

        public static LightmapData[] lightmaps
        {
            get { return (LightmapData[])_lightmaps.Clone(); }
            set { _lightmaps = value == null ? new LightmapData[0] : (LightmapData[])value.Clone(); }
        }
    }
}
