/*
 * Sets up one entry showing an icon, a name, some text and an optional click action. The icon's
 * atlas is found by searching the atlas array for the sprite name, and when several atlases
 * contain it the last one wins. With an action, the close tip is hidden and "0" is prefixed to the
 * object name. Without one, the button is hidden and "1" is prefixed, and the prefix is added
 * again on every call.
 */
using UnityEngine;
using System;

public class HKUIItemToUnitPre : MonoBehaviour {

    public UISprite Icon;
    public UILabel NameLabel;
    public UILabel TextLabel;
    public UIButton toButton;
    public UILabel CloseTip;

    public UIAtlas[] atlas;

    Action onClick;

    public void UpdateInfo(string _iconName, string _name, string _text, Action _onClick)
    {
        if (Icon != null)
        {
            Icon.spriteName = _iconName;
            foreach (UIAtlas item in atlas)
            {
                UISpriteData temp= item.GetSprite(_iconName);
                if (temp!=null)
                {
                    Icon.atlas = item;
                }
            }
        }
        if (NameLabel!=null)
        {
            NameLabel.text = _name;     
        }

        if (TextLabel!=null)
        {
            TextLabel.text = _text;
        }

        if (_onClick!=null)
        {
            onClick = _onClick;
            if (CloseTip != null)
            {
                CloseTip.gameObject.SetActive(false);
            }
            gameObject.name = "0"+gameObject.name;
        }
        else
        {
            if (toButton!= null)
            {
                toButton.gameObject.SetActive(false);
            }
            gameObject.name = "1" + gameObject.name;
        }
    }

    /// <summary>
    /// Invoked by NGUI's OnClick message on this object, and it does nothing when no action has
    /// been stored.
    /// </summary>
    void OnClick()
    {
        if (onClick!=null)
        {
            onClick();
        }
    }
}
