// Stand-in for Unity's engine: EventType, the kind of a GUI event (written from its callers in src/).
namespace UnityEngine
{
    public enum EventType
    {
        Repaint = 7
    }
}
