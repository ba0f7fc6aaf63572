/*
 * Handles the hero's death in the guild boss instance: reads whether the instance has ended and
 * the guild contribution earned, then shows the reborn window with that reward.
 */
using UnityEngine;

public class C_101342_GuildBossDead_Back
{
    public static void parseData()
    {
        byte isEnd = HKNetCore.HKNetWorkMessageBack.ReadByte();
        int num = HKNetCore.HKNetWorkMessageBack.ReadInt();//帮贡值
        
        HKDebug.Log(string.Format("101342副本是否结束：{0}，获得帮贡值;{1}", isEnd == 0 ? "未结束" : "死亡", num));

        GradeInfo info = new GradeInfo();
        // Added even when num is 0.
        info.attrList.Add(HKTreaSureDefine.TreaSureType.GuildMoney, num);

		// When the server says not ended but the hero has 0 revives left, isEnd becomes 1, so the
		// reborn window treats it as ended.
		if (isEnd == 0)
		{//人物还活着，一定是复活或者还可以复活
			int thisRebornNum = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GetTeamRebornNum(HKSpriteManager.heroId);
			if (thisRebornNum == 0)
			{
				isEnd = 1;
				HKDebug.Log(string.Format("101342蛋疼的消息号，这里特别处理为不可以复活了"));
			}
		}
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.RebornWindow, false);
        // OpenWindow may return null; then nothing is shown.
        if(window != null)
        {
            HKUIRebornWindow rebornWindow = window.GetComponent<HKUIRebornWindow>();
            rebornWindow.GuildBossShowTreasure(info, isEnd);
        }
    }
}
