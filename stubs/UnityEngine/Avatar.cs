// Stand-in for Unity's engine: Avatar (written from its callers in src/).
namespace UnityEngine
{
    public class Avatar : Object
    {
    }
}
