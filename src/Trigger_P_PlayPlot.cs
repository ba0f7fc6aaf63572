/*
 * Starts a plot dialog through HKPlotDialogManager.PlayPlot with three required integers (CgID,
 * PlotGroup, eventID) and up to three optional values.
 */
using System;

public class Trigger_P_PlayPlot : NewTriggerBase
{
    public string Name = "播放剧情对话";

    public override string GetName()
    {
        return Name;
    }

    public override void Executed(UnityEngine.GameObject target, Action<bool> callback)
    {
        int CgID = int.Parse(Params[0]);
        int PlotGroup = int.Parse(Params[1]);
        int eventID = int.Parse(Params[2]);
        // An optional value is read only when the list is long enough; otherwise its default is
        // used: forceStayTime -1, mIsPreCg false, mNgqDirectTag -1. Example: with four entries,
        // only forceStayTime is read.
        float forceStayTime = -1.0f;
        if (Params.Count >= 4)
        {
            forceStayTime = float.Parse(Params[3]);
        }
        bool mIsPreCg = false;
        if (Params.Count >= 5)
        {
            mIsPreCg = bool.Parse(Params[4]);

        }
        int mNgqDirectTag = -1;
        if (Params.Count >= 6)
        {
            mNgqDirectTag = int.Parse(Params[5]);

        }


        // This check runs after all parsing, so a malformed optional entry throws before the -1
        // error can be logged.
        if (CgID == -1 || PlotGroup == -1)
        {
            HKDebug.Error("机关:" + target.name + "配置的播放剧情对话参数错误");
            return;
        }

        HKSingletonMonoBehaviour<HKPlotDialogManager>.GetInstance().PlayPlot(CgID, PlotGroup, eventID, forceStayTime, mIsPreCg, mNgqDirectTag);
    }
}
