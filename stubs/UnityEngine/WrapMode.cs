// Stand-in for Unity's engine: WrapMode (written from its callers in src/).
namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }
}
