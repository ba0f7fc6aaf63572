// Stand-in for Unity's engine: ObstacleAvoidanceType (written from its callers in src/).
namespace UnityEngine
{
    public enum ObstacleAvoidanceType
    {
        HighQualityObstacleAvoidance = 4
    }
}
