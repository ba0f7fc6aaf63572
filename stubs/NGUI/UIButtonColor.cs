// Stand-in for NGUI's UIButtonColor: gives its target widget the colour of the button's state (written from its callers in src/).
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public GameObject tweenTarget;
    public Color hover = Color.white;
    public Color pressed = Color.gray;
    public Color disabledColor = Color.gray;
    protected State mState;
    bool mHasDefault;
    Color mDefault;

    protected GameObject target
    {
        get { return tweenTarget != null ? tweenTarget : gameObject; }
    }

    // The target widget's colour when first asked, unless set.
    public Color defaultColor
    {
        get
        {
            if (!mHasDefault)
            {
                UIWidget w = target.GetComponent<UIWidget>();
                mDefault = w != null ? w.color : Color.white;
                mHasDefault = true;
            }
            return mDefault;
        }
        set
        {
            mDefault = value;
            mHasDefault = true;
        }
    }

    protected virtual void Awake()
    {
        if (tweenTarget == null)
        {
            tweenTarget = gameObject;
        }
    }

    /// <summary>
    /// This stub ignores instant and sets the widget's colour at once, with no tween, whereas
    /// NGUI's UIButtonColor tweens the colour over its duration unless instant is set.
    /// </summary>
    public virtual void SetState(State state, bool instant)
    {
        Color c = state == State.Hover ? hover : state == State.Pressed ? pressed : state == State.Disabled ? disabledColor : defaultColor;
        mState = state;
        UIWidget w = target.GetComponent<UIWidget>();
        if (w != null)
        {
            w.color = c;
        }
    }

    public void UpdateColor(bool instant)
    {
        SetState(mState, instant);
    }
}
