// Stand-in for Unity's engine: NavMeshPathStatus (written from its callers in src/).
namespace UnityEngine
{
    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathInvalid = 2
    }
}
