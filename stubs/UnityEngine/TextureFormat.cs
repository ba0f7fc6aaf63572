// Stand-in for Unity's engine: TextureFormat (written from its callers in src/).
namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }
}
