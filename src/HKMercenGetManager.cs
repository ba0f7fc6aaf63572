/*
 * Opens the soul-hunt result window for one recruited result, but only while the mercenary window
 * is open and its detail panel is showing soul mode. The detail panel's 3D model is hidden while
 * that result is on screen. OnCloseWin is called from HKMercenGetWindow.OnClose and turns the
 * model back on under the same two conditions.
 */
using UnityEngine;

/// <summary>
/// 佣兵猎魂管理
/// </summary>
public class HKMercenGetManager : HKSingletonMonoBehaviour<HKMercenGetManager>
{
    public void ShowMercenhunHeCheng(HKMercenAndItemModel _model)
    {
        // Returns without doing anything when the mercenary window is closed, so no result window
        // appears outside it.
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenWindow))
        {
            return;
        }

        var winGo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow, false);
        var win = winGo.GetComponent<HKMercenWindowManager>();
        // The result is shown only while the detail panel is active and in soul mode.
        if (!win.detailInfo.gameObject.activeInHierarchy || !win.detailInfo.IsShowMercenHun)
        {
            return;
        }

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MercenGetWindow, false);
        var getWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenGetWindow, true).GetComponent<HKMercenGetWindow>();

        // Hides the ten-result and single-result panels before SetRecruitSingleData fills and
        // shows the single panel.
        getWin.ClearDetailWin();
        // The model is hidden here and re-enabled by OnCloseWin when the result window closes.
        win.detailInfo.SetMercen3DActive(false);

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ElementDesWindow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ItemInfomationWindow);

        getWin.SetRecruitSingleData(_model);
    }

    /// <summary>
    /// 关闭猎魂窗口
    /// </summary>
    public void OnCloseWin()
    {
        if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenWindow))
        {
            var winGo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow, false);
            var win = winGo.GetComponent<HKMercenWindowManager>();
            // If the detail panel has left soul mode or become inactive since opening, the model
            // stays hidden.
            if (!win.detailInfo.gameObject.activeInHierarchy || !win.detailInfo.IsShowMercenHun)
            {
                return;
            }
            win.detailInfo.SetMercen3DActive(true);
        }
    }
}
