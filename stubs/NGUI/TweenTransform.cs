// Stand-in for NGUI's TweenTransform: moves, turns and scales its object from one transform to another (written from its callers in src/).
using UnityEngine;

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (from == null || to == null)
        {
            return;
        }
        transform.position = from.position * (1f - factor) + to.position * factor;
        transform.rotation = Quaternion.Slerp(from.rotation, to.rotation, factor);
        transform.localScale = from.localScale * (1f - factor) + to.localScale * factor;
    }
}
