// Stand-in for the DOTween plugin: AxisConstraint, the axis that DOLookAt may keep (written from its callers in src/).
namespace DG.Tweening
{
    public enum AxisConstraint
    {
        None
    }
}
