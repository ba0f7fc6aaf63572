/*
 * Parses one page of guild entries, either the list or a search result, into
 * GuildApplicationItemModel objects. The same list goes to whichever of two panels is showing: the
 * application panel of the get window or the rank panel of the manage window. Each entry is read
 * field by field as fixed-width byte, short and int reads plus strings, so the order must match
 * the sender exactly; one wrong width shifts every later field. If both panels are active, both
 * receive the same list instance.
 */
using System.Collections.Generic;
using HKNetCore;
using UnityEngine;

public class C_102209_GuildGetList
{
    /** 接收 获取列表: 公会列表或搜索结果的一页 */
    public static void parseData()
    {
        // The header follows SetData's parameters: type (0 list, other values search), page size,
        // page count, this page's number.
        int type = HKNetWorkMessageBack.ReadByte();
        int pageSize = HKNetWorkMessageBack.ReadShort();
        int pageCount = HKNetWorkMessageBack.ReadShort();
        int currPageNum = HKNetWorkMessageBack.ReadShort();
        // itemCount comes after the four header values and sets how many entries follow; zero
        // gives an empty list that is still passed on.
        int itemCount = HKNetWorkMessageBack.ReadShort();
        List<GuildApplicationItemModel> itemList = new List<GuildApplicationItemModel>();
        for (int i = 0; i < itemCount; i++)
        {
            GuildApplicationItemModel itemModel = new GuildApplicationItemModel();
            itemModel.ranking = HKNetWorkMessageBack.ReadShort();
            itemModel.id = HKNetWorkMessageBack.ReadInt();
            itemModel.icon = HKNetWorkMessageBack.ReadByte();
            itemModel.name = HKNetWorkMessageBack.ReadString();
            itemModel.grade = HKNetWorkMessageBack.ReadByte();
            itemModel.managerName = HKNetWorkMessageBack.ReadString();
            itemModel.managerOccupation = HKNetWorkMessageBack.ReadByte();
            itemModel.managerLevel = HKNetWorkMessageBack.ReadShort();
            itemModel.currNum = HKNetWorkMessageBack.ReadShort();
            itemModel.maxNum = HKNetWorkMessageBack.ReadShort();
            itemModel.joinType = HKNetWorkMessageBack.ReadByte();
            itemModel.joinGradeLimit = HKNetWorkMessageBack.ReadByte();
            // Only a byte of 1 marks an application; any other value reads as false.
            itemModel.isApplication = HKNetWorkMessageBack.ReadByte() == 1;
            itemList.Add(itemModel);
        }

        // The join panel of the create/join window and the manage window's guild list both ask
        // for it; the one shown gets it.
        GameObject guildGetWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildGetWindow, false);
        if (guildGetWindow != null && guildGetWindow.activeInHierarchy)
        {
            HKGuildApplicationWindow applicationUI = guildGetWindow.GetComponent<HKGuildGetWindow>().m_GuildApplicationWin;
            if (applicationUI.gameObject.activeInHierarchy)
            {
                applicationUI.SetData(itemList, type, pageSize, pageCount, currPageNum);
            }
        }
        // This check does not depend on the one above, so one page can reach both panels, or
        // neither when both are hidden.
        GameObject guildManageWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildManageWindow, false);
        if (guildManageWindow != null && guildManageWindow.activeInHierarchy)
        {
            HKGuildRankWindow guildRankUI = guildManageWindow.GetComponent<HKGuildManageWindow>().guildRankWin;
            if (guildRankUI.gameObject.activeInHierarchy)
            {
                guildRankUI.SetData(itemList, type, pageSize, pageCount, currPageNum);
            }
        }
    }
}
