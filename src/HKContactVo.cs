/// <summary>
/// 社交消息的基类：聊天、邮件、组队与公会邀请都按频道放进消息列表和提示队列
/// </summary>
public class HKContactVo
{
    public HKSocialDefine.ChatChannel channel;  //频道
    public int sender_id;                       //发送者ID
    public int mail_id;                         //邮件ID(邮件频道)
    public bool isRead;                         //是否已读
}
