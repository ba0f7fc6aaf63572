/*
 * Shows an automatic revive countdown, only in the guild boss scene. OnOpen reads the revive time,
 * cancels any running tick and then repeats UpdatePassTime every second. The window closes when
 * the count drops below one; with 3 the labels read 2 and 1, and the third tick closes it.
 */
using UnityEngine;

public class HKReviveMyLife : HKUIWindowBase
{
    public UILabel labelTime;

    private int  reviveTime;
    #region 事件

    public override void OnOpen()
    {
        base.OnOpen();
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_WorldBoss01")
        {
            //开始公会boss自动复活
            reviveTime =  HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().reviveMyLiftTime;
            labelTime.text = reviveTime.ToString();
            // Cancelling first keeps a reopened window from running two repeating ticks at once.
            StopTime();
            InvokeRepeating("UpdatePassTime", 1, 1);
        }
    }
    public override void OnClose()
    {
        base.OnClose();
    }
    void UpdatePassTime()
    {
        reviveTime--;
        if (reviveTime < 1)
        {
            StopTime();
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ReviveMyLife);
        }
        else
        {
            labelTime.text = reviveTime.ToString();
        }
    }
    public void StopTime()
    {
        CancelInvoke("UpdatePassTime");
    }
    #endregion 事件
}
