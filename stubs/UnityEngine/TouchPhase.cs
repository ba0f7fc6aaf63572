// Stand-in for Unity's engine: TouchPhase (written from its callers in src/).
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }
}
