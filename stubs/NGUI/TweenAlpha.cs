// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget or panel on its object, else of the first one below it (written from its callers in src/).
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    UIRect mRect;

    UIRect rect
    {
        get
        {
            if (mRect == null)
            {
                mRect = GetComponent<UIRect>();
                if (mRect == null)
                {
                    mRect = GetComponentInChildren<UIRect>();
                }
            }
            return mRect;
        }
    }

    public float value
    {
        get { return rect != null ? rect.alpha : 1f; }
        set
        {
            if (rect != null)
            {
                rect.alpha = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        comp.EndIfInstant();
        return comp;
    }
}
