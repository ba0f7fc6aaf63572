// Stand-in for NGUI's UIBasicSprite: a widget's sprite draw type and fill amount (written from its callers in src/).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled }

    public Type type = Type.Simple;
    float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}
