// Stand-in for Unity's engine: FogMode (written from its callers in src/).
namespace UnityEngine
{
    public enum FogMode
    {
        Linear = 1,
        ExponentialSquared = 3
    }
}
