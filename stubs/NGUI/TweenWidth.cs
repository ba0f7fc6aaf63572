// Stand-in for NGUI's TweenWidth: tweens the width of the widget on its object (written from its callers in src/).
using UnityEngine;

public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null)
        {
            w.width = Mathf.RoundToInt(from * (1f - factor) + to * factor);
        }
    }

    public static TweenWidth Begin(UIWidget widget, float duration, int width)
    {
        TweenWidth comp = Begin<TweenWidth>(widget.gameObject, duration);
        comp.from = widget.width;
        comp.to = width;
        comp.EndIfInstant();
        return comp;
    }
}
