/*
 * Stores the reply's byte as the player's own dungeon level, then raises the upgrade-success event
 * so listeners can refresh.
 */
using HKNetCore;

/// <summary>
/// 101222 佣兵地牢-升级: 回包 b 新的地牢等级, 刷新升级界面和红点
/// </summary>
public class C101222_DungeonUpgrade_Back
{
    public static void parseData()
    {
        HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonBaseData.m_dungeonLevel = HKNetWorkMessageBack.ReadByte();
        HKEventSystem.getInstance().DungeonUpgradeSuccess(null);
    }
}
