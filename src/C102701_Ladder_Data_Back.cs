/*
 * Reads one page of the ladder ranking: the page byte, the player's own rank, an entry count, then
 * one record per entry. The records are stored on the ladder data manager before an existing
 * ladder window is refreshed with them.
 */
using System.Collections.Generic;
using HKNetCore;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class C102701_Ladder_Data_Back
{
	public static void parseData()
	{
		int page = HKNetWorkMessageBack.ReadByte();
		HKLadderDataManager.GetInstance().page = page;
		
		int myRank = HKNetWorkMessageBack.ReadInt();
		int count = HKNetWorkMessageBack.ReadInt();
		List<HKLadderVo> lsRankingList = new List<HKLadderVo>();
		for(int i = 0;i<count;i++)
		{
			HKLadderVo data = new HKLadderVo();
			data.heroData = new HKOtherHeroInfoData();
			// Fields must be read in this exact order: id, ranking, name, occupation byte, level
			// short, power, avatar string; any change misaligns every later read.
			data.heroData.heroId = HKNetWorkMessageBack.ReadInt();
			data.ranking = HKNetWorkMessageBack.ReadInt();
			data.heroData.heroName = HKNetWorkMessageBack.ReadString();
			data.heroData.occupation = HKNetWorkMessageBack.ReadByte();
			data.heroData.level = HKNetWorkMessageBack.ReadShort();
			data.heroData.power = HKNetWorkMessageBack.ReadInt();
			data.heroData.avatar_str = HKNetWorkMessageBack.ReadString();
			// Every entry on a nonzero page is marked isTop; page 0 leaves it false.
			data.isTop = page != 0;
			lsRankingList.Add(data);
		}
		HKLadderDataManager.GetInstance().myRank = myRank;
		HKLadderDataManager.GetInstance().ladderRankingList = lsRankingList;
		GameObject windowObj = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.LadderWindow);
		if(windowObj != null)
		{
			HKLadderWindow ladderWindow = windowObj.GetComponent<HKLadderWindow>();
			ladderWindow.RefreshData(lsRankingList);
		}
	}
}
