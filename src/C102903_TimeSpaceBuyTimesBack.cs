/*
 * Handles a purchase of extra entry times. All four values are read first, the entry and purchase
 * counts are updated only when the result is true, and the window and the city check are refreshed
 * either way.
 */
using UnityEngine;
using HKNetCore;
/// <summary>
/// 购买次数返回
/// </summary>
public class C102903_TimeSpaceBuyTimesBack
{
    public static void parseData()
    {
        bool _result = HKNetWorkMessageBack.ReadBool();
        int _rtimes = HKNetWorkMessageBack.ReadInt();
        int _rbuyTimes = HKNetWorkMessageBack.ReadInt();
        int _useDiamd = HKNetWorkMessageBack.ReadInt();
        // On failure, the stored counts keep their previous values.
        if (_result)
        {
            HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().Data.EnterTimes = _rtimes;
            HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().Data.BuyLimitTimes = _rbuyTimes;
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().UpdateWindow(HKUIDefine.WindowType.WorldBossWindow);
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckWolrdBoss();
        HKWorldBossManager.Log("购买次数:" + _result + "剩余次数:" + _rtimes + "剩余购买次数:" + _rbuyTimes);
    }
}
