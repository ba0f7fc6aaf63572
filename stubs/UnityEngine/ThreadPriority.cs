// Stand-in for Unity's engine: ThreadPriority (written from its callers in src/), the priority a WWW loads with.
namespace UnityEngine
{
    public enum ThreadPriority
    {
        Low = 0,
        Normal = 2
    }
}
