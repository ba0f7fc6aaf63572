/*
 * Shows one skill slot of a mercenary: icon, name, level, a lock overlay and an upgrade hint.
 * SetData resolves the skill model through HKMercenSpellManager. For an unlearned skill it uses
 * the level 1 model and ends with Clear. ShowTips reads the isGetSkill flag that these two leave
 * behind.
 */
using UnityEngine;

public class HKMercenSkillItem : MonoBehaviour
{
    /// <summary>
    /// 技能图标
    /// </summary>
    public UISprite m_Icon;
    /// <summary>
    /// 技能名称
    /// </summary>
    public UILabel m_NameLabel;
    /// <summary>
    /// 技能等级
    /// </summary>
    public UILabel m_Lv;
    /// <summary>
    /// 未学习技能锁遮罩
    /// </summary>
    public UISprite m_lockSprite;
    /// <summary>
    /// 技能可升级提示
    /// </summary>
    public UISprite spriteTips;
    [HideInInspector]
    public HKMercenSpellModel currSpellModel;
    [HideInInspector]
    public bool isGetSkill = false;
    void Start()
    {

    }

    void Update()
    {

    }

    public void SetData(int _spellId, int _spellLevel, bool _isGetSkill, bool showLevel = true)
    {
        if (!_isGetSkill)
        {
            currSpellModel = HKSingletonMonoBehaviour<HKMercenSpellManager>.GetInstance().GetMercenSpellModel(_spellId, 1);
            SetName(currSpellModel.skill_name_i18n);
            HKIconManager.SetImage(m_Icon, HKAtlasDefine.SKILL_ICON, currSpellModel.skill_icon);
            // Clear runs after the name and icon are set, so an unlearned slot keeps them while
            // showing the lock, an empty level and a tinted icon.
            Clear();
            return;
        }
        currSpellModel = HKSingletonMonoBehaviour<HKMercenSpellManager>.GetInstance().GetMercenSpellModel(_spellId, _spellLevel);
        isGetSkill = true;
        m_lockSprite.gameObject.SetActive(false);
        SetName(currSpellModel.skill_name_i18n);
        m_Lv.text = "[7eabd8]Lv.[c7e8ef]" + _spellLevel;
        m_Lv.gameObject.SetActive(showLevel);
        // White restores the icon after Clear has tinted it with Color(0, 1, 1).
        m_Icon.color = new Color(1, 1, 1);
        HKIconManager.SetImage(m_Icon, HKAtlasDefine.SKILL_ICON, currSpellModel.skill_icon);
    }

    public void Clear()
    {
        m_Icon.color = new Color(0, 1, 1);
        m_Lv.text = string.Empty;
        m_lockSprite.gameObject.SetActive(true);
        isGetSkill = false;
    }
    
    private void SetName(string _name)
    {
        // Names of two characters or fewer get two spaces after the first character: a
        // two-character name AB shows as "A  B", and a one-character name ends with the two
        // spaces.
        if (_name.Length > 2)
        {
            m_NameLabel.text = _name;
        }
        else
        {
            m_NameLabel.text = string.Format("{0}  {1}", _name.Substring(0, 1), _name.Substring(1));
        }
    }

    public void ShowTips(bool _isGetSkill, HKMercenBaseData currData,int _spellId, int _spellLevel)
    {
        // Checks the isGetSkill field set by SetData or Clear, not the _isGetSkill argument. A
        // learned skill shows the hint only when VerifyMercenSkill returns true.
        if (!isGetSkill)
        {
            spriteTips.gameObject.SetActive(false);
            return;
        }
        spriteTips.gameObject.SetActive(HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().VerifyMercenSkill(currData, _spellId, _spellLevel));
    }
}
