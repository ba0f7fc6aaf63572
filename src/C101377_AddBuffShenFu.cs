/*
 * Reads a one-byte count, then for each entry a byte position, an integer id and an integer level,
 * logging each and adding it through the hunt kill manager.
 */
using HKNetCore;
using UnityEngine;

public class C101377_AddBuffShenFu
{
	public static void parseData()
	{
		int count = HKNetWorkMessageBack.ReadByte();
		for (int i = 0; i < count; i++)
		{
			int buffpos = HKNetWorkMessageBack.ReadByte();
			int buffid = HKNetWorkMessageBack.ReadInt();
			int bufflv = HKNetWorkMessageBack.ReadInt();
			HKDebug.Log(string.Format("101377猎杀战场刷新神符：神符buff位置：{0}，神符buffid：{1}，神符buff等级：{2}",buffpos,buffid,bufflv));
			HKHuntKillManager.GetInstance().AddBuffShenfu(buffpos, buffid, bufflv);
		}

	}
}
