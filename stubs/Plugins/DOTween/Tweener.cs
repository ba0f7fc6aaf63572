// Stand-in for the DOTween plugin: Tweener, a tween of one value (written from its callers in src/).
namespace DG.Tweening
{
    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration) : base(target, duration)
        {
        }
    }
}
