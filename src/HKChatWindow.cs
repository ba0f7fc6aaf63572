/*
 * Chat window shell: opening it rebuilds the contact list through Realign, and the close button
 * asks the main city window to close chat.
 */
using UnityEngine;

/// <summary>
/// 聊天窗口：左边联系人/频道列表(contactsUI)，右边聊天区；itemTipContainer 放聊天中展示的道具提示；closeBtn 由主城界面关闭聊天界面
/// </summary>
public class HKChatWindow : HKUIWindowBase
{
    public HKContactsUI contactsUI;
    public Transform itemTipContainer;
    public UIButton closeBtn;

    private void Awake()
    {
        // Registered in Awake, so closeBtn must be assigned before the object first activates.
        EventDelegate.Add(closeBtn.onClick, () => HKUIManager.GetInstance().GetWindow<HKCityMainWindowLayer>(HKUIDefine.WindowType.MainCity, false).CloseChatWindow());
    }

    public override void OnOpen()
    {
        base.OnOpen();
        contactsUI.Realign();
    }
}
