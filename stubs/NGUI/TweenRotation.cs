// Stand-in for NGUI's TweenRotation: tweens its object's local rotation between two sets of Euler angles (written from its callers in src/).
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = Begin<TweenRotation>(go, duration);
        comp.from = comp.value.eulerAngles;
        comp.to = rot.eulerAngles;
        comp.EndIfInstant();
        return comp;
    }
}
