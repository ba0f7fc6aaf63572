/*
 * Shows one mercenary skill in a detail panel and sends the requests to upgrade it or to obtain
 * it. SetData, or SetDataForUpGrade after it looks up a model by spell id and level, stores the
 * mercenary id, skill model and mercenary data in fields. It then fills either the acquired panel,
 * with current and next level, or the not-acquired panel, with the requirement for item 9409.
 * OnBtnClick, wired to both buttons in Awake, reads those fields back, so one of the SetData
 * methods must run before any click. SetMercenHunData fills the same labels for display only, with
 * the upgrade and stone parts hidden.
 */
using UnityEngine;
public class HKMercenSkill : MonoBehaviour {
    /// <summary>
    /// 名称
    /// </summary>
    public UILabel m_LabelName;
    /// <summary>
    /// 描述
    /// </summary>
    public UILabel m_LabelDesc;
    /// <summary>
    /// 显示相关：是否获得技能 =》 true
    /// </summary>
    public GameObject m_ShowByGetSkill;
    /// <summary>
    /// 显示相关：当前等级
    /// </summary>
    public UILabel m_currentLevel;
    /// <summary>
    /// 显示相关：下一级等级
    /// </summary>
    public UILabel m_nextLevel;
    /// <summary>
    /// 显示相关: 当前等级描述
    /// </summary>
    public UILabel m_currentLevelDes;
    /// <summary>
    /// 显示相关: 下一级等级描述
    /// </summary>
    public UILabel m_nextLevelDes;
    /// <summary>
    /// 显示相关: 升级所需数值显示
    /// </summary>
    public UILabel m_costLabel;
    /// <summary>
    /// 升级按钮
    /// </summary>
    public UIButton m_btnUpGrade;
    /// <summary>
    /// 技能石数量
    /// </summary>
    public UILabel labelSkillStone;
    /// <summary>
    /// 升级GameObject
    /// </summary>
    public GameObject upgradeGO;
    /// <summary>
    /// 技能石GameObject
    /// </summary>
    public GameObject skillStoneObj;
    /// <summary>
    /// 显示相关: 没有获得技能显示
    /// </summary>
    public GameObject m_ShowByNoSkill;
    /// <summary>
    /// 显示相关: 没有获得技能获得技能需要的物品名称
    /// </summary>
    public UILabel labelReelTitle;
    /// <summary>
    /// 显示相关: 没有获得技能获得技能需要消耗
    /// </summary>
    public UILabel m_ReelLabel;
    /// <summary>
    /// 显示相关: 没有获得技能获得技能需要的icon
    /// </summary>
    public UISprite spriteReelIcon;
    /// <summary>
    /// 获取按钮
    /// </summary>
    public UIButton m_btnReel;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public GameObject m_btnClose;
    /// <summary>
    /// 当前技能id
    /// </summary>
    [HideInInspector]
    public int currId = 0;

