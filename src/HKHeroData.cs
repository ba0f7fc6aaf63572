/// <summary>
/// Hero-only fields layered on the shared player data.
/// </summary>
public class HKHeroData : HKPlayerData
{
    /// <summary>
    /// 头像资源Id(暂时仅用于玩家判断)
    /// </summary>
    public int iconId;

    /// <summary>
    /// 当前经验 
    /// </summary>
    public int currentExp;

    /// <summary>
    /// 当前等级升级需要经验
    /// </summary>
    public int LvMaxExp;

    /// <summary>
    /// 玩家称号Id
    /// </summary>
    public int playerTitle;

    /// <summary>
    /// 当前玩家武神Id
    /// </summary>
    public int weaponId;

    /// <summary>
    /// 是否是第一次进游戏，关闭掉记录数据（1表示是第一次登录游戏，0表示非第一次登录游戏）
    /// </summary>
    public int isLastLogin;

    /// <summary>
    /// 创建人物时间戳（结束新手指引一段时间后需要用该时间戳进行统计）
    /// </summary>
    public long createTime;
}
