// Stand-in for Unity's engine: WaitForSeconds, a coroutine's wait in scaled time (written from its callers in src/).
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }
}
