/*
 * Reads a count of other roles joining the match, each as id, job and name. The count picks the
 * manager call: more than one goes to the random-add path, exactly one goes to the single-add
 * path, and zero makes no call.
 */
using System.Collections.Generic;
using HKNetCore;

public class C101368_HuntKillOtherJoinMatch
{
    public static void parseData()
    {
		int roleCount = HKNetWorkMessageBack.ReadByte();

		List<HKHuntKillRoleModel> otherList = new List<HKHuntKillRoleModel>();
		for (int i = 0; i < roleCount; i++)
		{
			HKHuntKillRoleModel rolemodel = new HKHuntKillRoleModel();
			rolemodel.heroId = HKNetCore.HKNetWorkMessageBack.ReadInt();
			rolemodel.job = HKNetCore.HKNetWorkMessageBack.ReadByte ();
			rolemodel.name = HKNetCore.HKNetWorkMessageBack.ReadString();
			otherList.Add(rolemodel);
		}

		if (roleCount > 1){
			HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().HuntKillOthersRandomAddMatch(otherList);
		}else if (roleCount == 1){
			HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().HuntKillOtherAddMatch(otherList);
		}
	}
}
