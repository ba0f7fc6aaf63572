/*
 * Reads exactly five integers in order and hands them to the hunt kill manager as the player's
 * ranks.
 */
using System.Collections.Generic;
using HKNetCore;

public class C101373_HuntKillMyRanking
{
	public static void parseData()
	{
		List<int> ranklist = new List<int>();
		for (int i = 0; i < 5; i++)
		{
			ranklist.Add(HKNetWorkMessageBack.ReadInt());
		}
		HKHuntKillManager.GetInstance().SetMyRank(ranklist);
	}
}
