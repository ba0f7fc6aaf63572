// Stand-in for Unity's engine: WWWForm (written from its callers in src/). No fields are added by the callers: it posts empty.
namespace UnityEngine
{
    public class WWWForm
    {
    }
}