    /// <summary>
    /// 当前佣兵id
    /// </summary>
    private int mercenId = 0;
    /// <summary>
    /// Skill model and mercenary data from the last SetData call; OnBtnClick checks the skill's
    /// level and next-level cost against the mercenary's level and spell points.
    /// </summary>
    private HKMercenSpellModel currmodel;
    private HKMercenBaseData currMercenData;
    void Awake()
    {
        // Both buttons share one handler, which tells them apart through UIButton.current.
        EventDelegate.Add(m_btnUpGrade.onClick, OnBtnClick);
        EventDelegate.Add(m_btnReel.onClick, OnBtnClick);
    }
    private void OnBtnClick()
    {
        UIButton uiButton = UIButton.current;
        if (uiButton == m_btnUpGrade)
        {
            // If the upgrade module is not open, the click ends here, before the level and point
            // checks.
            if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.MercenSkillUpgrade, true))
            {
                return;
            }
            //判断技能等级是否超过佣兵等级
            if (currmodel.skill_level >= currMercenData.level)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("技能等级不能超过佣兵等级", false);
                return;
            }
            //判断当前拥有的所有的技能点总和叫是否小于下一级所需的技能点 如果小则判断技能点加上拥有的技能石能否达到技能升级
            if (currMercenData.spellPoint < currmodel.next_level_skill_point)
            {
                int skillStoneCount = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9404);
                if ((currMercenData.spellPoint + skillStoneCount) < currmodel.next_level_skill_point)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("技能点不足", false);
                    return;
                }
            }
            // The request carries only the mercenary id and skill id; this method changes no
            // points, counts or labels itself.
            HKRequestManager.getInstance().MercenUpdateSpell(mercenId, currId);
        }
        else if (uiButton == m_btnReel)
        {
            int leftCount = 0;
            // GetIndexByMinNum returns an index for item 9409 and writes its remaining count to
            // leftCount; MercenReel later receives that index.
            int minIndex = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().GetIndexByMinNum(9409, out leftCount);
            // With none left, the shortage message uses the item's localized name, or an empty
            // name if the item data is missing. The item source window then opens in its Lack
            // mode, with MercenWindow passed as the window type.
            if (leftCount <= 0)
            {
                HKItemDataBase itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(9409);
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("{0}数量不足", itemData==null?string.Empty: itemData.name_i18n), false);
                GameObject _go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemFromWindow);
                HKUIItemFromWindow _itemFromWd = _go.GetComponent<HKUIItemFromWindow>();
                HKItemDataBase item = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(9409);
                _itemFromWd.Init(item, HKUIDefine.WindowType.MercenWindow, HKUIItemFromWindow.FromType.Lack);
                return;
            }
            HKRequestManager.getInstance().MercenReel(mercenId, minIndex, currId);
        }
    }
    void Start()
    {

    }

    /// <summary>
    /// Plays the upgrade sound, resolves the model for the given spell id and level through
    /// HKMercenSpellManager, and always shows it as an acquired skill.
    /// </summary>
    public void SetDataForUpGrade(int _mercenId, int _tempSpellId, int _tempSpellLevel, HKMercenBaseData currData)
    {
        HKAudio.Play("Sound_UI_Fx_SpriteUpgrade");
        HKMercenSpellModel _model = HKSingletonMonoBehaviour<HKMercenSpellManager>.GetInstance().GetMercenSpellModel(_tempSpellId, _tempSpellLevel);
        SetData(_mercenId, _model, true, currData);
    }


    /// <summary>
    /// Stores the ids, model and mercenary data that OnBtnClick and SetSkillLevel read later, then
    /// toggles the two panels by isGetSkill. The name and description get NGUI color tags around
    /// the localized text.
    /// </summary>
    public void SetData(int _mercenId, HKMercenSpellModel model, bool isGetSkill, HKMercenBaseData currData)
    {
        // Turned back on here because SetMercenHunData hides it.
        skillStoneObj.SetActive(true);
        mercenId = _mercenId;
        currId = model.id;
        currmodel = model;
        currMercenData = currData;
        m_LabelName.text = string.Format("[C6E8EF]{0}[-]", model.skill_name_i18n);
        m_LabelDesc.text = "[5F7379]" + model.des_i18n;
        m_ShowByGetSkill.gameObject.SetActive(isGetSkill);
        m_ShowByNoSkill.gameObject.SetActive(!isGetSkill);
        if (isGetSkill)
        {
            m_currentLevel.text = "[5F7477]Lv.[C6E7EC]" + model.skill_level.ToString();
            m_currentLevelDes.text = "[5B7276]" + model.effect_i18n + "[-]";
            // The next-level and cost labels come from SetSkillLevel, which looks up level plus
            // one for currId.
            SetSkillLevel(currData);
        }
        else
        {
            int reelCount = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9409);
            // The required amount is fixed at 1, and its color tag depends on the owned count:
            // C7E8ED when at least one is owned, FF0000 otherwise. For example, with 0 owned the
            // label reads 1/0 and the 1 carries FF0000.
            m_ReelLabel.text = string.Format("[{2}]{0}[-][2fdcd6]/[-][C7E8ED]{1}[-]", 1, reelCount.ToString(), reelCount >= 1 ? "C7E8ED" : "FF0000");
            ///得到物品信息
            HKUIShowItemFromButton button = spriteReelIcon.GetComponent<HKUIShowItemFromButton>();
            // The icon's HKUIShowItemFromButton gets the same item id that the obtain branch of
            // OnBtnClick checks.
            button.ItemId = 9409;
            HKItemDataBase _itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(9409);
            HKIconManager.SetImage(spriteReelIcon, HKAtlasDefine.ITEM_ICON, _itemModel.icon);
            labelReelTitle.text = _itemModel.name_i18n;
        }
    }

    /// <summary>
    /// Display-only fill: mercenId becomes 0, currMercenData null, the skill stone and upgrade
    /// objects are hidden, and the acquired panel is always shown. When no model exists for level
    /// plus one, the next-level label is hidden and its description says the maximum level has been
    /// reached.
    /// </summary>
    public void SetMercenHunData(HKMercenSpellModel model)
    {
        skillStoneObj.SetActive(false);
        upgradeGO.SetActive(false);
        mercenId = 0;
        currId = model.id;
        currmodel = model;
        currMercenData = null;
        m_LabelName.text = string.Format("[C6E8EF]{0}[-]", model.skill_name_i18n);
        m_LabelDesc.text = "[5F7379]" + model.des_i18n;
        m_ShowByGetSkill.gameObject.SetActive(true);
        m_ShowByNoSkill.gameObject.SetActive(false);
        m_currentLevel.text = "[5F7477]Lv.[C6E7EC]" + model.skill_level.ToString();
        m_currentLevelDes.text = "[5B7276]" + model.effect_i18n + "[-]";
        HKMercenSpellModel _nextModel = HKSingletonMonoBehaviour<HKMercenSpellManager>.GetInstance().GetMercenSpellModel(currId, currmodel.skill_level + 1);
        if (_nextModel != null)
        {
            m_nextLevel.text = "[5F7477]Lv.[C6E7EC]" + _nextModel.skill_level.ToString();
            m_nextLevelDes.text = "[5B7276]" + _nextModel.effect_i18n + "[-]";
        }
        else
        {
            m_nextLevel.gameObject.SetActive(false);
            m_nextLevelDes.text = "[5B7276]下一级效果：已达到最大等级[-]";
        }

    }
    /// <summary>
    /// Refreshes the count of item 9404 and the next-level part. A null model for currId at level
    /// plus one marks the maximum level, which hides the upgrade object and the next-level label.
    /// Needs currmodel set by SetData first.
    /// </summary>
    public void SetSkillLevel(HKMercenBaseData currData)
    {
        labelSkillStone.text = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9404).ToString();
        HKMercenSpellModel _nextModel = HKSingletonMonoBehaviour<HKMercenSpellManager>.GetInstance().GetMercenSpellModel(currId, currmodel.skill_level + 1);

        if (_nextModel != null)
        {
            // The cost color compares only spell points with next_level_skill_point, without the
            // 9404 count that OnBtnClick adds. For example, 3/5 shows FF0000 even when two of item
            // 9404 would let the upgrade request through.
            m_costLabel.text = string.Format("[{2}]{0}[-][2fdcd6]/[-][C7E8ED]{1}[-]", currData.spellPoint, currmodel.next_level_skill_point.ToString(), (currData.spellPoint >= currmodel.next_level_skill_point) ? "C7E8ED" : "FF0000");
            upgradeGO.SetActive(true);
            m_nextLevel.gameObject.SetActive(true);
            m_nextLevel.text = "[5F7477]Lv.[C6E7EC]" + _nextModel.skill_level.ToString();
            m_nextLevelDes.text = "[5B7276]" + _nextModel.effect_i18n + "[-]";
        }
        else
        {
            m_nextLevel.gameObject.SetActive(false);
            upgradeGO.SetActive(false);
            m_nextLevelDes.text = "[5B7276]下一级效果：已达到最大等级[-]";
        }
    }
}
