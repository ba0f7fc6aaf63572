/*
 * Parses one team change pushed by the server and passes it to HKTeamListNetData.ChangeTeam along
 * with the change type. The team and member layout matches the per-team block of
 * C_102801_GetTeamList. Only type 1 assigns an order id, continuing from the counter that the full
 * list stored.
 */
using UnityEngine;

public class C_102802_ChangeTeam
{
    public C_102802_ChangeTeam()
    {
    }

    public static void parseData()
    {
        int type = HKNetCore.HKNetWorkMessageBack.ReadByte();

        TeamItem teamItem = new TeamItem();

        teamItem.teamID = HKNetCore.HKNetWorkMessageBack.ReadString();

        teamItem.teamState = HKNetCore.HKNetWorkMessageBack.ReadByte();

        teamItem.teamHeroNum = HKNetCore.HKNetWorkMessageBack.ReadInt();

        HKTeamListNetData.SendLog(string.Format("单个小队信息更改type:{0},num{1}，队伍里数量:{2}",
            type == 1 ? "增" : "改", teamItem.teamHeroNum, teamItem.teamHeroNum));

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
                // The manager is moved to the front of the member list, as in the full list
                // handler.
                teamItem.teamHeroItemList.Insert(0, teamHeroItem);
            }
            else
            {
                teamItem.teamHeroItemList.Add(teamHeroItem);
            }
        }

        if (type == 1)
        {
            // For example, after a full list of 5 teams the counter is 5, so an added team gets 6
            // and the counter becomes 6. If it is the player's own team, it gets -6 instead.
            int order = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().orderId + 1;

            HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().orderId = order;

            if (teamItem.teamID == HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().myTeamID)
            {
                order = -order;
            }

            teamItem.orderId = order;
        }

        HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().ChangeTeam(teamItem, type);
    }
}
