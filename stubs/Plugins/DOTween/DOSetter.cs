// Stand-in for the DOTween plugin: DOSetter, the setter that DOTween.To drives (written from its callers in src/).
namespace DG.Tweening
{
    public delegate void DOSetter<in T>(T pNewValue);
}
