using System.Collections.Generic;
using UnityEngine;

public class C_101337_GuildWorldBossRecord_Back
{
	public static void parseData()
	{
		int myRanking = 0;

		// Own hurt and fight count follow only when this flag is 1.
		bool isHaveMyData = (HKNetCore.HKNetWorkMessageBack.ReadByte() == 1);

		int hurtSelf = 0;
		int fightNumSelf = 0;
		if (isHaveMyData)
		{
			hurtSelf = HKNetCore.HKNetWorkMessageBack.ReadInt();
			fightNumSelf = HKNetCore.HKNetWorkMessageBack.ReadByte();
		}

		string heroName = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.m_name_i18n;

		int listNum = HKNetCore.HKNetWorkMessageBack.ReadByte();
		List<GuildTeamRecordItem> listRecordItem = new List<GuildTeamRecordItem>();
		for (int i = 0; i < listNum; i++)
		{
			GuildTeamRecordItem itemTemp = new GuildTeamRecordItem();

			// Rank comes from list order, first entry rank 1.
			itemTemp.ranking = i+1;
			itemTemp.name = HKNetCore.HKNetWorkMessageBack.ReadString();
			itemTemp.job = HKNetCore.HKNetWorkMessageBack.ReadByte();
			itemTemp.level = HKNetCore.HKNetWorkMessageBack.ReadInt();
			itemTemp.hurt = HKNetCore.HKNetWorkMessageBack.ReadInt();
			itemTemp.fightNum = HKNetCore.HKNetWorkMessageBack.ReadByte();

			// The own row is found by name and its level replaced with the local hero's level.
			if (isHaveMyData && itemTemp.name == heroName)
			{
				myRanking = itemTemp.ranking;
				itemTemp.level = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;
			}

			listRecordItem.Add(itemTemp);
		}

		//数据到之后判断战报界面是打开，
		GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildTeamWindow, false);
		if (window == null || !window.activeInHierarchy)
		{
			return;
		}
		HKGuildTeamWindow windowScript = window.GetComponent<HKGuildTeamWindow>();

		HKGuildTeamBossWindow guildBossWindow = windowScript.guildBossObj;
		// Records are dropped unless the record tip is open.
		if(!guildBossWindow.teamRecordTips.gameObject.activeInHierarchy)
		{
			return;
		}
		
		guildBossWindow.teamRecordTips.SetData(listRecordItem, isHaveMyData, myRanking, hurtSelf, fightNumSelf);
	}
}
