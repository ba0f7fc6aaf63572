// Stand-in for Unity's engine: SendMessageOptions (written from its callers in src/).
namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
