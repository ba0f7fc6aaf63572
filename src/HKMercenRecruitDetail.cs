/*
 * Fills the recruit detail panel from one `HKMercenBaseData` and its config model: icon, grade
 * frames, coloured name, element, description, the stat labels and the halo. It then lays out one
 * skill row per `spellData` entry. The skill rows are pooled in `m_skillList` and reused by index
 * across calls. New rows are added only when a mercenary has more skills than any shown before,
 * and surplus rows are hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKMercenRecruitDetail : MonoBehaviour
{
    /// <summary>
    /// Expects `_data.model` to be set, since the model is read on the first line without a check.
    /// </summary>
    public void SetData(HKMercenBaseData _data)
    {
        HKMercenModel model = _data.model;
        // Grade is cast to byte for every grade lookup. A grade outside 0–255 would wrap before
        // reaching those helpers.
        HKIconManager.SetImage(this.spriteIcon, HKAtlasDefine.MERCEN_ICON, model.icon, false);
        this.m_leftQuality.spriteName = HKItemDefine.getGradeImg((byte)_data.model.grade);
        this.m_GradeIcon.spriteName = HKItemDefine.GetMercenGradeIcon((byte)model.grade);
        // Wraps the localized name in colour markup: the grade colour string goes inside the first
        // bracket pair, and `[-]` closes the colour.
        this.nameLabel.text = string.Format("[{0}]{1}[-]", HKItemDefine.getGradeFontColor_Str((byte)model.grade), model.m_name_i18n);
        this.m_SpriteElement.spriteName = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetIconNameByElement(model.element);
        this.m_LabelElement.text = CommonTools.GetMercenElement(_data);
        this.m_Des.text = model.mercen_des_i18n;
        this.max_hp.text = _data.hp.ToString();
        this.attack.text = _data.attack.ToString();
        this.defence.text = _data.defense.ToString();
        this.crt.text = _data.critical.ToString();
        this.crt_resistance.text = _data.critical_break.ToString();
        this.crt_magnification.text = _data.critical_multiple.ToString();
        this.crt_magnification_reduction.text = _data.critical_break_multiple.ToString();
        this.powerValue.text = _data.PowerValue.ToString();
        this.add_hp.text = model.add_hp.ToString();
        this.add_defence.text = model.add_defence.ToString();
        this.add_attack.text = model.add_attack.ToString();
        // The halo sprite is shown only for a positive halo id. The label and icon are filled only
        // in that case, so with no halo the label keeps its previous text.
        this.m_SpriteHalo.gameObject.SetActive(_data.haloId > 0);
        if (_data.haloId > 0)
        {
            HKMercenHalo mercenHaloById = HKSingletonMonoBehaviour<HKMercenHaloManager>.GetInstance().GetMercenHaloById(_data.haloId, _data.haloLevel);
            this.m_LabelHalo.text = mercenHaloById.halo_name_i18n;
            this.m_SpriteHalo.spriteName = mercenHaloById.icon;
        }
        // `rowIndex` pairs the n-th skill entry with the n-th pooled row. For example, with 2
        // pooled rows and 3 skills, rows 0 and 1 are reused and a third row is created.
        int rowIndex = 0;
        foreach (KeyValuePair<int, int> keyValuePair in _data.spellData)
        {
            HKMercenSkillItem hkmercenSkillItem;
            if (rowIndex < this.m_skillList.Count)
            {
                hkmercenSkillItem = this.m_skillList[rowIndex];
            }
            else
            {
                // Grows the pool by loading the skill item prefab, parenting its component under
                // the grid and resetting its scale to 1, then adding it to the list so later calls
                // reuse it.
                GameObject original = HKResLoad.GetInstance().Load("MercenSkillItem", true, AssetBundleType.Prefab, "HKUI/Prefab/Mercen", true) as GameObject;
                hkmercenSkillItem = original.GetComponent<HKMercenSkillItem>();
                hkmercenSkillItem.transform.parent = this.m_skillGameObject.transform;
                hkmercenSkillItem.transform.localScale = Vector3.one;
                this.m_skillList.Add(hkmercenSkillItem);
            }
            hkmercenSkillItem.gameObject.SetActive(true);
            // Names the row after the skill id.
            hkmercenSkillItem.gameObject.name = keyValuePair.Key.ToString();
            hkmercenSkillItem.SetData(keyValuePair.Key, 1, true, false);
            rowIndex++;
        }
        // Hides pooled rows from index `spellCount` onward. For example, with 5 pooled rows and
        // `spellCount` 3, rows 3 and 4 are deactivated.
        if (_data.spellCount < this.m_skillList.Count)
        {
            for (int i = _data.spellCount; i < this.m_skillList.Count; i++)
            {
                this.m_skillList[i].gameObject.SetActive(false);
            }
        }
        // The grid is re-laid-out only after all activations and deactivations, so hidden rows
        // leave no gaps.
        this.m_skillGameObject.Reposition();
    }

    public UISprite spriteIcon;

    public UISprite m_leftQuality;

    public UISprite spriteElement;

    public UILabel m_LabelElement;

    public UISprite m_GradeIcon;

    public UILabel nameLabel;

    public UISprite m_SpriteElement;

    public UISprite m_SpriteHalo;

    public UILabel m_LabelHalo;

    public UILabel m_Des;

    public UIGrid m_skillGameObject;

    public UILabel max_hp;

    public UILabel attack;

    public UILabel defence;

    public UILabel crt;

    public UILabel crt_resistance;

    public UILabel crt_magnification;

    public UILabel crt_magnification_reduction;

    public UILabel powerValue;

    public UILabel add_hp;

    public UILabel add_defence;

    public UILabel add_attack;

    public UISprite sprite_Close;

    /// <summary>
    /// Pool of skill rows. It may already hold inspector-assigned rows, which are used first.
    /// </summary>
    public List<HKMercenSkillItem> m_skillList = new List<HKMercenSkillItem>();
}
