/// <summary>
/// 101245 佣兵地牢-领取随机钻石: 回包没有字段 (点开的宝箱索引请求前已记下); 该宝箱记为已领取并播放领取特效
/// </summary>
public class C101245_DungeonGetDiamondSurprise_Back
{
    public static void parseData()
    {
        HKDungeonNetData netData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance();
        // The reply has no fields, so the box recorded in m_getDiamondSurpriseIndex before the
        // request is the one marked claimed.
        netData.m_getDiamondSurpriseIndexList.Add(netData.m_getDiamondSurpriseIndex);
        HKEventSystem.getInstance().DunongeDiamondSurprise(null);
    }
}
