/*
 * Shows one HKMercenAndItemModel in a slot. Null data shows the placeholder; otherwise the icon,
 * quality frame and coloured name are filled, with a grade sprite for a mercenary or a count label
 * for an item. NGUI's OnClick is passed on through OnItemClick with this slot.
 */
using UnityEngine;

public class HKMercenAndItemShow : MonoBehaviour
{
    public GameObject showDataGO;
    public UISprite spriteIcon;
    public UISprite m_leftQuality;
    public UILabel nameLabel;
    public UILabel labelNum;
    public UISprite m_SpriteGrade;
    public UISprite m_SpriteElement;
    public GameObject defaultGO;

    [HideInInspector]
    public HKMercenAndItemModel currData;

    public delegate void OnItemClickDelegate(HKMercenAndItemShow _item);
    public OnItemClickDelegate OnItemClick = null;

    public void SetData(HKMercenAndItemModel _data)
    {
        if (_data == null)
        {
            ShowDefault();
            return;
        }
        // Shows the data object without clearing currData, which is set on the next line.
        ShowDefault(false);

        currData = _data;
        IsShow(currData.type);
        if (currData.type == HKMercenAndItemModel.recruityType.mercen)
        {
            SetMercen(currData);
        }
        else if (currData.type == HKMercenAndItemModel.recruityType.item)
        {
            SetItem(currData);
        }
        
    }



    void SetMercen(HKMercenAndItemModel item)
    {
        HKMercenBaseData mercenData = item.mercenBaseData;
        // Needs mercenBaseData to be set whenever type is mercen.
        HKMercenModel _mercenModel = mercenData.model;

        HKIconManager.SetImage(spriteIcon,
                HKAtlasDefine.MERCEN_ICON,
                _mercenModel.icon);

        m_leftQuality.spriteName = HKItemDefine.getGradeImg((byte)mercenData.model.grade);


        // The name is wrapped in NGUI colour markup, with the colour string taken from the grade
        // and [-] ending the colour.
        nameLabel.text = string.Format("[{0}]{1}[-]", HKItemDefine.getGradeFontColor_Str((byte)_mercenModel.grade), _mercenModel.m_name_i18n);
        m_SpriteGrade.spriteName = HKItemDefine.GetMercenGradeIcon((byte)_mercenModel.grade);

        if (m_SpriteElement != null)
        {
            string iconStr = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetIconNameByElement(_mercenModel.element);
            HKIconManager.SetImage(m_SpriteElement,
                    HKAtlasDefine.COMMON_ICON,
                    iconStr);
        }
    }

    void SetItem(HKMercenAndItemModel item)
    {
        var itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(item.itemId);
        // An unknown item id returns early and leaves whatever icon and name the slot showed
        // before.
        if (itemData == null)
        {
            return;
        }
        gameObject.SetActive(true);

        nameLabel.text = string.Format("[{0}]{1}[-]", HKItemDefine.getGradeFontColor_Str((byte)itemData.grade), itemData.name_i18n);

        
        if (labelNum != null)
        {
            // A count of 1 leaves the label empty; 5 shows "5".
            labelNum.text = item.itemNum == 1 ? string.Empty : item.itemNum.ToString();
        }

        //icon
        if (itemData.kind == 23)
        {
            HKIconManager.SetImage(spriteIcon,
                    HKAtlasDefine.MERCEN_ICON,
                    itemData.icon);
        }
        else
        {
            HKIconManager.SetImage(spriteIcon,
                HKAtlasDefine.ITEM_ICON,
                    itemData.icon);
        }
        string icon = HKItemDefine.getGradeImg((byte)itemData.grade);
        HKIconManager.SetImage(m_leftQuality, HKAtlasDefine.COMMON_ICON, icon);

        if (m_SpriteElement != null)
        {
            HKIconManager.SetImage(m_SpriteElement, HKAtlasDefine.CITY_ICON, "UI_Baby_Card_front_Icon");
        }
    }

    void IsShow(HKMercenAndItemModel.recruityType _type)
    {
        // A mercenary shows its grade sprite and hides the count; an item does the reverse.
        var b = HKMercenAndItemModel.recruityType.mercen == _type;
        m_SpriteGrade.gameObject.SetActive(b);
        if (labelNum != null)
        {
            labelNum.gameObject.SetActive(!b);
        }




    }


    /// <summary>
    /// true clears currData and shows only the placeholder; false shows the data object and hides
    /// the placeholder.
    /// </summary>
    public void ShowDefault(bool b = true)
    {
        if (b)
        {
            currData = null;
        }
        showDataGO.SetActive(!b);
        defaultGO.SetActive(b);
    }


    /// <summary>
    /// Does nothing when no OnItemClick handler is set.
    /// </summary>
    void OnClick()
    {
        if (OnItemClick != null)
        {
            OnItemClick(this);
        }
    }
}
