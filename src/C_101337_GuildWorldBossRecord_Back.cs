/*
 * Builds the guild boss damage record: an optional block with the player's own damage and fight
 * count, then rows ranked by their position. The list goes to the record tips panel only when the
 * guild team window and that panel are active; the message is fully read either way.
 */
using System.Collections.Generic;
using UnityEngine;

public class C_101337_GuildWorldBossRecord_Back
{
	public static void parseData()
	{
		int myRanking = 0;

		bool isHaveMyData = (HKNetCore.HKNetWorkMessageBack.ReadByte() == 1);

		int hurtSelf = 0;
		int fightNumSelf = 0;
		// The player's own fields are present only when the flag byte is 1; otherwise they are not
		// read and stay 0.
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
			GuildTeamRecordItem recordItem = new GuildTeamRecordItem();

			// Rank is the 1-based position in the message: the third row is rank 3.
			recordItem.ranking = i+1;
			recordItem.name = HKNetCore.HKNetWorkMessageBack.ReadString();
			recordItem.job = HKNetCore.HKNetWorkMessageBack.ReadByte();
			recordItem.level = HKNetCore.HKNetWorkMessageBack.ReadInt();
			recordItem.hurt = HKNetCore.HKNetWorkMessageBack.ReadInt();
			recordItem.fightNum = HKNetCore.HKNetWorkMessageBack.ReadByte();

			// The player's own row is found by matching the hero's name, and its level is replaced
			// with the hero's local level. myRanking stays 0 when there is no own block or no name
			// matches.
			if (isHaveMyData && recordItem.name == heroName)
			{
				myRanking = recordItem.ranking;
				recordItem.level = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;
			}

			listRecordItem.Add(recordItem);
		}

		//数据到之后判断战报界面是打开，
		GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildTeamWindow, false);
		if (window == null || !window.activeInHierarchy)
		{
			return;
		}
		HKGuildTeamWindow windowScript = window.GetComponent<HKGuildTeamWindow>();

		HKGuildTeamBossWindow guildBossWindow = windowScript.guildBossObj;
		if(!guildBossWindow.teamRecordTips.gameObject.activeInHierarchy)
		{
			return;
		}
		
		guildBossWindow.teamRecordTips.SetData(listRecordItem, isHaveMyData, myRanking, hurtSelf, fightNumSelf);
	}
}
