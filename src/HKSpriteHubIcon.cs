/*
 * Drives a clickable icon over a sprite's head. Init picks the icon name and hides the icon.
 * AddEvent stores a click callback and shows it, RemoveEvent clears the callback and hides it, and
 * Stop only hides it. Each show or hide also calls ShowFunIcon with the opposite flag, so a
 * listener on OnChangeNpcFunIcon can toggle a separate function icon.
 */
using UnityEngine;
using System;

/// <summary>
/// NPC头顶动态Icon
/// </summary>
public class HKSpriteHubIcon : MonoBehaviour
{
    public UISprite IconUiLabel;
    HKSpriteL ownerSprite;

    GameObject ownerGameobject;

    Action onClick;

    public delegate void OnChangeNpcFunIconDelegate(HKSpriteL _spritel , bool b);
    /// <summary>
    /// Receives the owner sprite and whether the function icon should show; nothing is called while
    /// unset.
    /// </summary>
    public OnChangeNpcFunIconDelegate OnChangeNpcFunIcon;

    /// <summary>
    /// 初始化头顶动态Icon
    /// </summary>
    public void Init(GameObject _ownerGameObject, string _iconName)
    {
        ownerGameobject = _ownerGameObject;
        IconUiLabel.spriteName = _iconName;
        gameObject.SetActive(false);
    }



    /// <summary>
    /// 停止头顶动态Icon
    /// </summary>
    public void Stop()
    {
        gameObject.SetActive(false);
        ShowFunIcon(true);
    }

    /// <summary>
    /// 初始化头顶动态Icon
    /// </summary>
    public void Init(HKSpriteL _spritel)
    {
        // Stays empty unless the sprite is an NPC or the world boss scene is running.
        string _iconName = string.Empty;
        if (_spritel is HKNpcL)
        {
            _iconName = "UI_Icon_Dialog";
        }
        else if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_WorldBoss01" && _spritel is HKSpriteL)
        {
            _iconName = "UI_Icon_Resurgence";
        }

        Init(_spritel.gameObject, _iconName);
        // Set after the inner Init, which stores only the GameObject; it stays null if only the
        // two-argument Init was used.
        ownerSprite = _spritel;
    }

    /// <summary>
    /// 激活头顶动态Icon
    /// </summary>
    public void AddEvent(Action _onClick)
    {
        onClick = _onClick;
        gameObject.SetActive(true);
        ShowFunIcon(false);
    }


    /// <summary>
    /// Called by NGUI's click message; clicks do nothing until AddEvent supplies a callback.
    /// </summary>
    void OnClick()
    {
        if (onClick != null)
        {
            HKDebug.Log("NPC头顶事件被点击了", "g", "HKDEBUG");
            onClick();
        }
    }

    /// <summary> 
    /// 移除头顶动态Icon
    /// </summary>
    public void RemoveEvent()
    {
        if (onClick != null)
        {
            onClick = null;
        }
        gameObject.SetActive(false);
        ShowFunIcon(true);
    }

    /// <summary>
    /// Uniform scale, e.g. 1.5 gives (1.5, 1.5, 1.5); ToNormal resets it to one.
    /// </summary>
    public void ToLarge(float _radio)
    {
        transform.localScale = Vector3.one * _radio;
    }

    public void ToNormal()
    {
        transform.localScale = Vector3.one;
    }

    public void ShowFunIcon(bool b)
    {
        if (OnChangeNpcFunIcon != null)
        {
            OnChangeNpcFunIcon(ownerSprite,b);
        }
    }

}
