// Stand-in for NGUI's UIProgressBar: a value from 0 to 1 whose changes run the onChange list (written from its callers in src/).
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public UIWidget foregroundWidget;
    public UIWidget backgroundWidget;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float mValue = 1f;

    // A filled foreground sprite shows the value as its fill amount.
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue)
            {
                return;
            }
            mValue = v;
            UIBasicSprite fill = foregroundWidget as UIBasicSprite;
            if (fill != null && fill.type == UIBasicSprite.Type.Filled)
            {
                fill.fillAmount = v;
            }
            UIProgressBar before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }
}
