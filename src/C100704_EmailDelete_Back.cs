/*
 * Handles a mail-delete reply. It reads a short count and that many int ids, removes those mails
 * in one RemoveMailByIds call, and refreshes the chat contacts view, main-city tip and team-list
 * chat tip where those windows exist. A count of zero or less reads no ids and passes an empty
 * list.
 */
using System.Collections.Generic;

public class C100704_EmailDelete_Back
{
    public C100704_EmailDelete_Back() { }
    public static void parseData()
    {
        int emailNum = HKNetCore.HKNetWorkMessageBack.ReadShort();
        int emailId;
        List<int> mailidlist = new List<int>();
        for (int i = 0; i < emailNum; i++)
        {
            emailId = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mailidlist.Add(emailId);
        }

        HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().RemoveMailByIds(mailidlist);
        HKChatWindow wind = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow, false);
        if (wind != null)
        {
            wind.contactsUI.Realign();
        }

        HKCityMainWindowLayer mainCityUI = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKCityMainWindowLayer>(HKUIDefine.WindowType.MainCity, false);
        if (mainCityUI != null)
        {
            mainCityUI.tipManager.CheckMsgTipData();
        }

        HKTeamListWindow teamWind = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKTeamListWindow>(HKUIDefine.WindowType.TeamListWindow, false);
        if (teamWind != null)
        {
            teamWind.chatTipManager.CheckMsgTipData();
        }
    }
}
