/*
 * Stores the dungeon's diamond box count from the reply, refreshes the boxes through the event
 * system, then updates the main city's dungeon red dot when that manager exists.
 */
using HKNetCore;

/// <summary>
/// 101246 佣兵地牢-产出随机钻石: 回包 b 地牢中钻石宝箱的数量; 刷新宝箱和主城地牢红点
/// </summary>
public class C101246_DungeonDiamondSurprise_Back
{
    public static void parseData()
    {
        HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDiamondSurpriseCount = HKNetWorkMessageBack.ReadByte();
        HKEventSystem.getInstance().DunongeDiamondSurprise(null);
        if (HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance() != null)
        {
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().UpdateDungeonRedPoint();
        }
    }
}
