/*
 * Loads the VIP state: the recharged amount, a list of VIP level models with their gift items, buy
 * items and prices, then the levels whose gift was claimed and the levels already bought. Every
 * count on the wire is a byte, so each list holds at most 255 entries, and all reads follow the
 * nesting below. Each model goes to the VIP data controller as soon as it is complete.
 */
using UnityEngine;
using HKNetCore;
using System.Collections.Generic;

public class C104101_ViewViewBack
{
    public static void parseData()
    {
        int goldNumber = HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKVIPDataController>.GetInstance().CurrentRechargeValue = goldNumber;

        byte vipModelNumber = HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < vipModelNumber; i++)
        {
            VIPModelInfo vipInfo = new VIPModelInfo();
            vipInfo.vipLevel = HKNetWorkMessageBack.ReadByte();
            string describe = HKNetWorkMessageBack.ReadString();
            // The description lines come from the model's vip_level_desc_i18n split on '#', so
            // "a#b#c" gives three lines.
            if (vipInfo.model != null && !string.IsNullOrEmpty(vipInfo.model.vip_level_desc_i18n))
            {
                string[] contents = vipInfo.model.vip_level_desc_i18n.Split('#');
                if (contents.Length > 0)
                {
                    vipInfo.vipContnets.AddRange(contents);
                }
            }
            byte giftItemNumber = HKNetWorkMessageBack.ReadByte();
            for (int j = 0; j < giftItemNumber; j++)
            {
                VIPItemModelInfo vipItem = new VIPItemModelInfo();
                vipItem.itemModelId = HKNetWorkMessageBack.ReadInt();
                vipItem.itemNumer = HKNetWorkMessageBack.ReadInt();
                vipInfo.giftItems.Add(vipItem);
            }

            byte buyItemNumber = HKNetWorkMessageBack.ReadByte();
            for (int j = 0; j < buyItemNumber; j++)
            {
                VIPItemModelInfo vipItem = new VIPItemModelInfo();
                vipItem.itemModelId = HKNetWorkMessageBack.ReadInt();
                vipItem.itemNumer = HKNetWorkMessageBack.ReadInt();
                vipInfo.buyItems.Add(vipItem);
            }

            vipInfo.showPrice = HKNetWorkMessageBack.ReadInt();
            vipInfo.buyPrice = HKNetWorkMessageBack.ReadInt();
            HKSingletonMonoBehaviour<HKVIPDataController>.GetInstance().AddVipModel(vipInfo);
        }


        //领取过的vip级别
        byte hasGiftVipNumber = HKNetWorkMessageBack.ReadByte();
        // Each of these bytes is a VIP level passed to SethasGift; the next block does the same
        // with SethasBuy.
        for (int i = 0; i < hasGiftVipNumber; i++)
        {
            HKSingletonMonoBehaviour<HKVIPDataController>.GetInstance().SethasGift(HKNetWorkMessageBack.ReadByte());
        }
        


        //充值过的vip级别
        byte hasBuyVipNumber = HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < hasBuyVipNumber; i++)
        {
            HKSingletonMonoBehaviour<HKVIPDataController>.GetInstance().SethasBuy(HKNetWorkMessageBack.ReadByte());
        }

        HKDebug.Log("break = " + HKSingletonMonoBehaviour<HKVIPDataController>.GetInstance());
    }
}
