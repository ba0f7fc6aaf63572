/*
 * One entry in the contact list. SetData stores the contact and shows the player's name for
 * private chats or the channel name otherwise. Clicks are passed to onItemClick, which the list
 * sets to its selection handler.
 */
using UnityEngine;

/// <summary>
/// 聊天窗口联系人列表的一项(频道或私聊玩家)，有新消息且未选中时显示红点
/// </summary>
public class HKContactItem : MonoBehaviour
{
    public UILabel nameLabel;
    public GameObject tipGo;
    public HKContactsData data;
    public System.Action<HKContactItem> onItemClick;

    public void SetData(HKContactsData _data)
    {
        data = _data;
        if (nameLabel != null)
        {
            nameLabel.text = data.channel == HKSocialDefine.ChatChannel.Private ? data.player_name : HKSocialDefine.GetChannelName(data.channel);
        }
    }

    public void ShowTip(bool _show)
    {
        if (tipGo != null)
        {
            tipGo.SetActive(_show);
        }
    }

    /// <summary>
    /// NGUI sends OnClick to this object when its collider is clicked.
    /// </summary>
    void OnClick()
    {
        if (onItemClick != null)
        {
            onItemClick(this);
        }
    }
}
