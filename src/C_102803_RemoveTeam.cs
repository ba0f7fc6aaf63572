/*
 * Reads a captain id string, logs it, and asks HKTeamListNetData to remove the matching team.
 */
using UnityEngine;

public class C_102803_RemoveTeam
{
    public C_102803_RemoveTeam()
    {
    }

    public static void parseData()
    {
        string captainId = HKNetCore.HKNetWorkMessageBack.ReadString();

        HKTeamListNetData.SendLog(string.Format("删除队伍captainID:{0}", captainId));

        HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().RemoveTeam(captainId);
    }
}
