/*
 * Decodes a mixed status message and spreads its fields over several singletons: the hero's
 * purchase counters and element, module-open data, liveness box rewards and value, the turn
 * manager's unlocked column, and a guild fatigue count. Reads follow the stream order, so the
 * interleaved reads and writes must not be reordered.
 */
using UnityEngine;
using LitJson;

public class C_100604_OtherData
{
    public static void parseData()
    {
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Sp_buyNum = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.QueromitDice_buyNum = HKNetCore.HKNetWorkMessageBack.ReadByte();

        string moduleStr = HKNetCore.HKNetWorkMessageBack.ReadString();
        HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().Init(moduleStr);

        string boxJsonStr = HKNetCore.HKNetWorkMessageBack.ReadString();
        // The liveness value is read here because it comes next in the stream; it is assigned only
        // after UpdateBoxRewardData has run.
        int liveNessValue = HKNetCore.HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().UpdateBoxRewardData(boxJsonStr);
        HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().m_currentLiveNessValue = liveNessValue;

        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.PVPVigor_BuyNum = HKNetCore.HKNetWorkMessageBack.ReadByte();

        // IsShowOpenEffect is set after Init has consumed the module string.
        HKModuleOpenDataManager.IsShowOpenEffect = true;
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.m_element = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKDebug.Log("初始化人物元素属性:" + HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.m_element, "g");
        // InitElement runs after m_element is assigned, so the UI is built from the new value.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ui.InitElement();

        HKSingletonMonoBehaviour<HKTurnManager>.GetInstance().data.UnLockColumn = HKNetCore.HKNetWorkMessageBack.ReadByte();

        //解锁购买的时候，购买次数的同步
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Gold_BuyNum = HKNetCore.HKNetWorkMessageBack.ReadByte();

        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GuildMercenHunFatigueNum = HKNetCore.HKNetWorkMessageBack.ReadInt();
    }
}
