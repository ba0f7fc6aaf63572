// Stand-in for Unity's engine: NavMeshObstacle (written from its callers in src/). Its settings are kept; there is no mesh to carve.
namespace UnityEngine
{
    public class NavMeshObstacle : Behaviour
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool carving { get; set; }
        public float carvingMoveThreshold { get; set; } = 0.1f;
    }
}
