/*
 * Shows the skip button on the plot dialog window, the counterpart of the close trigger. The
 * window must already be available from HKUIManager, because it is used without a null check.
 */
using System;
using UnityEngine;
using LitJson;
using static HKUIDefine;

public class Trigger_P_OpenSkipButton : NewTriggerBase
{
    public override string GetName()
    {
        return "打开跳过按钮";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKPlotDialogWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKPlotDialogWindow>(WindowType.PlotDialogWindow);
        window.OpenSkipButton();
    }
}
