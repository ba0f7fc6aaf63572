/// <summary>
/// 组队邀请消息，validity 之后失效
/// </summary>
public class HKTeamInviteVo : HKContactVo
{
    public string team_Id;
    public int team_Type;
    public string leader_name;  //队长名字
    public int leader_lv;       //队长等级
    public int leader_gs;       //队长战力
    public string content;
    public string subTitle;
    public float validity;      //失效时间 Time.time
    public bool isFail;         //邀请已失效
    public bool isForbidden;    //已屏蔽
}
