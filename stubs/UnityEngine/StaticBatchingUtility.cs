// Stand-in for Unity's engine: StaticBatchingUtility (written from its callers in src/). Batching only speeds up drawing, and
// nothing is drawn: the objects are left as they are.
namespace UnityEngine
{
    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject[] gos, GameObject staticBatchRoot)
        {
        }
    }
}
