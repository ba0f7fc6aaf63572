/*
 * One chat message as filed by the chat data manager, with the sender's display details copied
 * onto it.
 */
using UnityEngine;

/// <summary>
/// 一条聊天消息
/// </summary>
public class HKChatVo : HKContactVo
{
    public HKSocialDefine.ChatType chatType;
    /// <summary>
    /// In private chats the manager files the message under receive_id when sender_id is the hero's
    /// id.
    /// </summary>
    public int receive_id;                          //接收者ID(私聊)
    public string sender_name;
    public HKSpriteDefine.HKPlayerState sender_job;
    public int sender_level;
    public int vipLevel;
    public string content;
    public HKItemDataL itemData;                    //展示的道具，没有为null
    public string teamId;                           //组队招募的队伍ID
    public int teamType;
    public bool isSystemTip;                        //系统提示(不是玩家发言)
    public float last_time;                         //收到的时间 Time.time
}
