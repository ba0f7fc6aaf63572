// Stand-in for NGUI's TweenColor: tweens the colour of the widget on its object (written from its callers in src/).
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null)
        {
            w.color = from * (1f - factor) + to * factor;
        }
    }
}
