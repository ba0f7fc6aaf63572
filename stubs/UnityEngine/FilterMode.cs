// Stand-in for Unity's engine: FilterMode (written from its callers in src/).
namespace UnityEngine
{
    public enum FilterMode
    {
        Bilinear
    }
}
