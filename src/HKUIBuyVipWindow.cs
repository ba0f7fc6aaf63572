/*
 * VIP purchase window that pages through VIP levels. CurrentLv is the page being viewed and drives
 * currentData and nextData, while heroData always follows the player's own level from
 * HKVIPDataController. OnOpen starts on the player's level, or on level 1 for level 0, and then
 * OnUpdateInfo fills the header with the player's level, the next level and the recharge still
 * needed. SetPreInfo fills the page itself: the perk lines, the two gift-pack cards and the page
 * buttons. Buying and claiming are sent as server requests by BuyYhlb and GetFreeYhlb, while
 * BuyItems_Back and GiftItems_Back show the page's items in the get-item window and refresh the
 * cards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKUIBuyVipWindow : HKUIWindowBase
{
    public HKUIKeyValueUnit[] UpInfos;
    public UIProgressBar ToNextLvProc;

    public UILabel CenterInfos;
    public UILabel CenterDesPre;
    public UIGrid CenterDesRoot;

    public HKUIVipYhlbCard[] YhlbCards;

    public HKUIButton[] Buttons;
    public HKUIVipPromotionCard PromotionCardPre;
    public UIGrid PromotionCardRoot;

    private int CurrentLv;

    /// <summary>
    /// Promotion cards are built only on the first OnUpdateInfo of this window instance.
    /// </summary>
    private bool hasInitPromotionCard;

    /// <summary>
    /// These properties look the level up again on every access rather than caching it.
    /// </summary>
    private VIPModelInfo nextData
    {
        get { return manager.GetVipModelByLevel(CurrentLv + 1); }
    }

    private VIPModelInfo currentData
    {
        get { return manager.GetVipModelByLevel(CurrentLv); }
    }

    private VIPModelInfo heroData
    {
        get { return manager.GetVipModelByLevel(manager.GetCurrentVipLevel()); }
    }

    private HKVIPDataController manager
    {
        get { return HKSingletonMonoBehaviour<HKVIPDataController>.GetInstance(); }
    }

    public override void OnOpen()
    {
        CurrentLv = manager.GetCurrentVipLevel();
        if (CurrentLv == 0)
        {
            CurrentLv = 1;
        }
        OnUpdateInfo();
    }

    public override void OnUpdateInfo()
    {
        if (heroData != null)
        {
            UpInfos[0].SetValue(heroData.vipLevel.ToString());
        }
        else
        {
            UpInfos[0].SetValue("0");
        }
        // A player with no VIP data counts as level 0, so the next level is 1.
        VIPModelInfo next = manager.GetVipModelByLevel((heroData != null ? heroData.vipLevel : 0) + 1);
        if (next != null)
        {
            UpInfos[1].SetValue(next.vipLevel.ToString());
            // Example: a next-level value of 1000 with 400 already recharged shows 600 more
            // diamonds and a progress value of 0.4.
            int leftValue = manager.GetVipLevelByDamon(next.vipLevel) - manager.CurrentRechargeValue;
            UpInfos[2].SetValue(string.Format("[7EADB8]再充值 [2FDCD6]{0}[-] 钻石   即可成为  [C7E8EF]VIP {1}",
                leftValue.ToString(), next.vipLevel));
            ToNextLvProc.value = ((float) manager.CurrentRechargeValue)/manager.GetVipLevelByDamon(next.vipLevel);
        }
        else
        {
            // With no data for a following level the player is at the top, so the bar is shown
            // full.
            UpInfos[1].SetValue("Max");
            UpInfos[2].SetValue("您已达到最高等级");
            ToNextLvProc.value = 1;
        }

        SetPreInfo();
        if (!hasInitPromotionCard)
        {
            // Existing children are cleared first, then one card is built for each VIP entry that
            // has a promotion picture.
            HKFindTools.DestoryAllChildren(PromotionCardRoot.transform);
            HKUIVipPromotionCard script = null;
            GameObject go = null;
            foreach (var vipData in HKSingletonMonoBehaviour<HKVipDataManager>.GetInstance().Datas.Values)
            {
                if (string.IsNullOrEmpty(vipData.vip_level_promotion_picture)) continue;
                go = NGUITools.AddChild(PromotionCardRoot.gameObject, PromotionCardPre.gameObject);
                script = go.GetComponent<HKUIVipPromotionCard>();
                script.SetData(vipData.vip_level, vipData.vip_level_promotion_picture);
                go.gameObject.SetActive(true);
            }
            PromotionCardRoot.repositionNow = true;
            hasInitPromotionCard = true;
        }
    }
    private void SetPreInfo()
    {
        // Unlike the header, the page reflects the viewed level, not the player's level.
        CenterInfos.text = currentData.vipLevel.ToString();
        HKFindTools.DestoryAllChildren(CenterDesRoot.transform);
        int idx = 0;
        GameObject go = null;
        UILabel script = null;
        foreach (string s in currentData.vipContnets)
        {
            go = NGUITools.AddChild(CenterDesRoot.gameObject, CenterDesPre.gameObject);
            script = go.GetComponent<UILabel>();
            script.text = s;
            // A per-iteration copy is captured because go is declared outside the loop and would
            // hold the last label by the time the delays fire.
            GameObject tempGo = go;
            // Labels appear one after another, 0.1 s apart, so the third shows at 0.2 s. Unity's
            // null check skips a label that was destroyed before its delay ended.
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(idx*0.1f, delegate
            {
                if (tempGo != null)
                    tempGo.SetActive(true);
            });
            idx++;
        }
        CenterDesRoot.repositionNow = true;
        SetYhlbCard();

        // The previous-page button needs a level above 1, and the next-page button needs data for
        // the next level.
        Buttons[0].gameObject.SetActive(CurrentLv > 1);
        Buttons[1].gameObject.SetActive(nextData != null);
    }

    public void BuyItems_Back()
    {
        // Shows the buy items of the viewed page, which need not be the player's level.
        ShowGetItems(currentData.buyItems);
        SetYhlbCard();
    }

    public void GiftItems_Back()
    {
        ShowGetItems(currentData.giftItems);
        SetYhlbCard();
    }

    private void ShowGetItems(List<VIPItemModelInfo> _itemList)
    {
        HKItemDataL itemData = null;
        List<HKItemDataL> items = new List<HKItemDataL>();
        foreach (VIPItemModelInfo vipItem in _itemList)
        {

            itemData = new HKItemDataL();
            itemData.itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(vipItem.itemModelId);
            // Items with no model in the item table are left out of the list.
            if (itemData.itemModel == null)
            {
                continue;
            }
            itemData.itemModelId = vipItem.itemModelId;
            // The count is narrowed to short to fit HKItemDataL.num.
            itemData.num = (short)vipItem.itemNumer;
            items.Add(itemData);
        }
        HKGetItemWindow getItemWindow =
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKGetItemWindow>(HKUIDefine.WindowType.GetItemWindow, false);
        getItemWindow.SetItems(items);

    }

    public void SetYhlbCard()
    {
        // State 1 greys a card for a level the player has not reached. State 0 marks it as
        // available, and 2 as already bought or claimed.
        Byte _state1 = 1;
        Byte _state2 = 1;
        if (currentData.vipLevel <= manager.GetCurrentVipLevel())
        {
            if (currentData.isBuy)
            {
                _state1 = 2;
            }
            else
            {
                _state1 = 0;
            }

            if (currentData.isGift)
            {
                _state2 = 2;
            }
            else
            {
                _state2 = 0;
            }
        }
        YhlbCards[0].SetData(currentData.buyItems, currentData.vipLevel, currentData.showPrice, currentData.buyPrice, _state1);
        YhlbCards[1].SetData(currentData.giftItems, currentData.vipLevel, _state2);
    }

    public void OnRechageButton()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance()
            .CloseWindow(HKUIDefine.WindowType.VipRechargeWindow, false);
        HKRequestManager.getInstance().reqRechargeInfo();
    }


    public void GetFreeYhlb()
    {
        // Claiming requires that the player has reached the viewed level and that the gift has not
        // already been taken.
        if (manager.GetCurrentVipLevel() < currentData.vipLevel || currentData.isGift) return;
        HKRequestManager.getInstance().RequsetVIPReceiveGift((byte)currentData.vipLevel);
    }

    public void BuyYhlb()
    {
        if (manager.GetCurrentVipLevel() < currentData.vipLevel || currentData.isBuy) return;
        // Without enough diamonds a dialog is shown instead. Its recharge option closes this
        // window and requests recharge info.
        if (currentData.buyPrice > HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond())
        {
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow((r, gObj) =>
            {
                if (r)
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance()
                    .CloseWindow(HKUIDefine.WindowType.VipRechargeWindow, true);
                    HKRequestManager.getInstance().reqRechargeInfo();
                }
            }, "当前钻石不足", null, "取   消", "前往充值");
            return;
        }
        // The viewed level is sent as a byte.
        HKRequestManager.getInstance().RequestVIPBuyItem((byte)currentData.vipLevel);
    }
    //  page change
    public void OnClose()
    {
        // Closing also opens the main city UI.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.VipRechargeWindow, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenCityMainUI(0);
    }

    /// <summary>
    /// Page changes rebuild only the page, so the header keeps showing the player's own progress.
    /// </summary>
    public void OnToPage(int _lv)
    {
        CurrentLv = _lv;
        SetPreInfo();
    }

    public void OnNextPage()
    {
        CurrentLv++;
        SetPreInfo();
    }

    public void OnLastPage()
    {
        CurrentLv--;
        SetPreInfo();
    }
}
