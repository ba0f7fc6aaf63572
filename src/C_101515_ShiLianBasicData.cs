/*
 * Loads the player's trial-ground summary: the first-entry flag, the entered and bought counts,
 * the best record per level and the mercenary ids. It then refreshes the city tip and the
 * buy-times view.
 */
using HKNetCore;
public class C_101515_ShiLianBasicData
{
    public static void parseData()
    {
        //是否是第一次进入试炼之地
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().isFirstEnter = (HKNetWorkMessageBack.ReadByte() == 0 ? true : false);
        HKDebug.Log(string.Format("是否是第一次进入试炼之地：{0}",HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().isFirstEnter),"g");
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().Data.HasEnterTimes = HKNetWorkMessageBack.ReadByte();
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().Data.HasBuytimes = HKNetWorkMessageBack.ReadByte();
        // Levels 1 to 3 are read in order and cast to ShiLianLv as keys, so three shorts follow
        // the two count bytes.
        for (int i = 1; i < 4; i++)
        {
            HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().Data.LvData[(HKShiLianDefine.ShiLianLv)i].MaxRecord = HKNetWorkMessageBack.ReadShort();
        }


        //佣兵id
        for (int i = 1; i < 4; i++)
        {
            // Three mercenary ids follow, each stored with its slot index, 1 to 3.
            HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().UpdateShiLianMercenIndex(HKNetWorkMessageBack.ReadInt(), i);

        }
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ShilianShowTips();
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().BuyEnterTimes_Back();
    }
}
