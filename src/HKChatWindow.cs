using UnityEngine;

/// <summary>
/// 聊天窗口：左边联系人/频道列表(contactsUI)，右边聊天区；itemTipContainer 放聊天中展示的道具提示
/// </summary>
public class HKChatWindow : HKUIWindowBase
{
    public HKContactsUI contactsUI;
    public Transform itemTipContainer;

    public override void OnOpen()
    {
        base.OnOpen();
        contactsUI.Realign();
    }
}
