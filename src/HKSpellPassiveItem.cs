using UnityEngine;
using System.Collections.Generic;

public class HKSpellPassiveItem : MonoBehaviour
{
    public UISprite m_iconSprite;
    public UISprite m_canUpgradeLevelFlag;
    public UISprite m_unlockFlag;
    public UILabel m_nameLabel;
    public UILabel m_unlockLevel;
    public int m_spellPassiveId = -1;
    [HideInInspector]
    public int m_level = -1;
    /// <summary>
    /// Name, icon and unlock level always come from the passive's level-1 table row, whatever its
    /// current level.
    /// </summary>
    public void InitWithItem(int _passiveId)
    {
        m_spellPassiveId = _passiveId;
        Dictionary<int, int> passiveData = HKSpellNetData.GetInstance().m_passiveData;
        HKSkill_passiveModel passiveXml = HKSpellPassiveDataManager.GetInstance().GetSpellPassiveModel(m_spellPassiveId,1);
        if (passiveData.ContainsKey(m_spellPassiveId))//说明已解锁
        {
            HKDebug.Log("被动技能已解锁 id = " + m_spellPassiveId + " 图标名字 = " + passiveXml.skill_icon , "g", "HKDEBUG");
            this.m_unlockLevel.gameObject.SetActive(false);
            this.m_unlockFlag.gameObject.SetActive(false);
            this.m_nameLabel.text = string.Format("[C7E8EF]{0}[-][5E7479]{1}[-][C7E8EF]{2}[-]",
                                                passiveXml.skill_name_i18n, "Lv.", passiveData[m_spellPassiveId]);
            this.m_iconSprite.gameObject.SetActive(true);
            //图标
            HKIconManager.SetImage(this.m_iconSprite, HKAtlasDefine.SKILL_ICON, passiveXml.skill_icon, false);
        }
        else
        {
            HKDebug.Log("被动技能未解锁 id = " + m_spellPassiveId, "g", "HKDEBUG");
            this.m_unlockLevel.gameObject.SetActive(true);
            this.m_unlockFlag.gameObject.SetActive(true);
            this.m_nameLabel.text = string.Format("[C7E8EF]{0}[-]",passiveXml.skill_name_i18n);
            this.m_iconSprite.gameObject.SetActive(false);
            this.m_unlockLevel.text = string.Format("[5E7479]{0}[-][C7E8EF]{1}[-][5E7479]{2}[-]","Lv.",passiveXml.unlock_level,"解锁");
        }
        // Stays 0 for a locked passive, since GetSpellPassiveLevel returns 0 for unknown ids.
        m_level = HKSpellNetData.GetInstance().GetSpellPassiveLevel(m_spellPassiveId);
        bool todoPassive = HKSpellNetData.GetInstance().TodoWithPassiveItem(m_spellPassiveId);
        this.m_canUpgradeLevelFlag.gameObject.SetActive(todoPassive);
    }
}
