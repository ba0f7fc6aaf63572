// Stand-in for Unity's engine: the HideInInspector attribute (written from its callers in src/).
namespace UnityEngine
{
    public sealed class HideInInspector : System.Attribute
    {
    }
}
