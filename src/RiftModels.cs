using System.Collections.Generic;

/// <summary>
/// Plain data holder for one crystal; x, y and z together give its world position.
/// </summary>
public class RiftAddCrystalModel
{
    /// <summary>
    /// 传送门id
    /// </summary>
    public int id;
    /// <summary>
    /// 水晶怪物ID
    /// </summary>
    public int monsterId;
    /// <summary>
    /// 水晶当前血量
    /// </summary>
    public int currHP;
    /// <summary>
    /// x坐标
    /// </summary>
    public float x;
    /// <summary>
    /// y坐标
    /// </summary>
    public float y;
    /// <summary>
    /// z坐标
    /// </summary>
    public float z;



}


/// <summary>
/// One row of the rift list; difficulty is an ID into the difficulty table, not a level number.
/// </summary>
public class RiftListItemModel
{

    /// <summary>
    /// 副本表ID
    /// </summary>
    public int id;
    /// <summary>
    /// 难度表ID
    /// </summary>
    public int difficulty;

    /// <summary>
    /// 队伍防守队员数量
    /// </summary>
    public int defenseNum;
    /// <summary>
    /// 队伍进攻队员数量
    /// </summary>
    public int dekaronNum;

    /// <summary>
    /// 队伍总数
    /// </summary>
    public int number;
    /// <summary>
    /// 队伍状态
    /// </summary>
    public int status;

	/// <summary>
	///剩余时间 
	/// </summary>
	public int lastTime;
}
/// <summary>
/// 奖励数据显示item数据
/// </summary>
public class RiftProfitTipsItemModel
{
    /// <summary>
    /// 成员ID
    /// </summary>
    public int id;

    /// <summary>
    /// 职业ID
    /// </summary>
    public int job;
    /// <summary>
    /// 成员名称
    /// </summary>
    public string MemberName;
    /// <summary>
    /// 成员等级
    /// </summary>
    public int grade;
    /// <summary>
    /// 战斗力
    /// </summary>
    public int fightNum;

    /// <summary>
    /// Created empty so readers can add to or look up entries without a null check.
    /// </summary>
    public Dictionary<int, int> profitTime = new Dictionary<int,int>();

}
