/*
 * Shows a panel of passive skills, with one item per passive model from HKSpellPassiveDataManager,
 * each placed at a fixed slot, and the details of the selected item. Awake and OnEnable both build
 * or refresh the item dictionary, and OnEnable then reselects the last owned item or the first
 * model in the list. Selecting an item fills the labels from the level-1 model. If the player owns
 * the passive, it also shows the current level and the next level's cost; otherwise it shows the
 * unlock requirement. The upgrade button sends PassiveUpgrade only when enough items are held, and
 * otherwise opens the item-source window. m_spellPassiveItem and m_passiveId carry the selection
 * between these paths.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 被动技能界面
/// </summary>
public class HKSpellPassiveLayer:MonoBehaviour
{
    /// <summary>
    /// Keyed by passive id. An entry can compare equal to null once its component is destroyed;
    /// InitWithPassiveList detects this and recreates the item.
    /// </summary>
    public Dictionary<int, HKSpellPassiveItem> m_passiveItemDic = new Dictionary<int, HKSpellPassiveItem>();

    public GameObject m_gird;

    public UILabel m_nameLabel;
    public UILabel m_disLabel;
    public UILabel m_unlockDes;
    public UILabel m_nextLevelDataLabel;
    public UILabel m_currentlevelLabel;
    public UILabel m_currentLevel;
    public UILabel m_nextLevel;
    public UILabel m_costLabel;
    public UISprite m_upgradeItemSprite;
    public UILabel m_upgradeItemNumLabel;
    public UISprite m_upgradeButtonBackGround; 
    public UIButton m_updateButton;
    public UIButton m_checkUpgradeInfoButton;
    public UISprite m_selectFlagSprite;

    /// <summary>
    /// Set only in the owned branch of SelectPassiveId. After an unowned item is clicked, it still
    /// refers to the previous owned item, and the upgrade and info buttons act on that item.
    /// </summary>
    private HKSpellPassiveItem m_spellPassiveItem;
    /// <summary>
    /// Id of the most recently clicked item, owned or not. UpdateRedPoint reads it, so it is 0
    /// until the first selection.
    /// </summary>
    private int m_passiveId;

    /// <summary>
    /// Local positions under m_gird, indexed by each model's position in the data list. There are
    /// eight slots (0-7), so a ninth model makes the lookup in CreatePassiveItemObject throw
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<int, Vector3> m_itemPositionV3 = new Dictionary<int, Vector3>()
    {
        {0,new Vector3(26.3f,-88.32f,0)},
        {1,new Vector3(303.3f,39.2f,0)},
        {2,new Vector3(583f,-89.3f,0)},
        {3,new Vector3(133.6f,-295.7f,0)},
        {4,new Vector3(475.2f,-296.2f,0)},
        {5,new Vector3(26.3f,-517.1f,0)},
        {6,new Vector3(306,-644.3f,0)},
        {7,new Vector3(584,-517.4f,0)},
    };

    void Awake()
    {
        // Unity runs Awake before OnEnable, so on first activation this runs twice: the first pass
        // creates the items and the second pass finds them and calls InitWithItem.
        InitWithPassiveList();

        // Handlers are added here once rather than in OnEnable, so re-enabling the panel does not
        // register them again.
        EventDelegate.Add(m_updateButton.onClick, UpdatePassive);
        EventDelegate.Add(m_checkUpgradeInfoButton.onClick, CheckUpgradeItemInfo);
    }

    void OnEnable()
    {
        InitWithPassiveList();
        // Must follow InitWithPassiveList, because the selection looks items up in
        // m_passiveItemDic.
        InitWithPassiveItem();
    } 

    private void InitWithPassiveList()
    {
        List<HKSkill_passiveModel> datalist= HKSingletonMonoBehaviour<HKSpellPassiveDataManager>.GetInstance().GetPassiveModeList();
        HKSkill_passiveModel model = null;

        for (int i = 0; i < datalist.Count; i++)
        {
            model = datalist[i];
            HKSpellPassiveItem item;
            // Three cases: a missing id creates an item; a stored null is removed before being
            // recreated, because Add throws on a duplicate key; a live item is refreshed in place.
            if (m_passiveItemDic.TryGetValue(model.id,out item))
            {
                if (item == null)
                {
                    m_passiveItemDic.Remove(model.id);
                    CreatePassiveItemObject(model.id, i);

                }
                else
                {
                    item.InitWithItem(model.id);
                }
               

            }
            else
            {
                CreatePassiveItemObject(model.id, i);
            }



        }
        UpdateRedPoint();
    }


    void CreatePassiveItemObject(int _passiveId, int _index)
    {
        GameObject itemObject = HKResLoad.GetInstance().Load("PassiveItem", true, AssetBundleType.Prefab, "HKUI/Prefab/Spell", false) as GameObject; 
        itemObject.transform.parent = m_gird.transform;
        itemObject.transform.localScale = Vector3.one;
        // The object name is the slot index, not the passive id.
        itemObject.name =_index.ToString();
        itemObject.transform.localPosition = Vector3.zero;
        // The click handler receives this GameObject, and SelectPassiveId reads its
        // HKSpellPassiveItem.
        UIEventListener.Get(itemObject).onClick += SelectPassiveId;
        HKSpellPassiveItem spellItem = itemObject.GetComponent<HKSpellPassiveItem>();
        itemObject.transform.localPosition = m_itemPositionV3[_index];
        spellItem.InitWithItem(_passiveId);
        // Add throws if the id is already present, which is why callers remove stale entries
        // first.
        m_passiveItemDic.Add(_passiveId, spellItem);
    }


    public void InitWithPassiveItem()
    {
        // Reselecting the last owned item refreshes its labels. With none, the first model in the
        // list is used; an empty list makes list[0] throw.
        if (m_spellPassiveItem != null)
        {
            SelectPassiveId(m_spellPassiveItem.gameObject);
        }
        else
        {
            HKSpellPassiveItem item;
            var list = HKSingletonMonoBehaviour<HKSpellPassiveDataManager>.GetInstance().GetPassiveModeList();
            if (m_passiveItemDic.TryGetValue(list[0].id, out item))
            {
                SelectPassiveId(m_passiveItemDic[list[0].id].gameObject);
            }
        }
    }
    /// <summary>
    /// 播放完成特效
    /// </summary>
    IEnumerator PlayEffect()
    {
        GameObject tempGameObject = HKResLoad.GetInstance().Load("FX_UI_Finished", true, AssetBundleType.Prefab, "FX/UI", false) as GameObject;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(tempGameObject.GetComponent<ParticleSystem>(), true);
        // The effect plays for one second and is then switched off through the same UI manager
        // call.
        yield return new WaitForSeconds(1.0f);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(tempGameObject.GetComponent<ParticleSystem>(), false); ;
    }

    public void UpgradeSucess()
    {
        StartCoroutine(PlayEffect());
    }

    private void SelectPassiveId(GameObject _gameObject)
    {
        HKAudioCommon.playSelected();
        HKSpellPassiveItem item = _gameObject.GetComponent<HKSpellPassiveItem>();
        m_passiveId = item.m_spellPassiveId;
        // The level-1 model supplies the description, and for unowned passives also the name and
        // unlock level, whatever the player's level.
        HKSkill_passiveModel model = HKSingletonMonoBehaviour<HKSpellPassiveDataManager>.GetInstance().GetSpellPassiveModel(m_passiveId, 1);
        m_disLabel.text = "[7eadb8]" + model.des_i18n+"[-]";
        m_selectFlagSprite.transform.position = _gameObject.transform.position;
        m_selectFlagSprite.transform.localScale = Vector3.one;
        // Called after m_passiveId is set, so the red point reflects the new selection.
        UpdateRedPoint(); 
        Dictionary<int, int> playerData = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_passiveData;
        // A key in m_passiveData means the passive is owned; its value is the current level.
        if (playerData.ContainsKey(m_passiveId))
        {
            m_spellPassiveItem = item;
            m_unlockDes.gameObject.SetActive(false);
            HKSkill_passiveModel activeSkill = HKSingletonMonoBehaviour<HKSpellPassiveDataManager>.GetInstance().GetSpellPassiveModel(m_passiveId, playerData[m_passiveId]);
            m_nameLabel.text = "[C7E8EF]" + activeSkill.skill_name_i18n + "[-]";

            m_currentlevelLabel.text = "[7eadb8]" + activeSkill.effect_i18n + "[-]";
            m_currentLevel.text = string.Format("[7eadb8]{0}[-][C7E8EF]{1}[-]", "Lv.", playerData[m_passiveId]);
            m_costLabel.gameObject.SetActive(true);
            // The next-level model; null means no further level. For example, level 3 looks up
            // level 4, and if that is missing the Translate_46 text is shown and the upgrade
            // button is hidden.
            HKSkill_passiveModel passiveModel = HKSingletonMonoBehaviour<HKSpellPassiveDataManager>.GetInstance().GetSpellPassiveModel(m_passiveId, playerData[m_passiveId]+1);

            if (passiveModel != null)
            {
                string cost = HKNumberUtil.ItemValueFormat_Gold(passiveModel.study_mondy, true);
                // The gold cost gets one color tag when the hero's gold covers study_mondy and
                // another when it does not.
                if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.gold >= passiveModel.study_mondy)
                {
                    cost = string.Format("[C7E8EF]{0}[-]", cost);
                }
                else
                {
                    cost = string.Format("[AA1236]{0}[-]", cost);
                }
                m_costLabel.text = cost;
                HKItemDataBase itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(passiveModel.study_item_id);
                if (itemModel != null)
                {
                    m_upgradeItemSprite.spriteName = itemModel.icon;
                    m_checkUpgradeInfoButton.normalSprite = itemModel.icon;
                    m_checkUpgradeInfoButton.hoverSprite = itemModel.icon;
                }

                int haveCount = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(passiveModel.study_item_id);
                // For example, holding 3 of a required 5 puts the 3 in the shortfall color, giving
                // a label that reads "3/5".
                string upgradeItemNumLabel = haveCount >= passiveModel.study_item_num ? string.Format("[C7E8EF]{0}[-]", haveCount) : string.Format("[AA1236]{0}[-]", haveCount);
                string costStr = string.Format("[C7E8EF]{0}[2FDCD6]{1}[-]{2}[-]", upgradeItemNumLabel, "/", passiveModel.study_item_num);
                m_upgradeItemNumLabel.text = costStr;

                // Shows the next level's effect, followed by the required role level in
                // parentheses.
                m_nextLevelDataLabel.text = "[7eadb8]" + passiveModel.effect_i18n+"\n(" + HKI18NDefine.Translate_27 + "Lv.[C7E8EF]" + passiveModel.upgrade_role_level_limit + "[-])"+"[-]";
                m_updateButton.gameObject.SetActive(true);

                UILabel updateButtonLabel = m_updateButton.GetComponentInChildren<UILabel>();
                if (updateButtonLabel != null)
                {
                    // The stage flag chooses between two translated button captions.
                    updateButtonLabel.text = passiveModel.stage ? HKI18NDefine.Translate_30 : HKI18NDefine.Translate_68;
                }
                m_nextLevel.text = string.Format("[7eadb8]{0}[-][C7E8EF]{1}[-]", "Lv.", playerData[m_passiveId]+1);
            }
            else
            {
                m_nextLevelDataLabel.text = "[7eadb8]" + HKI18NDefine.Translate_46 + "[-]";
                m_costLabel.text = string.Empty;
                m_updateButton.gameObject.SetActive(false);

                m_nextLevel.text = string.Format("[7eadb8]{0}[-][C7E8EF]{1}[-]", "Lv.", playerData[m_passiveId]+1);
            }
        }
        else
        {
            // Unowned branch: shows the unlock level from the level-1 model, clears the level
            // labels and hides the cost and the upgrade button.
            m_unlockDes.gameObject.SetActive(true);
            m_unlockDes.text = string.Format("[7eadb8]{0}[-][C7E8EF]{1}[-][7eadb8]{2}[-]", 
                HKI18NDefine.Translate_31,model.unlock_level,HKI18NDefine.Translate_29);
            m_currentLevel.text = string.Empty;
            m_nextLevel.text = string.Empty;
            m_currentlevelLabel.text = string.Empty;
            m_nextLevelDataLabel.text = string.Empty; 
            m_costLabel.gameObject.SetActive(false);
            m_updateButton.gameObject.SetActive(false);
            m_nameLabel.text = "[C7E8EF]" + model.skill_name_i18n + "[-]";
        }
    }

    public void RefreshSpellPassive()
    {
        // Does nothing until an owned item has been selected. The labels are refreshed first, then
        // the list, and the list refresh recomputes the red point.
        if (m_spellPassiveItem!=null)
        {
            SelectPassiveId(m_spellPassiveItem.gameObject);
            InitWithPassiveList();
        }
    }

    private void CheckUpgradeItemInfo()
    {
        if (m_spellPassiveItem == null)
        {
            return;
        }
        // The next level comes from the item's own m_level plus one, not from m_passiveData. At
        // the last level the model is null and no window opens.
        HKSkill_passiveModel passiveModel = HKSingletonMonoBehaviour<HKSpellPassiveDataManager>.GetInstance().GetSpellPassiveModel(m_spellPassiveItem.m_spellPassiveId, m_spellPassiveItem.m_level + 1);
        if (passiveModel == null)
        {
            return;
        }
        GameObject ga = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemFromWindow);
        HKUIItemFromWindow itemFromWindow = ga.GetComponent<HKUIItemFromWindow>();
        HKItemDataBase itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(passiveModel.study_item_id);
        int haveCount = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(passiveModel.study_item_id);

        // The window opens in Lack mode unless the held count meets study_item_num.
        HKUIItemFromWindow.FromType fromType = HKUIItemFromWindow.FromType.Lack;
        if (haveCount >= passiveModel.study_item_num)
        {
            fromType = HKUIItemFromWindow.FromType.Normal;
        }
        itemFromWindow.Init(itemModel,HKUIDefine.WindowType.SkillWindow, fromType);
    }

    /// <summary>
    /// 技能升级，需要消费道具和GOLD
    /// </summary>
    private void UpdatePassive()
    {
        HKAudioCommon.playSelected();
        // The module-open check comes first, and a closed module returns with no feedback beyond
        // the click sound.
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.BeiDongSkillUpgrade))
        { 
            return;
        }
        if (m_spellPassiveItem == null)
        {
            return;
        }
        HKSkill_passiveModel passiveModel = HKSingletonMonoBehaviour<HKSpellPassiveDataManager>.GetInstance().GetSpellPassiveModel(m_spellPassiveItem.m_spellPassiveId, m_spellPassiveItem.m_level + 1);
        if (passiveModel == null)
        {
            return;
        }
        int haveCount = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(passiveModel.study_item_id);

        // Only the item count is checked before the request; gold is not checked here. A shortfall
        // opens the item-source window instead.
        if (haveCount >= passiveModel.study_item_num)
        {
            HKRequestManager.getInstance().PassiveUpgrade(m_spellPassiveItem.m_spellPassiveId);
        }
        else
        {
            CheckUpgradeItemInfo();
        }
    }

    void UpdateRedPoint()
    {
        bool bo = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().TodoWithPassiveItem(m_passiveId);
        // The red-point flag is shown on the upgrade button's HKUIButton.
        m_updateButton.GetComponent<HKUIButton>().IsShowTips = bo;
    }
}
