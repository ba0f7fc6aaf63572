// Stand-in for Unity's engine: Animation (written from its callers in src/). Keeps which clip plays; moves nothing.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        private string _playing;

        public WrapMode wrapMode { get; set; }

        public bool Play()
        {
            return Play("");
        }

        public bool Play(string animation)
        {
            _playing = animation;
            return true;
        }

        public void Stop()
        {
            _playing = null;
        }
    }
}
