// Stand-in for Unity's engine: YieldInstruction, the base of what a coroutine can wait on (written from its callers in src/).
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
