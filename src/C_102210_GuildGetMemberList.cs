/*
 * Parses the guild's member list into GuildManageItemModel objects. The same list then goes to the
 * details panel of the manage window and to the welfare window, each only when it is active. Both
 * receive one shared list instance, so a change one window makes to an item is visible to the
 * other. Reads must keep the sender's exact order and widths, or every later field and member
 * shifts.
 */
using System.Collections.Generic;
using HKNetCore;
using UnityEngine;

public class C_102210_GuildGetMemberList
{
    /** 接收 请求成员列表 */
    public static void parseData()
    {
        // Fields in GuildManageItemModel's order, with C_102212's types for the ones they share.
        int itemCount = HKNetWorkMessageBack.ReadShort();
        // With an item count of zero the loop is skipped, and the empty list is still handed to
        // both windows.
        List<GuildManageItemModel> itemList = new List<GuildManageItemModel>();
        for (int i = 0; i < itemCount; i++)
        {
            GuildManageItemModel itemModel = new GuildManageItemModel();
            itemModel.id = HKNetWorkMessageBack.ReadInt();
            itemModel.vipGrade = HKNetWorkMessageBack.ReadByte();
            // Only a byte of 1 counts as online.
            itemModel.isOnline = HKNetWorkMessageBack.ReadByte() == 1;
            itemModel.gongxian = HKNetWorkMessageBack.ReadInt();
            itemModel.job = HKNetWorkMessageBack.ReadByte();
            itemModel.place = HKNetWorkMessageBack.ReadByte();
            itemModel.MemberName = HKNetWorkMessageBack.ReadString();
            itemModel.grade = HKNetWorkMessageBack.ReadShort();
            itemModel.fightNum = HKNetWorkMessageBack.ReadInt();
            itemModel.jueweiLevel = HKNetWorkMessageBack.ReadByte();
            itemModel.placePlus = HKNetWorkMessageBack.ReadInt();
            itemModel.rewardAllNum = HKNetWorkMessageBack.ReadInt();
            itemList.Add(itemModel);
        }

        // The manage window's overview and the welfare window both ask for it.
        GameObject guildManageWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildManageWindow, false);
        if (guildManageWindow != null && guildManageWindow.activeInHierarchy)
        {
            HKGuildDetailsWindow guildDetailsUI = guildManageWindow.GetComponent<HKGuildManageWindow>().m_GuildDetailsWin;
            if (guildDetailsUI.gameObject.activeInHierarchy)
            {
                guildDetailsUI.SetData(itemList);
            }
        }
        // The typed GetWindow overload returns the window component itself, so the null test below
        // is on the component rather than on a GameObject.
        HKGuildWelfareWindow guildWelfareUI = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKGuildWelfareWindow>(HKUIDefine.WindowType.GuildWelfareWindow, false);
        if (guildWelfareUI != null && guildWelfareUI.gameObject.activeInHierarchy)
        {
            guildWelfareUI.SetData(itemList);
        }
    }
}
