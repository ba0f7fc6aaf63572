// Stand-in for Unity's engine: the ExecuteInEditMode attribute (written from its callers in src/).
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : System.Attribute
    {
    }
}
