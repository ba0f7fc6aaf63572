// Stand-in for NGUI's UIPlayTween: plays the tweens on a target object (written from its callers in src/).
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;

    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        foreach (UITweener tw in go.GetComponents<UITweener>())
        {
            tw.Play(forward);
        }
    }
}
