/*
 * Handles a turned skill upgrade. If the skill id is in HKSpellNetData's spell table, its level is
 * updated and an open turned window is refreshed with that skill's upgrade data. An unknown id is
 * only logged. The turned tips check runs in every case.
 */
using System.Collections.Generic;

using HKNetCore;

public class C105005_TurnedSpellUpgradeBack
{
    public static void parseData()
    {
        Dictionary<int, HKSpellItemData> m_spellData = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData;

        short skillid = HKNetWorkMessageBack.ReadShort();

        byte level = HKNetWorkMessageBack.ReadByte();

        if (m_spellData.ContainsKey(skillid))
        {
            HKDebug.Log("技能:" + skillid + "升级到了" + level);
            m_spellData[skillid].level = level;
            //处理界面
            UnityEngine.GameObject gameObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.TrunedWindow);
            // The window refresh is skipped when the turned window is not open or has no
            // HKUITurnedWindow component. The level change is kept either way.
            if (gameObject != null)
            {
                HKUITurnedWindow turnedWindow = gameObject.GetComponent<HKUITurnedWindow>();
                if (turnedWindow != null)
                {
                    HKUITurnedWindow.isFirstRedPoint = true;
                    HKSkillUpgradeBaseData data = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(skillid, level);

                    turnedWindow.ToSkillInfo(data);
                    turnedWindow.UpdateOneSpellData(data);
                }
            }
        }
        else
        {
            HKDebug.Log("变身技能升级失败");
        }

        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckTurnedTips();

    }

}
