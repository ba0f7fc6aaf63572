/*
 * Shows an item's detail panel: an icon preview with the owned count, the level and class
 * requirement, equipment stats, rune effect, extra magic stats and the description. Init looks the
 * item up, resets totalHeight and then calls the Show methods in a fixed order. Each section is
 * placed at minus totalHeight and then adds its own height, so the sections stack downward, and
 * reordering the calls changes the layout. OnOpen moves the window under the front UI root before
 * opening, and the scroll bar is reset shortly after Init.
 */
using System.Collections.Generic;
using UnityEngine;

//HK UI:物品属性窗口 用于展示道具 装备 符文属性信息
public class HKUIItemInfomationWindow : HKUIWindowBase
{
    //道具信息
    public UIProgressBar properessBar;

    public UITable table;

    public HKMaterialItem MaterialItem;
    public UILabel itemLvLabel;

    //基础属性
    public GameObject propertyInfo;
    public UIGrid PropertyGrid;
    public HKUIItemPropertyPre propertyPrefab;
    public UILabel jobLabel;
    public UILabel lvLabel;

    //简介
    public GameObject descInfo;
    public UILabel itemDescLabel;

    //符文属性
    public GameObject runeInfo;
    public UILabel runeTipLabel;
    public UILabel runeTitleLabel;
    public UILabel runeDescLabel;

    //魔法属性
    public GameObject magicInfo;
    public UILabel magicTipLabel;
    public UIGrid magic_items;
    public UILabel[] Magic_title;
    public UILabel[] Magic_value;
    /// <summary>
    /// Set from the looked-up item, or -1 when the lookup fails.
    /// </summary>
    int itemKind = -1;

    HKItemDataBase currentItemModel;

    /// <summary>
    /// The running vertical offset in local units; each section is placed at its negative and then
    /// grows it by the section height plus a gap.
    /// </summary>
    float totalHeight;


    /// <summary>
    /// Reparenting only happens when the front root object is found, but the UIFront layer is
    /// applied to every child whenever the current parent has another name.
    /// </summary>
    public override void OnOpen()
    {
        if (transform.parent.name != "HKUI Root_Front(2D)")
        {
            GameObject UIFront = GameObject.Find("HKUI Root_Front(2D)");
            if (UIFront != null)
            {
                transform.parent = UIFront.transform;
            }

            List<Transform> allChild = HKFindTools.GetAllChildren(transform);
            foreach (Transform trans in allChild)
            {
                trans.gameObject.layer = LayerMask.NameToLayer("UIFront");
            }
        }
        base.OnOpen();
    }


    /// <summary>
    /// Item view with no rune and no magic stats; the null list sends ShowMagicInfo down its empty
    /// path.
    /// </summary>
    public void Init(int _itemId)
    {
        Init(_itemId, 0, 0, 0,null);
    }

    public void Init(int _itemId, int runeId, int runeLevel, int runeOdds,List<HKProperty> listPro)
    {
        // Unknown ids draw nothing; GetItemModel has already logged the error and closed the bag
        // window.
        if (!GetItemModel(_itemId))
        {
            return;
        }

        totalHeight = 0;
        ShowBaseInfo();
        ShowProperty();
        ShowRuneInfo(runeId, runeLevel, runeOdds);
        ShowMagicInfo(listPro);
        ShowDescInfo();

        // The scroll bar is set to 0 through DelayExecute 0.02 seconds after the sections are
        // filled, not immediately.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.02f, () => { properessBar.value = 0; });
    }

