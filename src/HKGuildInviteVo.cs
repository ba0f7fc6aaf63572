/// <summary>
/// 公会邀请消息
/// </summary>
public class HKGuildInviteVo : HKContactVo
{
    public int guildId;
    public string guildName;
    public string sendInviteHeroName;   //邀请者名字
    public int sendInviteHeroLv;        //邀请者等级
    public int sendInviteHeroGs;        //邀请者战力
    public string content;
    public string subTitle;
    public bool isFail;                 //邀请已失效
    public bool isForbidden;            //已屏蔽
}
