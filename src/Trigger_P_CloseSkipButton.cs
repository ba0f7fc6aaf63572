/*
 * Hides the skip button on the plot dialog window. The window must already be available from
 * HKUIManager, because the result is used without a null check.
 */
using System;
using UnityEngine;
using LitJson;
using static HKUIDefine;

public class Trigger_P_CloseSkipButton : NewTriggerBase
{
    public override string GetName()
    {
        return "关闭跳过按钮";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKPlotDialogWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKPlotDialogWindow>(WindowType.PlotDialogWindow);
        window.CloseSkipButton();
    }
}
