/*
 * Renders one inventory entry (HKItemDataL) into a list cell made of NGUI widgets. The list calls
 * OnSetItemData, which passes the data to init. init first blanks the cell with hideOrShowAll,
 * then sets the icon, selection and rune glow. It then goes to initEquipInfo for equipment and to
 * initStoneInfo for every other item. Equipment shows level, job, capacity, a worn mark, an
 * upgrade arrow and gem slots; other items show stone attributes or a stack count.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 列表中item,不宜过多功能
/// </summary>
public class HKItemViewL : BaseListItem
{
    // 道具列表的手势copy item;
    public UIDragScrollView dsv;
    public UILabel name;
    public UISprite icon;
    public UISprite equip_grade1;
    public UILabel stateLabel;
    //附魔光
    public UISprite runeEffectSp;
    public UILabel level;
    public UILabel JobLabel;
    /// <summary>
    /// 时装剩余天数
    /// </summary>
    public UILabel timeLabel;
    public UILabel validityLabel;
    /// <summary>
    /// Countdown component added to validityLabel the first time a timed fashion item is shown,
    /// then re-enabled when the cell is reused.
    /// </summary>
    HKSimpleTicks validityTicks;
    /// <summary>
    /// 可装备的战力
    /// </summary>
    public UILabel zhanli;
    public UISprite gsSp;
    /// <summary>
    /// 战力标志，表明是否已经穿上
    /// </summary>
    public UISprite zhanliUpOrDown;
    /// <summary>
    /// 已装备的标志
    /// </summary>
    public UILabel inBodyLabel;
    public GameObject stoneGo;
    /// <summary>
    /// 镶嵌宝石显示
    /// </summary>
    public List<UISprite> stoneBgList;
    public List<UISprite> baoshis;
    public UILabel stoneAttrTitleLabel;
    public UILabel stoneAttrValueLabel;
    public UISprite selected_bg;
    /// <summary>
    /// 空格
    /// </summary>
    public UISprite null_grid;
    /// <summary>
    /// 物品装备时的id  【空装备栏时不做标识】
    /// </summary>
    public int id;
    /// <summary>
    /// 模型ID
    /// </summary>
    public int m_modelId;
    public UILabel num;
    /// <summary>
    /// 为空就为true
    /// </summary>
    public bool itemIsNull;
    /// <summary>
    /// Slot of the bound item, copied from the data in init and reset to 0 whenever the cell is
    /// blanked.
    /// </summary>
    public short postion;
    public short _postion = -1;
    public HKItemDataL data;
    public string numPrefix = string.Empty;
	/// <summary>
	/// Shared by every instance: when it is false, initEquipInfo never turns on stateLabel for a
	/// level or job mismatch.
	/// </summary>
	public static bool stateLabelActive=true;

    //开启或关闭全部显示
    public void hideOrShowAll(bool hideOrShow)
    {
        name.text = string.Empty;
        icon.enabled = hideOrShow;
        equip_grade1.enabled = hideOrShow;
        if (runeEffectSp != null)
        {
            runeEffectSp.enabled = false;
        }
        if (stoneBgList != null)
        {
            for (int i = 0; i < stoneBgList.Count; i++)
            {
                stoneBgList[i].enabled = hideOrShow;
            }
        }
        if (baoshis != null && baoshis.Count != 0)
        {
            for (int i = 0; i < baoshis.Count; i++)
            {
                baoshis[i].enabled = hideOrShow;
            }
        }

        if (stoneAttrTitleLabel != null)
        {
            stoneAttrTitleLabel.text = string.Empty;
        }
        if (stoneAttrValueLabel != null)
        {
            stoneAttrValueLabel.text = string.Empty;
        }

        if (inBodyLabel != null)
        {
            inBodyLabel.enabled = false;
        }

        if (stateLabel != null)
        {
            stateLabel.enabled = false;
        }

        if (JobLabel != null)
        {
            JobLabel.text = string.Empty;
        }


        if (timeLabel != null)
        {
            // The time label is hidden by deactivating its parent GameObject.
            timeLabel.transform.parent.gameObject.SetActive(false);
        }
        if (validityLabel != null)
        {
            validityLabel.text = string.Empty;
        }
        if (validityTicks != null)
        {
            validityTicks.enabled = false;
        }


        zhanli.text = string.Empty;
        gsSp.enabled = hideOrShow;
        zhanliUpOrDown.enabled = false;
        selected_bg.enabled = hideOrShow;

        if (num != null)
        {
            num.text = string.Empty;
        }
        if (level != null)
        {
            level.text = string.Empty;
        }
        postion = 0;
    }

    public override void OnSetItemData(int index, object obj)
    {
        base.OnSetItemData(index, obj);
        // The list passes the data as an object; anything that is not an HKItemDataL arrives as
        // null and renders an empty cell.
        init(obj as HKItemDataL);
    }

    public void init(HKItemDataL _data)
    {
        data = _data;

        // Null data marks an empty slot: everything is hidden and no other setup runs.
        if (data == null)
        {
            itemIsNull = true;
            hideOrShowAll(!itemIsNull);
            return;
        }

        itemIsNull = false;
        hideOrShowAll(!itemIsNull);

        // Restores the highlight stored on the data, so a selection survives when the cell is
        // rebound.
        SetSelectState(data.isSelected);//显示物品是否被选中的状态

        id = data.itemid;
        m_modelId = data.itemModelId;
        if (stateLabel != null)
        {
            stateLabel.enabled = false;
        }
        // 加载icon;
        HKIconManager.SetImage(icon, HKAtlasDefine.ITEM_ICON, data.itemModel.icon);

        // The rune glow appears only on gold or orange items with a non-zero runeId; other grades
        // keep it hidden. Gold gives about (0.75, 0, 0.29) and orange about (1, 0.44, 0); 0 / 255
        // is integer division and yields 0.
        if (runeEffectSp != null && data.runeId != 0)
        {
            if (data.grade == (int)HKItemDefine.ItemGradeType.Gold)
            {
                runeEffectSp.color = new Color(191f / 255f, 0 / 255, 75f / 255f);
                runeEffectSp.enabled = true;
            }
            else if (data.grade == (int)HKItemDefine.ItemGradeType.Orange)
            {
                runeEffectSp.color = new Color(255f / 255f, 111 / 255f, 0 / 255);
                runeEffectSp.enabled = true;
            }
        }


        //  进来颜色的白色初始化
        name.color = (Color.white);

        if (data.itemModel.IsEquip())
        {
            initEquipInfo(data);
        }
        else
        {
            initStoneInfo(data);

            zhanli.text = string.Empty ;
            gsSp.enabled = (false);
        }
        postion = data.postion;


        if (timeLabel != null)
        {
            // For fashion suits, live_time_type 1 and 2 select the fixed day-count texts, and any
            // other value, including -1, selects the third text.
            if (data.itemModel.kind == HKItemDefine.ItemKind.FashionSuit)
            {
                timeLabel.transform.parent.gameObject.SetActive(true);
                string strTemp = string.Empty;
                switch (data.itemModel.live_time_type)
                {
                    case 1:
                        strTemp = "7天";
                        break;
                    case 2:
                        strTemp = "30天";
                        break;
                    default:
                        strTemp = "永久";
                        break;
                }
                timeLabel.text = strTemp;
            }
            else
            {
                timeLabel.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    private void initEquipInfo(HKItemDataL data)
    {
        string suitName = string.Empty;
        if (data.SuitModel != null)
        {
            suitName = data.SuitModel.suit_name_i18n;
        }

        // The text is appended because hideOrShowAll already emptied name.text. For example,
        // strengthenGrade 3 gives the suit name, the item name and " +3", all colored by grade; a
        // grade of 0 adds no suffix.
        name.text += HKItemDefine.ColoringWidthGradeFontColor_str(suitName + data.itemModel.name_i18n + (data.strengthenGrade > 0 ? " +" + data.strengthenGrade : string.Empty), data.grade);
        string path = HKItemDefine.getGradeImg(data.grade);
        HKIconManager.SetImage(equip_grade1, HKAtlasDefine.COMMON_ICON, path);
        if (data.itemModel.kind == HKItemDefine.ItemKind.FashionSuit)
        {
            if (validityLabel != null)
            {
                // A live_time_type of -1 means the item does not expire: it gets fixed text and
                // any running countdown is stopped. Otherwise one HKSimpleTicks is created, or
                // reused, and restarted from GetRealTime with a prefix text.
                if (data.itemModel.live_time_type == -1)
                {
                    validityLabel.text = ("永久");
                    if (validityTicks != null)
                    {
                        validityTicks.enabled = false;
                    }
                }
                else
                {
                    if (validityTicks == null)
                    {
                        validityTicks = validityLabel.gameObject.AddComponent<HKSimpleTicks>();
                        validityTicks.label = validityLabel;
                    }
                    else
                    {
                        validityTicks.enabled = true;
                    }
                    validityTicks.Begin(data.GetRealTime(), "剩余");
                }
            }
        }
        else
        {
            if (level != null)
            {
				// The state label marks equipment the hero cannot use: here, a required level
				// above the hero's level; below, a different occupation. Both checks also need
				// stateLabelActive.
				if(stateLabelActive&&stateLabel!=null&&data.itemModel.grade_limit> HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level)
                    {
					stateLabel.enabled=true;
					}
                level.text = "[7eadb8]Lv.[-][c7e8ef]" + data.itemModel.grade_limit + "[-]";
            }
            if (JobLabel != null)
            {
                JobLabel.text = "【" + HKSpriteDefine.GetOccName((HKSpriteDefine.HKPlayerState)data.itemModel.occupation_limit) + "】";
							if (stateLabelActive&&stateLabel != null && data.itemModel.occupation_limit!=HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation) {
								stateLabel.enabled = true;
							}
                JobLabel.color = new Color(126 / 255f, 173 / 255f, 184 / 255f);
							if (level != null) {
								// The job label takes the level label's x position and keeps its
								// own y and z.
								JobLabel.transform.localPosition = new Vector3(level.transform.localPosition.x, JobLabel.transform.localPosition.y, JobLabel.transform.localPosition.z);
							}
            }
        }
        // Capacity is shown for all equipment, whether worn or not.
        gsSp.enabled = true;
        zhanli.text = data.capacity + "";
        if (num != null)
        {
            num.text = string.Empty;
        }
        if (HKItemDefine.IsInBody(data.postion))
        {
            if (inBodyLabel != null)
            {
                inBodyLabel.enabled = true;
                // The worn mark goes 10 units past the name's width. For example, a name at x 20
                // with width 120 puts the mark at x 150, with z forced to 0.
                inBodyLabel.transform.localPosition = new Vector3(name.transform.localPosition.x + name.width + 10, inBodyLabel.transform.localPosition.y,0f);
            }
        }
        else
        {
            // For unworn items matching the hero's occupation, the arrow shows when that equipment
            // slot is empty or holds an item with lower capacity; equal capacity shows no arrow.
            if (data.itemModel.occupation_limit == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation)
            {
                HKItemDataL item = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemByPostion(data.itemModel.equipment_position);
                if (item == null || item.capacity < data.capacity)
                {
                    zhanliUpOrDown.enabled = true;
                }
            }
        }
        int stoneId;
        // Slot i exists only if i < StoneIds.Length, and a stone id of 0 is an empty socket that
        // shows its background but no gem. baoshis is indexed with the same i, so it needs at
        // least as many entries as stoneBgList. For example, StoneIds {0, 15} with four
        // backgrounds shows two sockets, only the second with a gem, and hides the last two.
        for (int i = 0; i < stoneBgList.Count; i++)
        {
            if (i < data.StoneIds.Length)
            {
                if (!stoneBgList[i].enabled)
                {
                    stoneBgList[i].enabled = true;
                }
                stoneId = data.StoneIds[i];
                if (stoneId == 0)
                {
                    baoshis[i].enabled = false;
                }
                else
                {
                    baoshis[i].enabled = true;
                    HKItemDataBase stone = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(stoneId);
                    // 加载icon;
                    HKIconManager.SetImage(baoshis[i], HKAtlasDefine.ITEM_ICON, stone.icon);
                }
            }
            else
            {
                if (baoshis[i].enabled)
                {
                    baoshis[i].enabled = false;
                }
                if (stoneBgList[i].enabled)
                {
                    stoneBgList[i].enabled = false;
                }
            }

        }
    }

    private void initStoneInfo(HKItemDataL data)
    {
        // Stones get the stone grade frame and color, plus their attribute name and a "+" value;
        // other items that are not equipment use the general grade frame and color.
        if (data.itemModel.kind == HKItemDefine.ItemKind.Stone)
        {
            string gradeImgStr = HKItemDefine.getStoneGradeImg(data.grade);
            HKIconManager.SetImage(equip_grade1, HKAtlasDefine.COMMON_ICON, gradeImgStr);
            name.text = HKItemDefine.ColoringWidthGradeFontColor_Stone_str(data.itemModel.name_i18n, data.grade);
            HKPropertyType hkproperty = HKSpritePropertyDefine.GetPropertyType(data.itemModel.stoneProperty.propertyKey);
            if (stoneAttrTitleLabel != null)
            {
                stoneAttrTitleLabel.text = hkproperty.keyname;
            }
            if (stoneAttrValueLabel != null)
            {
                stoneAttrValueLabel.text = "+" + data.itemModel.stoneProperty.strValue;
            }
            if (level != null)
            {
                level.text = "[7eadb8]Lv.[-][c7e8ef]" + data.itemModel.grade_limit + "[-]";
            }

        }
        else
        {
            string gradeImgStr = HKItemDefine.getGradeImg(data.grade);
            HKIconManager.SetImage(equip_grade1, HKAtlasDefine.COMMON_ICON, gradeImgStr);
            name.text = HKItemDefine.ColoringWidthGradeFontColor_str(data.itemModel.name_i18n, data.grade);
        }
        // Here the state label depends only on the required level being above the hero's level.
        if (stateLabel != null && data.itemModel.grade_limit > HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level)
        {
            stateLabel.enabled = true;
        }

        if (level != null)
        {
            level.text = "[7eadb8]Lv.[-][c7e8ef]" + data.itemModel.grade_limit + "[-]";

            level.text = "[7eadb8]Lv.[-][c7e8ef]" + data.itemModel.grade_limit + "[-]";
        }

        // Items that are not equipment never show gem sockets.
        if (baoshis != null && baoshis.Count != 0)
        {
            for (int i = 0; i < baoshis.Count; i++)
            {
                baoshis[i].enabled = false;
            }
        }
        if (stoneBgList != null && stoneBgList.Count != 0)
        {
            for (int i = 0; i < stoneBgList.Count; i++)
            {
                stoneBgList[i].enabled = false;
            }
        }
        if (num != null)
        {
            // A count is shown only above one. For example, num 5 with numPrefix "x" shows "x5",
            // and a single item shows nothing.
            if (data.num > 1)
            {
                num.text = numPrefix + data.num;
            }
            else
            {
                num.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Lets a caller force the state label on or off after init has set it.
    /// </summary>
    public void SetStateLabelActive(bool _isShow)
    {
        if (stateLabel != null)
        {
            stateLabel.enabled = (_isShow);
        }
    }

    /// <summary>
    /// NGUI sends OnClick to the clicked object; this passes the cell to onItemClick when a handler
    /// is set.
    /// </summary>
    void OnClick()
    {
        if (onItemClick != null)
        {
            onItemClick(this);
        }
    }

    /// <summary>
    ///  仅仅用于显示物品在列表中的选择
    /// </summary>
    public void SetSelectState(bool _isSelect)
    {
        // The flag is also stored on the data, which is where init reads it back.
        if (data != null)
        {
            data.isSelected = _isSelect;
        }

        //为了重复刷新状态,提高效率,判断了一下
        if (selected_bg.enabled != _isSelect)
        {
            selected_bg.enabled = (_isSelect);
        }
    }
}
