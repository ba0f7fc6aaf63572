/*
 * Recharge menu window. OnOpen shows the extra-payment button only for the GALRINEX server agent,
 * and only when that SDK reports other payment options. OnUpdateInfo lays out one card for each
 * commodity held by HKRechargeManager, reusing cached cards and hiding the extras. OnReturn closes
 * the menu, then opens YhlbWindow unless mYhlbData.YhlbState is 2, in which case it opens the main
 * city UI instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKUIRechargeMenuWindow : HKUIWindowBase
{
    public UIGrid CardRoot;
    public HKUIRechargeCard CardPre;

    public GameObject ModeReChardButton;

    private List<HKUIRechargeCard> cacheItemList = new List<HKUIRechargeCard>();

    public override void OnOpen()
    {
        if(AssetServerConfig.CurAgent == AssetServerAgent.ASSETSERVER_GALRINEX)
        {
            ModeReChardButton.gameObject.SetActive(HKSingletonMonoBehaviour<HKAndroidSDK_GALRINEX>.GetInstance().IsShowOtherPay());
        }
        else
        {
            ModeReChardButton.gameObject.SetActive(false);
        }
    }

    public void MoreRechardLick()
    {
        HKDebug.Log("更多充值按钮被点击了", "g", "HKDEBUG");
        //  更多充值接口
        HKSingletonMonoBehaviour<HKAndroidSDK_GALRINEX>.GetInstance().OnMorePay(string.Empty);
    }

    public override void OnUpdateInfo()
    {
        GameObject go = null;
        HKUIRechargeCard script = null;
        List<HKRechargeDefine.RechargeItemData> commondities = HKSingletonMonoBehaviour<HKRechargeManager>.GetInstance().Commondities;
        for (int i = 0; i < commondities.Count; i++)
        {
            // Cards are pooled by index; a new one is cloned from CardPre only past the end of the
            // cache.
            if (i < cacheItemList.Count)
            {
                script = cacheItemList[i];
            }
            else
            {
                go = NGUITools.AddChild(CardRoot.gameObject, CardPre.gameObject);
                script = go.GetComponent<HKUIRechargeCard>();
                cacheItemList.Add(script);
            }
            if (!script.gameObject.activeSelf) script.gameObject.SetActive(true);
            script.SetData(commondities[i]);
        }
        // Example: with 6 cached cards and 4 commodities, cards 4 and 5 are hidden.
        for (int i = commondities.Count; i < cacheItemList.Count; i++)
        {
            cacheItemList[i].gameObject.SetActive(false);
        }
        // The grid skips hidden cards, so the visible ones close up when repositioned.
        CardRoot.hideInactive = true;
        CardRoot.repositionNow = true;
    }

    // Ctr
    public void OnReturn()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.RechargeMenuWindow, true);
        if (HKSingletonMonoBehaviour<HKRechargeManager>.GetInstance().mYhlbData.YhlbState != 2)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.YhlbWindow, false);
        }
        else
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenCityMainUI(0);
        }
    }
}
