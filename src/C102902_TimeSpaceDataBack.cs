/*
 * Fills a new world boss data object from the reply, installs it with SetNewInfo, then rechecks
 * the city entry. The fields are read in this order: today's boss, the next day's boss, entry
 * times, purchase limit, drops string and the next diamond cost.
 */
using UnityEngine;
using HKNetCore;
using HKWorldBossDefine;
/// <summary>
/// 控制界面的返回
/// </summary>
public class C102902_TimeSpaceDataBack
{
    public static void parseData()
    {
        HKWorldBossData _data = new HKWorldBossData();
        _data.TodayBossId = HKNetWorkMessageBack.ReadInt();
        HKWorldBossManager.Log("今天的BOSSID：" + _data.TodayBossId);
        _data.NextdayBossId = HKNetWorkMessageBack.ReadInt();
        _data.EnterTimes = HKNetWorkMessageBack.ReadInt();
        _data.BuyLimitTimes = HKNetWorkMessageBack.ReadInt();
        string _drops = HKNetWorkMessageBack.ReadString();
        // Drops are separated by '#', and each is written as id:count with only the id kept. For
        // example, "1001:2#1002:1" gives ids 1001 and 1002. A group that fails to parse is logged
        // and skipped.
        string[] _items = _drops.Split('#');
        foreach (string item in _items)
        {
            int _id;
            string[] tempList = item.Split(':');
            if (int.TryParse(tempList[0], out _id))
            {
                _data.DropsItems.Add(_id);
                HKWorldBossManager.Log("掉落物品：" + _id);
            }
            else
            {
                HKWorldBossManager.Error("错误的掉落物解析，字符串：" + _drops + ". 错误组:" + item);
            }
        }

        _data.NextNeedDamon = HKNetWorkMessageBack.ReadInt();
        HKWorldBossManager.Log("下次购买钻石所需要的数量：" + _data.NextNeedDamon);
        HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().SetNewInfo(_data);

        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckWolrdBoss();
    }
}
