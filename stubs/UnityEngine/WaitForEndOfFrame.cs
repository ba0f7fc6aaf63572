// Stand-in for Unity's engine: WaitForEndOfFrame, a coroutine's wait until the frame's end (written from its callers in src/).
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
