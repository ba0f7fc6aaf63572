/*
 * Stores the remaining count and the diamond cost of the next purchase on the current map. The map
 * must already exist, because it is used without a null check.
 */
using UnityEngine;
using HKNetCore;

public class C101605_QueRomitBuyDiceNumBack
{
    public static void parseData()
    {
        byte _remainingBuyNumberTimes = HKNetWorkMessageBack.ReadByte();//剩余的购买次数
        short _nextDiamond = HKNetWorkMessageBack.ReadShort();//下一次购买所需要的钻石

        HKDebug.LogBlue("骰子买好了，现有："+ _remainingBuyNumberTimes + "步，下一次需要钻石："+ _nextDiamond);
        QueRomitMapInfo _map = HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map;
        _map.RemainingNumber = _remainingBuyNumberTimes;
        _map.NextDiamond = _nextDiamond;
    }
}
