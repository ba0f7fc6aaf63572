// Stand-in for Unity's engine: WrapMode (written from its callers in src/).
namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Loop = 2
    }
}
