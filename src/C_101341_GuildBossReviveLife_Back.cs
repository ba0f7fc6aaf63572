/*
 * Applies a guild boss revive update: reads the reviver id, the revived id, an operation type and
 * the revives left. The revive count is updated first for every type. Then type 2 clears the
 * revive state, 1 records who revives whom, 3 makes the player reborn, and any other type does
 * nothing more.
 */
using UnityEngine;

public class C_101341_GuildBossReviveLife_Back
{
	public static void parseData()
	{
		int reviveId = HKNetCore.HKNetWorkMessageBack.ReadInt();
		int dicreviveId = HKNetCore.HKNetWorkMessageBack.ReadInt();

		int operType = HKNetCore.HKNetWorkMessageBack.ReadByte();
		int reviveNum = HKNetCore.HKNetWorkMessageBack.ReadByte();
		HKDebug.Log(string.Format("操作复活者：{0},被复活这：{1}，类型：{2}，剩余复活次数：{3}", reviveId, dicreviveId, operType, reviveNum));
		HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().ChangeRebornNum(dicreviveId, reviveNum);

		if(operType == 2)////下面整段必须在前头，会再disapear换场景造成数量的混乱
		{
            HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().ClearRevieSprite(dicreviveId);
		}
		else if( operType == 1 )
		{
			HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().SetRevieSprite(dicreviveId, reviveId);	
		}
		//人满，主动复活（非服务器的操作号）
		else if( operType == 3)
		{
			HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().PlayerReborn(dicreviveId);
		}
	}
}
