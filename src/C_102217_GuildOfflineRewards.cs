/*
 * Handles the reply to a random reward claim. It reads four values and updates the reminder, the
 * guild data count and the guild manage tips. It refreshes the offline reward window if it is
 * open, and last recomputes that window's function list tip.
 */
using UnityEngine;

public class C_102217_GuildOfflineRewards
{

    /** 接收13079 请求领取随机奖励返回 */
    public static void parseData()
    {
        int exp = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int guildId = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int guildExp = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int index = HKNetCore.HKNetWorkMessageBack.ReadByte();

        HKSingletonMonoBehaviour<HKRemindManage>.GetInstance().RemindGuildOfflineRewards (guildId);
        // The second value read is passed to the reminder and is also stored as offlineRewardNum.
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().offlineRewardNum = guildId;
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().GuildShowTipsForGuildManage ();

        GameObject guildOfflineRewardsWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildOfflineRewardsWindow, false);
        if(guildOfflineRewardsWindow != null && guildOfflineRewardsWindow.activeInHierarchy){
            HKGuildOfflineRewardsWindow guildOfflineRewardsWindowUI = guildOfflineRewardsWindow.GetComponent<HKGuildOfflineRewardsWindow>();
            // The window receives all four values in the order they were read.
            guildOfflineRewardsWindowUI.SetData (exp, guildId, guildExp, index);
        }

        // This runs whether or not the reward window is open.
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ChangeFunctionListTips(HKUIDefine.WindowType.GuildOfflineRewardsWindow, HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().GuildLineRewardTips());

    }
}
