// Stand-in for Unity's engine: AnimationClip (written from its callers in src/).
namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }
}
