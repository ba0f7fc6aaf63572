/*
 * Sets xuexingLastTime from one received integer before calling SetXueXingMainTainMinute, so that
 * call sees the new value.
 */
using HKNetCore;
using UnityEngine;

public class C101376_HuntKillXueXingLastTime
{
	public static void parseData()
	{
		int xuexing = HKNetWorkMessageBack.ReadInt();
		
		HKHuntKillManager.GetInstance().xuexingLastTime = xuexing;
		
		HKHuntKillManager.GetInstance().SetXueXingMainTainMinute();
	}
}
