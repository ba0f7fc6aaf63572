/*
 * Stores the number of guild boss entries bought today, as sent, on HKTeamListNetData and logs it.
 */
using UnityEngine;

public class C_101343_GuildBossBuyEnterNum_Back
{
	public static void parseData()
	{
		HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().guildBuyEnterNum = HKNetCore.HKNetWorkMessageBack.ReadInt();
        HKDebug.Log(string.Format("101343登录同步今日已购买公会boss次数:{0}", HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().guildBuyEnterNum));
	}
}
