/*
 * Confirms using or selling a stack of an inventory item. The player picks a count between 1 and a
 * computed cap, and the window then sends the request. SetData must be called first: it stores the
 * item, derives maxNum from the static operateType and the item kind, preselects that cap as
 * itemNum and fills the labels through UpdateTip. The plus and minus buttons and the text input
 * each change itemNum within bounds and call UpdateTip again. OK sends a use, skill-stone exchange
 * or sale request, and onClose then clears the item and hides the window.
 */
using System;
using UnityEngine;


//物品使用窗口
public class HKItemOperationConfirmWindow : HKUIWindowBase
{
    public UILabel titleLabel;

    public UIButton okBtn;

    public UIButton cancelBtn;

    public UIInput numInput;

    public UILabel tipLabel;

    public UIButton addBtn;

    public UIButton subBtn;

    public HKMaterialItem targetItem;

    public GameObject maskObj;

    public int maxNum = 0;

    public int itemNum = 0;

    private HKItemDataL itemData;

    /// <summary>
    /// Static, so every instance shares it, and it must be set before SetData, which reads it to
    /// pick the cap; OnBtnClick treats any value other than 1 as a sale.
    /// </summary>
    public static int operateType = 1;//1：使用 2：出售

    /// <summary>
    /// Applied to maxNum in SetData after the kind-specific cap, so a stack of 1500 opens with 999
    /// selected.
    /// </summary>
    private int CanShowMaxNum = 999;

    // Use this for initialization
    void Start()
    {
        EventDelegate.Add(okBtn.onClick, OnBtnClick);
        EventDelegate.Add(cancelBtn.onClick, OnBtnClick);
        EventDelegate.Add(addBtn.onClick, OnBtnClick);
        EventDelegate.Add(subBtn.onClick, OnBtnClick);
        UIEventListener.Get(maskObj).onClick += OnMaskClick;
        EventDelegate.Add(numInput.onSubmit, OnInputChange);
    }

    void Update()
    {

    }

    /// <summary>
    /// One handler serves all four buttons, and UIButton.current tells which one fired.
    /// </summary>
    void OnBtnClick()
    {
        UIButton btn = UIButton.current;
        if (btn == okBtn)
        {
            if (operateType == 1)
            {
                // Kind 12 items go through the mercenary stone exchange, which needs a mercenary
                // chosen beforehand in UseSkillStoneMercenId; zero means none is chosen, so a
                // failure tip is shown and the window stays open.
                if (itemData.itemModel.kind == 12)
                {
                    if (HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().UseSkillStoneMercenId == 0)
                    {
                        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("使用技能石失败");
                        return;
                    }

                    HKRequestManager.getInstance().MercenStoneExchange(HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().UseSkillStoneMercenId, itemData.postion, itemNum);
                }
                else
                {
                    // The count is narrowed to short for the request; the 999 cap from SetData and
                    // the clamping in OnInputChange keep it well inside that range.
                    HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().reqUseItem(itemData.postion, (short)itemNum);
                }
            }
            else
            {
                HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().reqSaleItem(itemData.postion, (short)itemNum);
            }
            onClose();
        }

        if (btn == cancelBtn)
        {
            onClose();
        }

        if (btn == addBtn)
        {
            // Steps stay within 1 to maxNum; at either bound the click does nothing and the labels
            // are not refreshed.
            if (itemNum < maxNum)
            {
                itemNum++;
                UpdateTip();
            }
        }

        if (btn == subBtn)
        {
            if (itemNum > 1)
            {
                itemNum--;
                UpdateTip();
            }
        }
    }
    /// <summary>
    /// Rebuilds the title, the effect or price line and the input text from itemNum. For a kind 1
    /// item with num 100 and itemNum 3, the tip shows a gold increase of 300. Kinds missing from
    /// the switch keep whatever tip text was there before.
    /// </summary>
    void UpdateTip()
    {
        if (operateType == 1)
        {
            titleLabel.text = "使用道具";
            switch (itemData.itemModel.kind)
            {
                case 1:
                    tipLabel.text = "金币增加:" + itemData.itemModel.num * itemNum;
                    break;
                case 3:
                    tipLabel.text = "经验增加:" + itemData.itemModel.num * itemNum;
                    break;
                case 5:
                    tipLabel.text = "HP增加:" + itemData.itemModel.num * itemNum;
                    break;
                case 6:
                    tipLabel.text = "MP增加:" + itemData.itemModel.num * itemNum;
                    break;
                case 7:
                    tipLabel.text = "体力增加:" + itemData.itemModel.num * itemNum;
                    break;
                case 17:
                    tipLabel.text = "精力增加:" + itemData.itemModel.num * itemNum;
                    break;
            }
        }
        else if (operateType == 2)
        {
            titleLabel.text = "出售道具:";
            tipLabel.text = "总售价:" + itemData.itemModel.sale_price * itemNum;
        }
        // Writing the count back keeps the input box in step after button clicks.
        numInput.value = itemNum.ToString();
    }

