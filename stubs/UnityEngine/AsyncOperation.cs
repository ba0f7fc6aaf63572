// Stand-in for Unity's engine: AsyncOperation, a coroutine waits until isDone (written from its callers in src/).
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
