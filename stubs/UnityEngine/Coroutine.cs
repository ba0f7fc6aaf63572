// Stand-in for Unity's engine: Coroutine, a routine run by the player loop (written from its callers in src/).
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal string m_methodName;
        internal object m_wait;
        internal float m_resumeAt;
        internal int m_frame;
        internal bool m_done;
        internal Coroutine m_waiter;
    }
}
