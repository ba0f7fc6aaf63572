//
//  玩家进阶通知.
//
 
using HKNetCore;

/// <summary>
/// Handles the level-up notice. It reads four fields, drops notices about other actors, sets the
/// upgrade flag and passes the new level to HKSDKUtils.SubmitExtendData.
/// </summary>
public class C100601_PlayerLevelUp
{
    public static void parseData()
    {
        // Fields arrive in this order: int actor id, int level, long begin time, long gold cost.
        // All four are read before the actor check.
        var actorId = HKNetWorkMessageBack.ReadInt();
        var level = HKNetWorkMessageBack.ReadInt();
        var beginTime = HKNetWorkMessageBack.ReadLong();
        var levelUpCostGold = HKNetWorkMessageBack.ReadLong();

        HKDebug.Log("玩家升级 level = " + level, "g");

        int heroId = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id;
        // Only the local hero's level-ups go further; for any other actor id, the log line is the
        // only effect.
        if (actorId != heroId)
        {
            return;
        }

		HKApplicationDefine.UpgradeLevel_Watting_1004011 = true;

        if (null != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero && HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id == actorId)
        {
            //取得服务器信息.
            HKDebug.Log("send sdk level = " + level + "    time = " + beginTime, "g");
            // The ids and the level are sent as strings built by concatenation, so level 35
            // becomes "35". The cost and begin time pass through as longs, with the fixed tag
            // "level up".
            HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().SubmitExtendData(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id.ToString(),
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.m_name_i18n,
                                                              level + "",
                                                              HKSingletonMonoBehaviour<HKServerInfoManager>.GetInstance().currServerInfo.id + "",
                                                              HKSingletonMonoBehaviour<HKServerInfoManager>.GetInstance().currServerInfo.name,
                                                              levelUpCostGold,
                                                              beginTime,
                                                              "level up");
        }
	}
}
