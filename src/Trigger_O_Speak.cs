/*
 * Plays the plot dialog line whose id is in Params[2] as a modal popup, with its audio when one is
 * set, and then runs the base trigger.
 */
using System;
using UnityEngine;

public class Trigger_O_Speak : ObjectTriggerBase
{

    public override string GetName()
    {
        return "操作对话说话";
    }

    //目标,触发器,剧情 ID
    public override void Executed(GameObject target, Action<bool> callback)
    {
        foreach (HKSpriteL currSpriteL in SpriteLs)
        {
            if (null != currSpriteL && null != currSpriteL.ui)
            {
                // Lookup and playback happen inside the loop, so three sprites that each have a ui
                // play the same line three times; with no such sprite, nothing plays.
                HKPlotDialogData plotData = HKSingletonMonoBehaviour<HKPlotDialogManager>.GetInstance().getLineByID(int.Parse(Params[2]));
                if (plotData == null)
                {
                    HKDebug.Error("错误的剧情对话ID：" + Params[2]);
                    // An unknown id stops at the first qualifying sprite and skips base.Executed.
                    return;
                }
                HKPlotDialogModalWindow.PlayPlot(plotData.m_name_i18n, plotData.m_text_i18n, plotData.m_stayTime);

                if (!string.IsNullOrEmpty(plotData.m_audio))
                {

                    HKAudio.Play(plotData.m_audio, 1f);
                }
            }
        }

        base.Executed(target, callback);

    }

}
