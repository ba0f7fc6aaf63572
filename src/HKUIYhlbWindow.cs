/*
 * Gift-pack window that reads HKRechargeManager.mYhlbData on every access. OnOpen sets safeLock
 * for half a second, so that OnReturn ignores taps right after opening, then fills three item
 * slots and the action button. A state of 2, or an item count other than three, closes the window
 * instead. The button buys the pack's commodity in state 0 and claims the reward otherwise. The
 * equipment preview is built through DelayExecute with zero delay, and its model is cleared when
 * the window closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKUIYhlbWindow : HKUIWindowBase
{
    public HKMaterialItem[] HKMaterialItems;
    public UITexture Background;
    private bool safeLock;
    public UILabel ButtonTitle;
    public HKUICommond3DModelShow modelTools;

    private HKRechargeDefine.YhlbData Data
    {
        get { return HKSingletonMonoBehaviour<HKRechargeManager>.GetInstance().mYhlbData; }
    }

    public void OnBuy()
    {
        // State 0 buys the commodity; every other state calls OnGet.
        if (Data.YhlbState == 0)
        {
            HKSingletonMonoBehaviour<HKRechargeManager>.GetInstance().OnBuy(Data.Commodity);
        }
        else
        {
            HKSingletonMonoBehaviour<HKRechargeManager>.GetInstance().OnGet();
        }
    }

    public override void OnOpen()
    {
        safeLock = true;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, delegate
        {
            safeLock = false;
        });
        OnUpdateInfo();
    }

    public override void OnClose()
    {
        base.OnClose();
        // Closing also asks the activity manager to show its recommendation for this window type.
        HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().
            ShowRecommendWin(HKUIDefine.WindowType.YhlbWindow);
        modelTools.ClearModel();
    }

    public override void OnUpdateInfo()
    {
        // The slots below index exactly three items, so any other count closes the window rather
        // than filling it partially. State 2 closes it too, and the JoyPanel ban is lifted first.
        if (Data.YhlbState == 2 || Data.YhlbItems.Count != 3)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.YhlbWindow, true);
            return;
        }
        for (int i = 0; i < 3; i++)
        {
            HKMaterialItems[i].SetData(Data.YhlbItems[i]);
            HKMaterialItems[i].OnItemClick = delegate(HKMaterialItem x)
                {
                    HKUIItemInfomationWindow window =
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance()
                        .OpenWindow<HKUIItemInfomationWindow>(HKUIDefine.WindowType.ItemInfomationWindow, false);
                    window.Init(x.data.itemModelId);
                };
        }
        if (Data.YhlbState == 0)
        {
            ButtonTitle.text = "充值";
        }
        else
        {
            ButtonTitle.text = "领取";
        }
        // ShowModel runs through DelayExecute with zero delay rather than inline.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0f, ShowModel);
    }

    private void ShowModel()
    {
        List<HKItemDataBase> items =
            HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataByIds(Data.ShowEquipments);
        // An empty or missing list is logged but still passed to SetPlayer.
        if (items == null || items.Count == 0)
        {
            HKDebug.Error("首充礼包下发的模型装备错误:" + Data.ShowEquipments);
        }
        modelTools.SetPlayer(items);
        modelTools.PackSprite(0, Vector3.zero, Vector3.zero, new Vector3(1.4f, 1.4f, 1.4f));
    }

    public void OnReturn()
    {
        // Ignores taps during the first half second after OnOpen.
        if (safeLock) return;
        // Lifts the JoyPanel ban before closing, as the automatic close in OnUpdateInfo does.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.YhlbWindow, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenCityMainUI(0f);
    }
}
