/*
 * Reads the resonance level after the upgrade, the slot index and the mercenary type, in that
 * order, and hands all three to the mercenary data singleton.
 */
using HKNetCore;
public class C101250_MercenResonanceUpLevel_Back
{
    /// <summary>
    /// 佣兵共鸣升级返回
    /// </summary>
    public static void parseData()
    {
        int _currLevelUp = HKNetWorkMessageBack.ReadInt();//升级过后的共鸣等级
        int _index = HKNetWorkMessageBack.ReadInt();//升级的格子
        int _mercenType = HKNetWorkMessageBack.ReadInt();//佣兵类型
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().MercenResonanceUpLevel_Back(_currLevelUp,_index,_mercenType);
    }


}
