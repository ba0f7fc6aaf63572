// Stand-in for Unity's engine: PrimitiveType (written from its callers in src/).
namespace UnityEngine
{
    public enum PrimitiveType
    {
        Capsule,
        Cube
    }
}
