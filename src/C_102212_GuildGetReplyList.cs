/*
 * Reads guild join applications and converts each application time into a local DateTime. The list
 * reaches the check sub-window only when the guild manage window and that sub-window are both
 * active; otherwise the parsed list is dropped.
 */
using System;
using System.Collections.Generic;
using HKNetCore;
using UnityEngine;

public class C_102212_GuildGetReplyList
{
    /** 接收13074协议() */
    public static void parseData()
    {
        // The count is read as a short.
        int itemCount = HKNetWorkMessageBack.ReadShort();
        List<GuildManageItemModel> itemList = new List<GuildManageItemModel>();
        for (int i = 0; i < itemCount; i++)
        {
            GuildManageItemModel itemModel = new GuildManageItemModel();
            itemModel.id = HKNetWorkMessageBack.ReadInt();
            long javaTime = HKNetWorkMessageBack.ReadLong ();
            DateTime startTime = new DateTime (1970, 1, 1, 0, 0, 0);
            long baseTick = startTime.Ticks;
            // The value is milliseconds since 1970-01-01, and multiplying by 10000 turns it into
            // ticks. For example, 1000 ms gives 10,000,000 ticks, which is one second after the
            // base date.
            long tempTick = baseTick + javaTime * 10000L;
            // Eight hours are then added to the result before it is stored.
            itemModel.applyTime = new DateTime (tempTick).AddHours (8);// linux平台的不用加上八小时，因为服务端那边处理过，但是我这计算后的时间要显示在客户端上面，那里处理过了那里显示就要加上八小时

            itemModel.job = HKNetWorkMessageBack.ReadByte();
            itemModel.MemberName = HKNetWorkMessageBack.ReadString ();
            itemModel.grade = HKNetWorkMessageBack.ReadShort ();
            itemModel.fightNum = HKNetWorkMessageBack.ReadInt ();
            itemModel.vipGrade = HKNetWorkMessageBack.ReadByte ();
            itemModel.jueweiLevel = HKNetWorkMessageBack.ReadByte ();
            itemList.Add (itemModel);
        }

        // GetWindow is called with false, and a null result or an inactive window skips the
        // update.
        GameObject guildManageWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildManageWindow, false);
        if(guildManageWindow != null && guildManageWindow.activeInHierarchy){
            HKGuildManageWindow guildFlyHorseWindowUI = guildManageWindow.GetComponent<HKGuildManageWindow>();
            if (guildFlyHorseWindowUI.m_GuildCheckWin.gameObject.activeInHierarchy){
                guildFlyHorseWindowUI.m_GuildCheckWin.SetData (itemList);
            }
        }
    }
}
