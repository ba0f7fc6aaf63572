/// <summary>
/// 佣兵列表的来源 (HKMercenListManager.comeFrome)
/// </summary>
public class HKMercenEnum
{
    public enum ComeFrom
    {
        DETAIL_INFO = 1,    //详情
        UPGRADE = 2,        //升级
        TUNSHI_MERCEN = 3,  //吞噬
        GOFIGTH = 4,        //出战
        UPSTAR = 5,         //升星
        RONGHE = 6,         //融合
    }

    public enum HKMercenListFrom
    {
        MercenQualityUpgradeLeft = 7,   //进阶左边
        MercenQualityUpgradeRight = 8,  //进阶右边
    }
}
