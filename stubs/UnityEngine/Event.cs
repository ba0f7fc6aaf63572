// Stand-in for Unity's engine: Event, the GUI event being handled (written from its callers in src/). With no input device the
// only events are repaints.
namespace UnityEngine
{
    public class Event
    {
        private static readonly Event _repaint = new Event { type = EventType.Repaint };

        public EventType type { get; private set; }

        public static Event current
        {
            get { return _repaint; }
        }
    }
}
