/*
 * Reads a captain id string describing the player's team membership, logs it, and passes it
 * unchanged to HKTeamListNetData.ChangeIsHaveTeam.
 */
using UnityEngine;

public class C_102804_IsHaveTeam
{
    public C_102804_IsHaveTeam()
    {
    }

    public static void parseData()
    {
        string captainId = HKNetCore.HKNetWorkMessageBack.ReadString();

        HKTeamListNetData.SendLog(string.Format("是否在队伍中:{0}", captainId));

        HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().ChangeIsHaveTeam(captainId);
    }
}
