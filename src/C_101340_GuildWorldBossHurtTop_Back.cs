/*
 * Reads total guild boss damage and per-player entries, works out each entry's share of the total,
 * and passes the list to HKGuildBossManager for the scene ranking.
 */
using System.Collections.Generic;
using UnityEngine;

public class C_101340_GuildWorldBossHurtTop_Back
{
	public static void parseData()
	{
		// Entries with DamNum 0 or less are skipped; later entries are still read.
		int damageTotal = HKNetCore.HKNetWorkMessageBack.ReadInt();
		int listNum = HKNetCore.HKNetWorkMessageBack.ReadByte();
		var infoList = new List<HKWorldBossDefine.HKFightDamInfo>();
		
		for (int i = 0; i < listNum; i++)
		{
			HKWorldBossDefine.HKFightDamInfo info = new HKWorldBossDefine.HKFightDamInfo();
			info.DamNum = HKNetCore.HKNetWorkMessageBack.ReadInt();
			info.Name = HKNetCore.HKNetWorkMessageBack.ReadString();
			info.ranking = HKNetCore.HKNetWorkMessageBack.ReadShort();
			//伤害为0，无视
			if(info.DamNum <= 0) continue;
			// Share is DamNum over the total, e.g. 250 of 1000 gives 0.25. A total of 0 leaves
			// DamRadio at its default and avoids division by zero.
			if(damageTotal != 0) info.DamRadio = (float)info.DamNum / (float)damageTotal;//总的伤害，>0
			infoList.Add(info);
		}

		HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().SetSceneRanking(infoList);
	}
}
