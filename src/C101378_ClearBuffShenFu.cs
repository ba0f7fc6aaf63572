/*
 * Reads one byte position, logs it and clears that position through the hunt kill manager.
 */
using HKNetCore;
using UnityEngine;

public class C101378_ClearBuffShenFu
{
	public static void parseData()
	{
		int buffpos = HKNetWorkMessageBack.ReadByte();
		
		HKDebug.Log(string.Format("101378猎杀获得神符：神符位置：{0}",buffpos));
		HKHuntKillManager.GetInstance().ClearBuffShenfu(buffpos);
	}
}
