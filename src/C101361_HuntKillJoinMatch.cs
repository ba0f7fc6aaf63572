/*
 * Handles the join-match reply. It closes the waiting window, then reads the remaining time and a
 * count of queued roles. It builds one role model per entry and passes the list and the time to
 * the hunt-kill manager, which shows the match window.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 加入匹配返回
/// </summary>
public class C101361_HuntKillJoinMatch
{
    public static void parseData()
	{
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();

		// The time is read as an int, but the role count is read as a single byte, so at most 255
		// roles can be listed.
		int leftTime = HKNetCore.HKNetWorkMessageBack.ReadInt();
		int haveTeam = HKNetCore.HKNetWorkMessageBack.ReadByte();

		List<HKHuntKillRoleModel> allRoleList = new List<HKHuntKillRoleModel>();

		// Each entry is read in a fixed order: an int id, a job byte, then a name string. A count
		// of zero gives an empty list.
		for (int i = 0; i < haveTeam; i++)
		{
			HKHuntKillRoleModel rolemodel = new HKHuntKillRoleModel();
			rolemodel.heroId = HKNetCore.HKNetWorkMessageBack.ReadInt();
			rolemodel.job = HKNetCore.HKNetWorkMessageBack.ReadByte ();
			rolemodel.name = HKNetCore.HKNetWorkMessageBack.ReadString();
			allRoleList.Add(rolemodel);
		}
			
		HKDebug.Log(string.Format("C101361：队列人数：{0}，时间：{1}",allRoleList.Count,leftTime),"g", "HKDEBUG");

		HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().SetShowMatchWin(allRoleList, leftTime);

	}
}
