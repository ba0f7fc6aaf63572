// Stand-in for Unity's engine: GUILayoutOption (written from its callers in src/).
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
    }
}
