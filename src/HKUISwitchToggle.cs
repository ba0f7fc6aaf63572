/*
 * Two-sprite on/off switch with an optional label. OnClick flips State, runs ChangeEvent, and then
 * shows one sprite and picks the label text from State.
 */
using System;
using UnityEngine;

public class HKUISwitchToggle : MonoBehaviour
{
    /// <summary>
    /// 开启状态的时候，对应的图标显示
    /// </summary>
    public UISprite OpenUiSprite;
    /// <summary>
    /// 关闭状态时候，对应的图标显示
    /// </summary>
    public UISprite CloseUiSprite;

    /// <summary>
    /// 开启的时候的描述
    /// </summary>
    public String OpenStr;
    /// <summary>
    /// 关闭的时候采用的描述
    /// </summary>
    public String CloseStr;
    /// <summary>
    /// 对应的UI文字
    /// </summary>
    public UILabel Str;

    public bool State;

    public EventDelegate ChangeEvent;

    /// <summary>
    /// 点击事件
    /// </summary>
    void OnClick()
    {
        State = !State;
        // ChangeEvent runs before the sprites are updated, so a listener sees the new State while
        // the old sprite is still showing. ChangeEvent must be assigned.
        ChangeEvent.Execute();
        OpenUiSprite.enabled = State;
        CloseUiSprite.enabled = !State;
        SetLabel();
    }
    public void SetState(bool _state)
    {
        State = !_state;
        OpenUiSprite.enabled = State;
        CloseUiSprite.enabled = !State;
        SetLabel();
    }

    /// <summary>
    /// Str is optional, and nothing happens when it is unassigned.
    /// </summary>
    private void SetLabel()
    {
        if (Str != null)
        {
            if (State)
            {
                Str.text = OpenStr;
            }
            else
            {
                Str.text = CloseStr;
            }
        }

    }
}
