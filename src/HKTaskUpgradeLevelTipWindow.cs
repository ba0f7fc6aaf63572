/*
 * Shows a tip window on the UIFront layer each time it opens; its close button closes the window
 * through the UI manager.
 */
using UnityEngine;

/// <summary>
/// 开启界面提示窗
/// </summary>
public class HKTaskUpgradeLevelTipWindow : HKUIWindowBase {

    public UIButton m_closeButton;

    void Start()
    {
        EventDelegate.Add(m_closeButton.onClick, CloseWindow);

    }

    public override void OnOpen()
    {
        this.gameObject.layer = LayerMask.NameToLayer("UIFront");
    }

    void CloseWindow()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TaskUpgradeLevelTipWindow, true);
    }
}
