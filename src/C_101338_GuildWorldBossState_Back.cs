/*
 * Sets whether the guild boss event has started, shows a system tip by id when the tip table has
 * one, and asks an open guild team window's boss panel to refresh.
 */
using UnityEngine;

public class C_101338_GuildWorldBossState_Back
{
	public static void parseData()
	{
		HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GuildTeamIsStart = (HKNetCore.HKNetWorkMessageBack.ReadByte() == 1);

		int tipsId = HKNetCore.HKNetWorkMessageBack.ReadInt();
		HKTipsMsg msg = HKSingletonMonoBehaviour<HKTipMsgDataManager>.GetInstance().getTipMsg(tipsId);
		if(msg != null)
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendSystemMsg(msg.value, 1);
		}
		
		GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildTeamWindow, false);
		// The start flag and tip take effect even when the window is closed; only the refresh
		// needs it open.
		if (window == null || !window.activeInHierarchy)
		{
			return;
		}
		HKGuildTeamWindow windowScript = window.GetComponent<HKGuildTeamWindow>();

		HKGuildTeamBossWindow guildBossWindow = windowScript.guildBossObj;
		guildBossWindow.RequestRefresh(false);
	}
}
