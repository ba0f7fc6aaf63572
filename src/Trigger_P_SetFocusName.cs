/*
 * Sets or clears the focus title on the plot dialog window. Params[0] is parsed as a TitleType
 * name, and Params[1] is the name passed to SetFoCus.
 */
using System;
using UnityEngine;
using LitJson;
using static HKUIDefine;

public class Trigger_P_SetFocusName : NewTriggerBase
{
    public override string GetName()
    {
        return "设置聚焦的名字";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        GameObject dialogWindowObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(WindowType.PlotDialogWindow);
        // The window must exist and be active; otherwise an error is logged and the focus is left
        // unchanged.
        if (dialogWindowObject == null || !dialogWindowObject.gameObject.activeSelf)
        {
            HKDebug.Error("剧情窗口没有打开，设锤子的特写名字。食屎啦");
            return;
        }
        HKPlotDialogWindow window = dialogWindowObject.GetComponent<HKPlotDialogWindow>();
        //窗口type,人物名字
        HKUIFocusWindow.TitleType m_Type = (HKUIFocusWindow.TitleType)(Enum.Parse(typeof(HKUIFocusWindow.TitleType), Params[0]));
        // The TitleType member tested here clears the focus instead of setting it, and Params[1]
        // is then not used.
        if(m_Type == HKUIFocusWindow.TitleType.不显示特写)
        {
            window.ClearFoCus();
        }
        else
        {
            window.SetFoCus(m_Type, Params[1]);
        }
    }
}
