/*
 * Replaces the team list with a full snapshot from the server. Each team is read with its members
 * and given a 1-based order id from its position. When the player's own team is present, it also
 * updates the member list held by HKTeamListNetData. The team count and the player's team id are
 * stored for later single-team messages, and the list is handed to the team list window only when
 * it is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class C_102801_GetTeamList
{
    public C_102801_GetTeamList()
    {
    }

    public static void parseData()
    {
        string myTeamId = HKNetCore.HKNetWorkMessageBack.ReadString();

        int teamCount = HKNetCore.HKNetWorkMessageBack.ReadInt();

        HKTeamListNetData.SendLog(string.Format("获取组队列表，是否在队伍中：{0}，列表长度:{1}", myTeamId, teamCount));

        List<TeamItem> list = new List<TeamItem>();

        // guildTeamHeroList is cleared before parsing, so it stays empty if the player's team is
        // not in the list.
        HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().guildTeamHeroList.Clear();

        for (int i = 0; i < teamCount; i++)
        {
            TeamItem teamItem = new TeamItem();

            teamItem.teamID = HKNetCore.HKNetWorkMessageBack.ReadString();

            teamItem.teamState = HKNetCore.HKNetWorkMessageBack.ReadByte();

            teamItem.teamHeroNum = HKNetCore.HKNetWorkMessageBack.ReadInt();

            teamItem.orderId = i + 1;

            // Each member's fields are read in a fixed order, so teamHeroNum must match the number
            // of members sent or every later read shifts.
            for (int j = 0; j < teamItem.teamHeroNum; j++)
            {
                TeamHeroItem teamHeroItem = new TeamHeroItem();

                teamHeroItem.isManager = HKNetCore.HKNetWorkMessageBack.ReadBool();

                teamHeroItem.heroId = HKNetCore.HKNetWorkMessageBack.ReadInt();

                teamHeroItem.heroName = HKNetCore.HKNetWorkMessageBack.ReadString();

                teamHeroItem.power = HKNetCore.HKNetWorkMessageBack.ReadInt();

                teamHeroItem.grade = HKNetCore.HKNetWorkMessageBack.ReadShort();

                teamHeroItem.job = HKNetCore.HKNetWorkMessageBack.ReadByte();

                teamHeroItem.isOnline = HKNetCore.HKNetWorkMessageBack.ReadBool();

                if (teamHeroItem.isManager)
                {
                    // A manager is inserted at the front, so the captain leads the member list;
                    // other members keep their arrival order.
                    teamItem.teamHeroItemList.Insert(0, teamHeroItem);
                }
                else
                {
                    teamItem.teamHeroItemList.Add(teamHeroItem);
                }
            }

            //如果是自己的队伍，则orderid为负数，则会冲到最前面
            if (myTeamId.Length > 0 && myTeamId == teamItem.teamID)
            {
                // For example, the player's team at index 2 gets order id -3 instead of 3.
                teamItem.orderId = -(i + 1);

                HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().UpdateTeamHeroList(teamItem.teamHeroItemList);
            }

            list.Add(teamItem);
        }

        // Stores the count so that teams added later continue numbering after teamCount.
        HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().orderId = teamCount;

        HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().myTeamID = myTeamId;

        GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.TeamListWindow, false);

        if (go != null && go.activeInHierarchy)
        {
            HKTeamListWindow win = go.GetComponent<HKTeamListWindow>();

            if (!win.gameObject.activeInHierarchy)
            {
                return;
            }

            win.SetData(list);
        }
    }
}
