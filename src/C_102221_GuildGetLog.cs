/*
 * Parses guild log entries into a dictionary keyed by month-day text, where each value is a list
 * of entries. An entry is kept only if its parameter count matches its config row. The dictionary
 * goes to the log sub-window only when the guild manage window is active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class C_102221_GuildGetLog
{
    public C_102221_GuildGetLog ()
    {
    }   

    /** 接收13089获取日志 */
    public static void parseData()
    {
        // The count is read as a short.
        int itemCount = HKNetCore.HKNetWorkMessageBack.ReadShort();
        Dictionary<string, List<GuildLogItemModel>> totalMessgae = new Dictionary<string, List<GuildLogItemModel>>();
        List<GuildLogItemModel> itemList = new List<GuildLogItemModel>();
        for (int i = 0; i < itemCount; i++)
        {
            GuildLogItemModel itemModel = new GuildLogItemModel();
            long logDateTempTime = HKNetCore.HKNetWorkMessageBack.ReadLong();
            string message = HKNetCore.HKNetWorkMessageBack.ReadString();
            DateTime logDateTime = CommonTools.GetDateTimeByJavaTime (logDateTempTime);
            // The key holds only the month and day, so entries from the same day in different
            // years share one list.
            itemModel.logDate = logDateTime.ToString ("MM月dd日");
            // The date key is created before the entry is validated, so a day whose entries all
            // fail still appears with an empty list.
            if (!totalMessgae.ContainsKey (itemModel.logDate)){
                totalMessgae.Add (itemModel.logDate, new List<GuildLogItemModel>());
            }
            // The first comma-separated part is the log id and the rest are its parameters. For
            // example, "5,a,b" gives id 5 and parameters [a, b]. At least two parts are needed.
            List<string> messageList = message.Split(',').ToList();
            if (messageList.Count < 2){
                HKDebug.Error("C_102221_GuildGetLog数据错误", "HKDEBUG");
                continue;
            }
            // int.Parse throws on a non-numeric first part, which ends the whole parse.
            itemModel.id = int.Parse(messageList[0]);
            messageList.RemoveAt (0);
            itemModel.logparam = messageList;
            itemModel.logTime = logDateTime.ToString ("HH:mm");
            itemModel.guildLogModel = HKSingletonMonoBehaviour<HKGuildLogModelManager>.GetInstance ().GetGuildLogTableById (itemModel.id);
            // The entry is kept only when a config row exists and its param_number equals the
            // number of remaining parts.
            if (itemModel.guildLogModel != null && itemModel.logparam.Count == itemModel.guildLogModel.param_number){
                totalMessgae[itemModel.logDate].Add (itemModel);
            }else{
                HKDebug.Error("C_102221_GuildGetLog中参数个数和数据库配置不匹配", "HKDEBUG");
            }
        }

        GameObject guildManageWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildManageWindow, false);
        if(guildManageWindow != null && guildManageWindow.activeInHierarchy){
            HKGuildLogWindow guildLogUI = guildManageWindow.GetComponent<HKGuildManageWindow>().m_GuildLogWin;
            if(guildLogUI != null && guildManageWindow.activeInHierarchy){
                guildLogUI.SetData (totalMessgae);
            }
        }

    }
}