    /// <summary>
    /// Takes next_level_exp from the occupation table row for the level after the hero's current
    /// one, adds what is left of the current level, divides by the experience per item and floors.
    /// For example, 5000 plus (2000 minus 1500) gives 5500, and at 1000 per item that is 5. The
    /// result is then lowered to the stack size if that is smaller, and it is written to maxNum as
    /// well as returned.
    /// </summary>
    int GetMaxExpNum()
    {
        HKSpriteData heroData = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data;
        int level = (int)heroData.level;
        Table_OccupationLevel occCurrentLvData = HKSingletonMonoBehaviour<HKOccupationLevellManager>.GetInstance().GetOccupationLevelByLevel(heroData.occupation, level + 1);
        Int64 expNeed = occCurrentLvData.next_level_exp;

        Int64 expCanAdd = expNeed + (heroData.next_level_exp - heroData.curr_exp);

        double Max = expCanAdd / ((double)itemData.itemModel.num);
        maxNum = Mathf.FloorToInt((float)Max);
        if (itemData.num < maxNum)
        {
            maxNum = itemData.num;
        }
        return maxNum;
    }

    /// <summary>
    /// Runs when the input is submitted. On unparsable text TryParse leaves c at 0, so bad text
    /// becomes 1, the same as any value below 1; values above maxNum are clamped to maxNum.
    /// </summary>
    void OnInputChange()
    {
        int c = 1;
        int.TryParse(numInput.value, out c);
        if (c > maxNum)
        {
            numInput.value = maxNum.ToString();
            itemNum = maxNum;
        }
        else if (c < 1)
        {
            numInput.value = "1";
            itemNum = 1;
        }
        else
        {
            itemNum = c;
        }
        UpdateTip();
    }

    public void SetData(HKItemDataL _data)
    {
        itemData = _data;
        targetItem.SetData(itemData);

        if (operateType == 1)
        {
            if (itemData.itemModel.kind == 3)
            {
                maxNum = GetMaxExpNum();
            }
            else if (itemData.itemModel.kind==9)
            {
                // Kind 9 items can only be used one at a time when using.
                maxNum = 1;
            }
            else
            {
                maxNum = itemData.num;
            }
        }
        else
        {
            maxNum = itemData.num;
        }

        if (maxNum > CanShowMaxNum)
        {
            maxNum = CanShowMaxNum;
        }

        // The window opens with the largest allowed count preselected.
        itemNum = maxNum;
        UpdateTip();
    }

    private void OnMaskClick(GameObject go)
    {
        onClose();
    }

    /// <summary>
    /// Clears the preview, the item reference and the count before hiding, so SetData must be
    /// called again before the window is reused.
    /// </summary>
    private void onClose()
    {
        targetItem.SetData(null);
        itemData = null;
        itemNum = 0;
        gameObject.SetActive(false);
    }
}