    bool GetItemModel(int _itemId)
    {
        currentItemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(_itemId);

        if (currentItemModel == null)
        {
            itemKind = -1;
            HKDebug.Error("找不到物品:" + _itemId);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BagWindow, true);
            return false;
        }
        itemKind = currentItemModel.kind;
        return true;
    }

    /// <summary>
    /// Builds a temporary HKItemDataL just for the preview. The count depends on kind: gold and
    /// diamonds come from the hero and stay unset when there is no hero, mercenary items use the
    /// mercenary count from HKMercenNetData, and everything else uses the inventory total. Stones
    /// always show level 1, and equipment also shows its class restriction.
    /// </summary>
    void ShowBaseInfo()
    {
        jobLabel.gameObject.SetActive(false);
        if (MaterialItem != null)
        {
            HKItemDataL l = new HKItemDataL();
            l.itemModel = currentItemModel;
            l.itemModelId = currentItemModel.id;
            l.grade = (byte)currentItemModel.grade;

            if (currentItemModel.kind == HKItemDefine.ItemKind.ItemKind_moneny)
            {
                if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero != null)
                {
                    l.num = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.gold;
                }
            }
            else if (currentItemModel.kind == 22)
            {
                if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero != null)
                {
                    l.num = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond();
                }
            }
            else if (currentItemModel.kind == HKItemDefine.ItemKind.Mercen)
            {
                int hunNum = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenHunNumForItemId(l.itemModelId);
                l.num = (short)hunNum;
            }
            else
            {
                int itemNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(l.itemModel.id);
                l.num = (short)itemNum;
            }

            MaterialItem.SetData(l);

            if (currentItemModel.kind == HKItemDefine.ItemKind.Stone)
            {
                itemLvLabel.text = string.Format("[7eadb8]使用等级:Lv.[c7e8ef]{0}[-][-]", 1);
                lvLabel.text = "[7eadb8]Lv.[c7e8ef]1[-][-]";
            }
            else if (currentItemModel.IsEquip())
            {
                itemLvLabel.text = string.Format("[7eadb8]使用等级:Lv.[c7e8ef]{0}[-][-]", currentItemModel.grade_limit);
                lvLabel.text = "[7eadb8]Lv.[-][c7e8ef]" + currentItemModel.grade_limit + "[-]";
                jobLabel.gameObject.SetActive(true);
                jobLabel.text = "【"+HKSpriteDefine.GetOccName((HKSpriteDefine.HKPlayerState)currentItemModel.occupation_limit)+"】";
            }
            else
            {
                itemLvLabel.text = string.Format("[7eadb8]使用等级:Lv.[c7e8ef]{0}[-][-]", currentItemModel.grade_limit);
                lvLabel.text = "[7eadb8]Lv.[-][c7e8ef]" + currentItemModel.grade_limit + "[-]";
            }
        }
    }

    /// <summary>
    /// Placed last, below every other section, and adds the label height plus a 20 unit gap.
    /// </summary>
    void ShowDescInfo()
    {
        if (itemDescLabel != null)
        {
            itemDescLabel.transform.localPosition = new Vector3(0, totalHeight * -1f, 0);
            itemDescLabel.text = "[7eadb8]" + currentItemModel.des_i18n + "[-]";
            if (!string.IsNullOrEmpty(itemDescLabel.text))
            {
                totalHeight += itemDescLabel.height + 20;
            }
        }
    }

    /// <summary>
    /// Destroys the old stat rows first because the grid is reused between Init calls. For
    /// equipment, base and fashion stats both add rows to the same grid. The height counts two
    /// entries per row, rounded up, so 5 stats with cellHeight 30 give 3 rows, 90 units, plus a 20
    /// unit gap. Items that are not equipment hide the section and add no height.
    /// </summary>
    void ShowProperty()
    {
        List<Transform> transList = PropertyGrid.GetChildList();
        foreach (Transform trans in transList)
        {
            Destroy(trans.gameObject);
        }

        int childCount = 0;
        if (currentItemModel.IsEquip())
        {
            if (currentItemModel.baseProperty != null)
            {
                propertyInfo.transform.localPosition = new Vector3(0, totalHeight * -1f, 0);
                propertyInfo.SetActive(true);

                for (int i = 0; i < currentItemModel.baseProperty.Count; i++)
                {
                    HKProperty temp = currentItemModel.baseProperty[i];
                    GameObject go = NGUITools.AddChild(PropertyGrid.gameObject, propertyPrefab.gameObject);
                    HKUIItemPropertyPre pre = go.GetComponent<HKUIItemPropertyPre>();
                    pre.Init(temp);
                    go.SetActive(true);
                    childCount++;
                }
            }
            if (currentItemModel.fashionProperty != null)
            {
                propertyInfo.transform.localPosition = new Vector3(0, totalHeight * -1f, 0);
                propertyInfo.SetActive(true);

                for (int i = 0; i < currentItemModel.fashionProperty.Count; i++)
                {
                    HKProperty temp = currentItemModel.fashionProperty[i];
                    GameObject go = NGUITools.AddChild(PropertyGrid.gameObject, propertyPrefab.gameObject);
                    HKUIItemPropertyPre pre = go.GetComponent<HKUIItemPropertyPre>();
                    pre.Init(temp);
                    go.SetActive(true);
                    childCount++;
                }
            }

            PropertyGrid.Reposition();
            totalHeight += PropertyGrid.cellHeight * Mathf.CeilToInt(childCount / 2f) + 20;
        }
        else
        {
            propertyInfo.SetActive(false);
        }
    }

    /// <summary>
    /// With no rune id, equipment of grade 5 or higher shows a tip line that takes 60 units, and
    /// other items show nothing and add no height. A rune id missing from the table also shows the
    /// tip. Otherwise the rune description is used as a format string, with the skill name, rune
    /// level and buff name as arguments {0}, {1} and {2}.
    /// </summary>
    void ShowRuneInfo(int runeId, int runeLevel, int runeOdds)
    {
        runeInfo.transform.localPosition = new Vector3(0, totalHeight * -1f, 0);
        if (runeId <= 0)
        {
            runeTitleLabel.enabled = false;
            runeDescLabel.enabled = false;

            if (currentItemModel.kind == HKItemDefine.ItemKind.Equip && currentItemModel.grade >= 5)
            {
                runeTipLabel.enabled = true;
                totalHeight += 60;
            }
            else
            {
                runeTipLabel.enabled = false;
            }
            return;
        }

        ItemRuneRandom data = HKSingletonMonoBehaviour<HKItemRunneRandomDataManager>.GetInstance().GetItemRuneRandomDataById(runeId);
        if (data == null)
        {
            runeTitleLabel.enabled = false;
            runeDescLabel.enabled = false;
            runeTipLabel.enabled = true;
            totalHeight += 60;
            return;
        }

        runeTitleLabel.enabled = true;
        runeDescLabel.enabled = true;
        runeTipLabel.enabled = false;

        HKSpellDataBase spellData = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(data.skill_id);
        HKBuffData buffData = HKSingletonMonoBehaviour<HKBuffDataManager>.GetInstance().GetBuffDataById(data.buff_id, runeLevel);
        runeTitleLabel.text = string.Format("[7eadb8]" + data.des_i18n + "[-]", "[77e8ef]" + spellData.skill_name_i18n + "[-]", "[77e8ef]" + runeLevel + "[-]", "[77e8ef]" + buffData.name_i18n + "[-]");
        runeDescLabel.text = "[7eadb8]" + buffData.name_i18n + ":" + buffData.buff_des_i18n + "[-]";
        totalHeight += runeTitleLabel.height + runeDescLabel.height + 40;
    }

    /// <summary>
    /// Magic stats fill a fixed set of label slots: entries beyond Magic_title's length are not
    /// shown, and unused slots are hidden through their parent object. Each value is parsed as a
    /// double to choose a colour from the item's level limit and the stat key, and the title and
    /// value share that colour. With no stats, equipment with a level limit of 30 or more and grade
    /// 3 or more gets the tip line and 60 units.
    /// </summary>
    void ShowMagicInfo(List<HKProperty> listPro)
    {
        magicInfo.transform.localPosition = new Vector3(0, totalHeight * -1f, 0);
        if (listPro == null || listPro.Count==0)
        {
            magic_items.gameObject.SetActive(false);
            if (currentItemModel.kind==HKItemDefine.ItemKind.Equip && currentItemModel.grade_limit >= 30 && currentItemModel.grade>=3)
            {
                totalHeight += 60;
                magicTipLabel.enabled = true;
            }
            else
            {
                magicTipLabel.enabled = false;
            }
            return;
        }

        magicTipLabel.enabled = false;
        magic_items.gameObject.SetActive(true);
        for (int i = 0,iMax=Magic_title.Length; i < iMax; i++)
        {
            if (i<listPro.Count)
            {
                Magic_value[i].transform.parent.gameObject.SetActive(true);
                var _prop = listPro[i];
                var _type=HKSpritePropertyDefine.GetPropertyType(_prop.propertyKey);
                Magic_title[i].text = _type.keyname;
                Magic_value[i].text = _prop.strValue;
                UILabel titleLabel= Magic_title[i];
                var color=HKItemDefine.GetMagicQuality(currentItemModel.grade_limit, _prop.propertyKey, double.Parse(_prop.strValue));
                Magic_value[i].color = color;
                titleLabel.color = color;
            }
            else
            {
                Magic_value[i].transform.parent.gameObject.SetActive(false);
            }
            magic_items.Reposition();
        }

        // The block height is one grid cell per shown magic row.
        totalHeight += magic_items.cellHeight * Mathf.Min(listPro.Count, Magic_title.Length) + 40;
    }
}
