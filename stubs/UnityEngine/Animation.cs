// Stand-in for Unity's engine: Animation (written from its callers in src/). Plays nothing.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public WrapMode wrapMode { get; set; }

        public bool Play()
        {
            return true;
        }

        public bool Play(string animation)
        {
            return true;
        }

        public void Stop()
        {
        }
    }
}
