/*
 * Decodes per-player profit records for a rift and passes them to
 * HKRiftNetData.SetRiftDetailsTipsPlays. Each record holds job, grade, name and fight value,
 * followed by a byte count of (minutes byte, profit short) pairs that are added to its profitTime
 * collection.
 */
using System.Collections.Generic;
using UnityEngine;


public class C_104008_RiftGetProfit_Back
{
    /// <summary>
    /// 解析
    /// </summary>
    public static void parseData()
    {
        int tempNum = HKNetCore.HKNetWorkMessageBack.ReadByte();

        List<RiftProfitTipsItemModel> riftProfitTipsItemModelList = new List<RiftProfitTipsItemModel>();
        RiftProfitTipsItemModel riftProfitTipsItemModel;
        // costMinutes and profit are declared outside the loops and overwritten for every pair.
        int costMinutes = 0;
        int profit = 0;
        for (int i=0; i != tempNum; i++)
        {
            riftProfitTipsItemModel = new RiftProfitTipsItemModel();
            riftProfitTipsItemModel.job = HKNetCore.HKNetWorkMessageBack.ReadByte();
            riftProfitTipsItemModel.grade = HKNetCore.HKNetWorkMessageBack.ReadShort();// 角色等级
            riftProfitTipsItemModel.MemberName = HKNetCore.HKNetWorkMessageBack.ReadString();
            riftProfitTipsItemModel.fightNum = HKNetCore.HKNetWorkMessageBack.ReadInt(); //战力 
            int timeLength = HKNetCore.HKNetWorkMessageBack.ReadByte();
            // A timeLength of 0 adds nothing to profitTime for that player.
            for(int x = 0; x < timeLength; x++)
            {
                costMinutes =  HKNetCore.HKNetWorkMessageBack.ReadByte();// 花费时间 分钟
                profit = HKNetCore.HKNetWorkMessageBack.ReadShort();//利润
                // The minutes act as the key: pairs (5, 120) and (10, 300) add two entries, keyed
                // 5 and 10.
                riftProfitTipsItemModel.profitTime.Add(costMinutes, profit);
            }
            riftProfitTipsItemModelList.Add(riftProfitTipsItemModel);
        }

        
       
    
       
        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().SetRiftDetailsTipsPlays(riftProfitTipsItemModelList);
    }
}
