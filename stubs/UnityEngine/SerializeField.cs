// Stand-in for Unity's engine: the SerializeField attribute (written from its callers in src/).
namespace UnityEngine
{
    public sealed class SerializeField : System.Attribute
    {
    }
}
