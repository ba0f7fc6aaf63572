// Stand-in for the DOTween plugin: TweenCallback, a tween's completion callback (written from its callers in src/).
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
