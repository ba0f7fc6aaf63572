using UnityEngine;
using HKNetCore;

/// <summary>
/// Reads a league id and name and passes both to the 1v1 manager's invitation handler.
/// </summary>
public class C_101311_JingJiChangInvitationAsk : MonoBehaviour {

    public static void parseData()
    {
        int leagueId = HKNetCore.HKNetWorkMessageBack.ReadInt();
        string leagueName = HKNetCore.HKNetWorkMessageBack.ReadString();
        HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().InvitationAsk_Back(leagueId, leagueName);
	}
}
