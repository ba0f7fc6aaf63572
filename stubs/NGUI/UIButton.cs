// Stand-in for NGUI's UIButton: a clickable button running its onClick list, with a sprite and colour per state (written from its callers in src/).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
    string mNormalSprite;
    bool mIsEnabled = true;

    UISprite sprite
    {
        get { return target.GetComponent<UISprite>(); }
    }

    // The target sprite's name when first asked, unless set; setting it shows it in the normal state.
    public string normalSprite
    {
        get
        {
            if (mNormalSprite == null && sprite != null)
            {
                mNormalSprite = sprite.spriteName;
            }
            return mNormalSprite;
        }
        set
        {
            mNormalSprite = value;
            if (mState == State.Normal && sprite != null)
            {
                sprite.spriteName = value;
            }
        }
    }

    // Clickable while enabled and while its collider, if it has one, is on.
    public bool isEnabled
    {
        get
        {
            if (!enabled || !mIsEnabled)
            {
                return false;
            }
            Collider2D c2 = GetComponent<Collider2D>();
            Collider c = GetComponent<Collider>();
            return (c2 == null || c2.enabled) && (c == null || c.enabled);
        }
        set
        {
            mIsEnabled = value;
            Collider2D c2 = GetComponent<Collider2D>();
            Collider c = GetComponent<Collider>();
            if (c2 != null)
            {
                c2.enabled = value;
            }
            if (c != null)
            {
                c.enabled = value;
            }
            SetState(value ? State.Normal : State.Disabled, true);
        }
    }

    public override void SetState(State state, bool instant)
    {
        string name = state == State.Hover ? hoverSprite : state == State.Pressed ? pressedSprite : state == State.Disabled ? disabledSprite : normalSprite;
        base.SetState(state, instant);
        if (!string.IsNullOrEmpty(name) && sprite != null)
        {
            sprite.spriteName = name;
        }
    }

    protected virtual void OnClick()
    {
        if (!isEnabled)
        {
            return;
        }
        UIButton before = current;
        current = this;
        EventDelegate.Execute(onClick);
        current = before;
    }
}
