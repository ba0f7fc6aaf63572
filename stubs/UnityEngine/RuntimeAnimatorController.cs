// Stand-in for Unity's engine: RuntimeAnimatorController (written from its callers in src/).
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }
}
