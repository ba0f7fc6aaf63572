/*
 * Syncs guild boss progress. It stores the history max level and remaining entries on
 * HKTeamListNetData, builds the current progress model (level, monsters dead, max HP, damage) and
 * hands it to HKGuildTeamManager. The boss subwindow is refreshed only when the guild team window
 * and that subwindow are both active.
 */
using UnityEngine;

public class C_101336_GuildWorldBossHP_Back
{
	public static void parseData()
	{
		HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().guildHistoryMaxLevel = HKNetCore.HKNetWorkMessageBack.ReadByte();

		int currLevel = HKNetCore.HKNetWorkMessageBack.ReadByte();
		HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GuildTeamEnterLastNum = HKNetCore.HKNetWorkMessageBack.ReadByte();

		GuildTeamCurrProgressModel curModel = new GuildTeamCurrProgressModel();
		curModel.currLevel = currLevel;
		curModel.monsterDeadNum = HKNetCore.HKNetWorkMessageBack.ReadByte();
		curModel.hpMax = HKNetCore.HKNetWorkMessageBack.ReadInt();
		curModel.hpHurt = HKNetCore.HKNetWorkMessageBack.ReadInt();

		// This must run before guildCurrTeamLevel is overwritten below; afterwards the comparison
		// would always be false.
		bool isChangeLevel = (currLevel != HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().guildCurrTeamLevel);

		HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().guildCurrTeamLevel = currLevel;

		HKSingletonMonoBehaviour<HKGuildTeamManager>.GetInstance().SetCurrGuildProgress(curModel);
		GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildTeamWindow, false);
		if (window == null || !window.activeInHierarchy)
		{
			return;
		}
		HKGuildTeamWindow windowScript = window.GetComponent<HKGuildTeamWindow>();

		HKGuildTeamBossWindow guildBossWindow = windowScript.guildBossObj;
		if (guildBossWindow.gameObject.activeInHierarchy)
		{
			// isChangeLevel tells SetData whether the level differs from the previous sync.
			guildBossWindow.SetData(HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().guildCurrTeamLevel, isChangeLevel);
		}
	}
}
