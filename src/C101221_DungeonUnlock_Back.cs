using HKNetCore;

/// <summary>
/// 101221 佣兵地牢-解锁: 回包 b 地牢等级; 等级大于0即已开启, 开启后传送进地牢(事件1048)
/// </summary>
public class C101221_DungeonUnlock_Back
{
    public static void parseData()
    {
        HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonBaseData.m_dungeonLevel = HKNetWorkMessageBack.ReadByte();
        HKEventSystem.getInstance().broadcastEvent(1048, null);
    }
}
