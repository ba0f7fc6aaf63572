// Stand-in for Unity's engine: PrimitiveType (written from its callers in src/).
namespace UnityEngine
{
    public enum PrimitiveType
    {
        Sphere,
        Capsule,
        Cylinder,
        Cube
    }
}
