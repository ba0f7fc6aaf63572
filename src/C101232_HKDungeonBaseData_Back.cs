/*
 * Reads the player's own dungeon level, power and idle gold into the shared dungeon data in reply
 * order, then has the main city refresh its dungeon red dot if that manager exists.
 */
using HKNetCore;

/// <summary>
/// 101232 佣兵地牢-基础数据: 回包 b 地牢等级, i 战力, i 闲置金币; 刷新主城地牢红点
/// </summary>
public class C101232_HKDungeonBaseData_Back
{
    public static void parseData()
    {
        HKDungeonBaseData baseData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonBaseData;
        baseData.m_dungeonLevel = HKNetWorkMessageBack.ReadByte();
        baseData.m_powerValue = HKNetWorkMessageBack.ReadInt();
        baseData.m_coinCount = HKNetWorkMessageBack.ReadInt();
        if (HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance() != null)
        {
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().UpdateDungeonRedPoint();
        }
    }
}
