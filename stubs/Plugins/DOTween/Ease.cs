// Stand-in for the DOTween plugin: Ease, the easing curves (written from its callers in src/).
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        InOutCubic,
        OutQuart
    }
}
