/*
 * Renders one mercenary record as a list cell: icon, grade-coloured name, level, quality frame,
 * grade icon, star row and fight-status text. OnSetItemData is the list's entry point; it hides
 * the cell on null and otherwise hands the record to InitWityItem. InitWityItem also reads shared
 * singleton state: the list manager's comeFrome value picks the layout and the exp bonus label,
 * and the list manager or HKMercenNetData decides which frame marks the cell as selected.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class HKMercenItem : BaseListItem
{
    public UISprite m_iconSprite;
    public UISprite m_iconSpriteTips;
    public UISprite m_IconSpriteUnread;
    public UISprite m_selectSp;

    public UILabel m_nameLabel;
    public UILabel m_joinWarLabel;
    public UILabel m_levelLabel;
    public UISprite m_leftQuality;
    public UISprite m_GradeIcon;

    [HideInInspector]
    public bool m_joinDungeon = false;

    [HideInInspector]
    public int m_mercenId;

    public HKMercenBaseData data;

    public GameObject m_starListObj;
    public List<UISprite> m_starList;

    public UILabel label_UpGradeAddExp;
    public UISprite sprite_UpGradeAddExp;

    void Awake()
    {
    }

    public override void OnSetItemData(int index, object obj)
    {
        // On null the cell is hidden and data is cleared, so later reads see no stale record, and
        // base.OnSetItemData is skipped.
        gameObject.SetActive(obj != null);//收到的数据为空时，佣兵为空

        if (obj == null)
        {
            data = null;
            return;
        }
        InitWityItem(obj as HKMercenBaseData);
        base.OnSetItemData(index, obj);
    }

    public void InitWityItem(HKMercenBaseData _baseData)
    {
        data = _baseData;
        // Cached so the fight-status lookup below can query by id.
        m_mercenId = _baseData.id;
        var model = _baseData.model;

        // Without a model, the icon, name, level, quality and stars keep what the previous record
        // showed, but the steps after this block still run.
        if (model != null)
        {
            HKIconManager.SetImage(m_iconSprite, HKAtlasDefine.MERCEN_ICON, model.icon, true);
            m_iconSprite.height = 110;
            m_iconSprite.width = 110;

            m_nameLabel.text = string.Format("[{0}]{1}[-]", HKItemDefine.getGradeFontColor_Str((byte)model.grade), model.m_name_i18n);

            m_levelLabel.text = "[7eabd8]Lv.[c7e8ef]" + _baseData.level;
            m_leftQuality.spriteName = HKItemDefine.getGradeImg((byte)model.grade);
            m_GradeIcon.spriteName = HKItemDefine.GetMercenGradeIcon((byte)model.grade);

            // data was set just above, so count is starServer; with 3, the first three stars show,
            // and with 0 the whole row is hidden.
            int count = data != null ? data.starServer : 0;
            m_starListObj.gameObject.SetActive(count > 0);
            for (int i = 0; i < m_starList.Count; i++)
                m_starList[i].gameObject.SetActive(count > i);
        }

        m_joinWarLabel.text = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetFightStrForList(m_mercenId);

        m_joinDungeon = false;
        if (_baseData.MercenInDungeon())//佣兵在副本中
        {
            m_joinDungeon = true;
        }

        // Only the MercenQualityUpgradeLeft source shows the exp bonus and uses the raised layout
        // below.
        bool isLevelUp = HKSingletonMonoBehaviour<HKMercenListManager>.GetInstance().comeFrome == (int)HKMercenEnum.HKMercenListFrom.MercenQualityUpgradeLeft;
        label_UpGradeAddExp.gameObject.SetActive(isLevelUp);
        if (isLevelUp)
        {
            // Bonus is the model's exp (0 without a model) plus expAll, e.g. 50 + 120 shows
            // "+170".
            label_UpGradeAddExp.text = string.Format("+{0}", (model != null ? model.exp : 0) + _baseData.expAll);
            // Keeps the sprite 10 units past the label's width, so it follows the text length.
            sprite_UpGradeAddExp.transform.localPosition = new Vector3(label_UpGradeAddExp.width + 10, sprite_UpGradeAddExp.transform.localPosition.y);
        }

        m_nameLabel.transform.localPosition = new Vector3(m_nameLabel.transform.localPosition.x, isLevelUp ? 40 : 32);
        m_levelLabel.transform.localPosition = new Vector3(m_levelLabel.transform.localPosition.x, isLevelUp ? 40 : 32);

        m_starListObj.transform.localPosition = new Vector3(m_starListObj.transform.localPosition.x, isLevelUp ? 5 : -18);
        m_joinWarLabel.transform.localPosition = new Vector3(m_joinWarLabel.transform.localPosition.x, isLevelUp ? -40 : -23);

        // ShowTips reads data.unread, so data must already be set, which happens at the top of
        // this method.
        ShowTips(HKSingletonMonoBehaviour<HKMercenListManager>.GetInstance().IsSingleMercenItemTips(_baseData));

        //选中
         
        int comeFrom = HKSingletonMonoBehaviour<HKMercenListManager>.GetInstance().comeFrome;
        // Upgrade views take their selection from the material pick in HKMercenNetData; every
        // other view uses the list manager's selectedItemList.
        if (comeFrom == (int)HKMercenEnum.HKMercenListFrom.MercenQualityUpgradeLeft
            || comeFrom == (int)HKMercenEnum.HKMercenListFrom.MercenQualityUpgradeRight)
        {
            SetSelectState(HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().IsSelectForMaterialItem(_baseData));
        }
        else
        {

            SetSelectState(HKSingletonMonoBehaviour<HKMercenListManager>.GetInstance().selectedItemList.Contains(_baseData));
        }
    }

    public void SetSelectState(bool isSelect)
    {
        m_selectSp.spriteName = isSelect ? "PackageUI_Icon_infor_sel" : "UI_Icon_Frame_BG";
    }

    /// <summary>
    /// NGUI calls this through its click message; it forwards this cell only when a handler is set.
    /// </summary>
    private void OnClick()
    {
        if (onItemClick != null)
        {
            onItemClick(this);
        }
    }

    public void ShowTips(bool _isShow)
    {
        // When shown, exactly one marker appears: the unread one if data.unread, otherwise the
        // tips one; when hidden, neither appears.
        m_iconSpriteTips.gameObject.SetActive(_isShow && !data.unread);
        m_IconSpriteUnread.gameObject.SetActive(_isShow && data.unread);
    }
}
