/*
 * Reads a skip result made of the round reached and a list of item id and count pairs, stores both
 * on HKShiLianManager, then shows the skip display in the trial scene.
 */
using System.Collections.Generic;
using HKNetCore;
public class C_101504_ShiLianSkipGroup
{
    public static void parseData()
    {
        // The same value becomes both skipRound and round on the manager.
        int currRound = HKNetWorkMessageBack.ReadByte();
        //跳过波数
        int countyType = HKNetWorkMessageBack.ReadByte();
        //物品种类数量
        Dictionary<int, int> skipReward = new Dictionary<int, int>();
        int itemId;
        int itemCount;
        for (int i = 0; i < countyType; i++)
        {
            itemId = HKNetWorkMessageBack.ReadInt();
            itemCount = HKNetWorkMessageBack.ReadInt();
            // Dictionary.Add throws if the message repeats an item id.
            skipReward.Add(itemId, itemCount);
        }
        HKDebug.Log(string.Format("试炼之地：自动跳过日志：波数：{0},奖励物品数量：{1}", skipReward, countyType), "g");
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().skipRound = currRound;
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().round = currRound;
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().skipReward.Clear();
        // The manager's old dictionary is emptied and then replaced by the newly built one.
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().skipReward = skipReward;
        HKScene_ShiLianZhiDi.ShowSkip();
    }
}
