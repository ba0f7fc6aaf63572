using HKNetCore;

/// <summary>
/// 103601 成长基金初始化: the growth fund (GrowupFundVo, read in its field order); also the
/// reply to ReqBuyGrowupFund. An open activity window is refreshed.
/// </summary>
public class C103601_GrowupFund_Init
{
    public static void parseData()
    {
        GrowupFundVo vo = new GrowupFundVo();
        vo.id = HKNetWorkMessageBack.ReadByte();
        vo.vip_lv = HKNetWorkMessageBack.ReadByte();
        vo.diamond = HKNetWorkMessageBack.ReadInt();
        vo.desc = HKNetWorkMessageBack.ReadString();
        vo.buy_desc = HKNetWorkMessageBack.ReadString();
        vo.percentage = HKNetWorkMessageBack.ReadByte();
        HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().growupFund = vo;
        HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().RefreshData();
    }
}
