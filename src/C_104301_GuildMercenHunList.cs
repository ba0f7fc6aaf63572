/*
 * Loads the guild mercenary recruit list. It reads the donation cooldown time and the fatigue
 * number, then one model per entry. It then passes the list, the cooldown and the fatigue value to
 * their holders, in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using HKNetCore;

public class C_104301_GuildMercenHunList
{
    /** 接收20301公会招募列表 */
    public static void parseData()
    {
        int time = HKNetWorkMessageBack.ReadInt();
        int donationNum = HKNetWorkMessageBack.ReadInt();

        List<GuildMercenDonationItemModel> itemList = new List<GuildMercenDonationItemModel>();
        // The entry count here is a full int, not a short as in the guild list handlers.
        int itemCount = HKNetWorkMessageBack.ReadInt();
        for (int i = 0; i < itemCount; i++)
        {
            GuildMercenDonationItemModel itemModel = new GuildMercenDonationItemModel();
            itemModel.id = HKNetWorkMessageBack.ReadInt();
            itemModel.roleId = HKNetWorkMessageBack.ReadInt();
            itemModel.MemberName = HKNetWorkMessageBack.ReadString();
            itemModel.grade = HKNetWorkMessageBack.ReadShort();
            itemModel.job = HKNetWorkMessageBack.ReadByte();
            itemModel.guildPlace = HKNetWorkMessageBack.ReadByte();
            itemModel.mercenHunId = HKNetWorkMessageBack.ReadInt();
            // Only a byte of 1 counts as donated, which gives a donationNum of 1 against a fixed
            // needNum of 1. Any other byte gives 0.
            bool dono = HKNetWorkMessageBack.ReadByte () == 1 ? true : false;
            itemModel.donationNum = (dono) ? 1 : 0;
            itemModel.needNum = 1;
            itemModel.donationName = HKNetWorkMessageBack.ReadString();
            itemModel.lastTime = HKNetWorkMessageBack.ReadInt();
            itemList.Add (itemModel);
        }

        HKSingletonMonoBehaviour<HKMercenHunListManager>.GetInstance().SetDataList(itemList);
        HKSingletonMonoBehaviour<HKMercenHunListManager>.GetInstance().ChangeDonationCD(time);
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GuildMercenHunFatigueNum = donationNum;

    }
}
