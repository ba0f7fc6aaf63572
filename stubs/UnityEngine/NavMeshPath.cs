// Stand-in for Unity's engine: NavMeshPath (written from its callers in src/).
namespace UnityEngine
{
    public class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
    }
}
