/*
 * Shows one spell slot in the spell list. InitWithItem sets the spell id, name, level,
 * assigned-key caption and icon from the spell data and the server spell data. SetGameobjectEnable
 * then switches between the unlocked look and the locked look, which shows an unlock level. Either
 * way, it finishes by toggling the upgrade marker.
 */
using System.Collections.Generic;
using UnityEngine;


public class HKSpellItem : MonoBehaviour
{
    public UISprite m_iconSprite;             //法术的图标
    public UISprite m_canUpgradeSprite;       //可以升级的标识
    public UISprite m_unlockFalg;            //是否解锁
    public GameObject m_backGround;           //背景
    public UILabel m_nameLabel;               //法术名称
    public UILabel m_unlockLevel;             //解锁的等级
    public UILabel m_inlayInfo;              //嵌入状态

    /// <summary>
    /// Both stay -1 until InitWithItem runs, and m_level also stays -1 for a spell without server
    /// data.
    /// </summary>
    public int m_spellId = -1;                 //法术ID

    public int m_level = -1;                    //当前法术等级

	/// <summary>
	/// Indexed by assigned key minus 3, so key 3 shows A1 and key 8 shows C2.
	/// </summary>
	List<string> m_inlayInfoDes = new List<string>() { "[5E7479]"+HKI18NDefine.Translate_25+"[-][C7E8EF]A1[-]", "[5E7479]"+HKI18NDefine.Translate_25+"[-][C7E8EF]B1[-]", "[5E7479]"+HKI18NDefine.Translate_25+"[-][C7E8EF]C1[-]", "[5E7479]"+HKI18NDefine.Translate_25+"[-][C7E8EF]A2[-]", "[5E7479]"+HKI18NDefine.Translate_25+"[-][C7E8EF]B2[-]", "[5E7479]"+HKI18NDefine.Translate_25+"[-][C7E8EF]C2[-]" };

    //初始化每个Item层
    public void InitWithItem(int _spellId)
    {
        m_spellId = _spellId;
        HKSpellDataBase data = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(m_spellId);
        // A name with exactly one dash keeps only its second part, so "X-Fire" becomes "Fire".
        // Names with no dash or with several dashes are kept whole.
        string[] safe = data.skill_name_i18n.Split('-');
        string skillname = string.Empty;
        if (safe.Length == 2)
        {
            skillname = safe[1];
        }
        else
        {
            skillname = data.skill_name_i18n;
        }
        m_nameLabel.text = "[C7E8EF]"+skillname+"[-]";
        Dictionary<int, HKSpellItemData> spellLevelData = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData;
        // A spell missing from the server data is shown as locked, and the method returns before
        // the key caption, icon and level are set.
        if (!spellLevelData.ContainsKey(m_spellId))
        {
            HKDebug.Log("服务器没有此数据" + m_spellId);
            SetGameobjectEnable(false);
            return;
        }
        HKSpellItemData spellItemData = spellLevelData[m_spellId];
        // A value above -1 is taken as an assigned key in the range 3 to 8 and indexed as key-3.
        int spellInlayKey = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().SpellaAssembleKey(m_spellId);
        if (spellInlayKey > -1)
        {
            m_inlayInfo.gameObject.SetActive(true);
            m_inlayInfo.text = m_inlayInfoDes[spellInlayKey - 3];
        }
        else
        {
            m_inlayInfo.gameObject.SetActive(false);
            m_inlayInfo.text = string.Empty;
        }
        HKIconManager.SetImage(m_iconSprite, HKAtlasDefine.SKILL_ICON, data.skill_icon);
        // This overwrites the plain name set earlier with the name plus the level.
        m_nameLabel.text = "[C7E8EF]"+skillname+"[-][5E7479]"+"Lv."+"[-][C7E8EF]"+ spellItemData.level+"[-]";
        m_level = spellItemData.level;
        SetGameobjectEnable(true);
    }

    void ShowUpgradeLevelFalg()
    {
        bool UpgradeSpellItem = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().TodoWithSpellItem(m_spellId);
        bool UpgradeInlaySpellItem = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().TodoWithInlaySpellItem(m_spellId);
        bool condition = UpgradeSpellItem || UpgradeInlaySpellItem;
        m_canUpgradeSprite.gameObject.SetActive(condition);
    }

    /// <summary>
    /// The icon and lock flag are always opposites. When the spell is locked, the unlock level is
    /// shown from the spell data and the key caption is cleared; if there is no spell data, the
    /// unlock text is left empty.
    /// </summary>
    void SetGameobjectEnable(bool _unlock)
    {
        m_iconSprite.enabled = _unlock;
        m_unlockFalg.enabled = !_unlock;
        if (_unlock)
        {
            m_unlockLevel.gameObject.SetActive(false);
        }
        else
        {
            m_unlockLevel.gameObject.SetActive(true);
            HKSpellDataBase data = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(m_spellId);
            if (data != null)
            {
                m_unlockLevel.text = "[5E7479]"+"Lv."+"[-][C7E8EF]" + data.unlock_level + "[-][5E7479]解锁[-]";
                m_inlayInfo.gameObject.SetActive(false);
                m_inlayInfo.text = string.Empty;
            }
            else
            {
                m_unlockLevel.text = string.Empty;
            }
        }
        ShowUpgradeLevelFalg();
    }


}
