/*
 * Drives the right-hand panel inside the rift scene. Three buttons each close the joystick panel
 * and open the team-apply list, the profit tips (type 2) or the buff panel. The fight countdown
 * reads the attack time in minutes for the current scene difficulty, converts it to seconds, and
 * updates the label once a second until it reaches zero. Opening the window hides and stops the
 * countdown, and closing the window stops it.
 */
using UnityEngine;
/// <summary>
/// 时空裂隙副本内右侧ui
/// </summary>
public class HKUIRiftSceneWin : HKUIWindowBase
{
    public UIButton btnTeamApply;
    public UIButton btnProfit;
    public UIButton btnStrengMagic;
    public HKRiftStrengMagicTips strengMagicTips;   
    public HKRiftTeamApplyTips teamApplyTips;  
	public Transform riftProfitTipsContainer;
	public HKRiftStartFightTips startFightTips;
    public UILabel labelFightTime;
    private int lastTime;
    private void Start()
    {
        EventDelegate.Add(btnTeamApply.onClick, OnBtnClick);
        EventDelegate.Add(btnProfit.onClick, OnBtnClick);
        EventDelegate.Add(btnStrengMagic.onClick, OnBtnClick);
    }
    public void OnBtnClick()
    {
        UIButton btn = UIButton.current;
        if (btn == btnTeamApply)
        {
            // The button's tip marker is cleared when the applications are opened.
            btnTeamApply.GetComponent<HKUIButton>().IsShowTips = false;
            teamApplyTips.RequestShow();
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
        }
        else if (btn == btnProfit)
        {
            HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().OpenRiftGetProfitTipsWin(2);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
        }
        else if (btn == btnStrengMagic)
        {  
            strengMagicTips.SetData();
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
        }
    }

    public override void OnOpen()
    {
        // The countdown starts hidden and stopped, and only ShowFightTime(true) starts it.
        ShowFightTime(false);
        base.OnOpen();
    }
    public override void OnClose()
    {
        StopTime();
        base.OnClose();
    }
    public void ShowFightTime(bool active)
    {
        this.labelFightTime.gameObject.SetActive(active);
        if (active)
        {
            SetFightTime();
        }
        else
        {
            StopTime(); 
        }
    }
    /// <summary>
    /// 设置战斗倒计时
    /// </summary>
    public void SetFightTime()
    {
        // Any running countdown is cancelled first, so calling this again restarts the countdown
        // instead of running two timers.
        StopTime();
        int minTime= HKSingletonMonoBehaviour<HKSpaceCracksModelManager>.GetInstance().GetAttackTime(HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().sceneDifficulty);
        if (minTime > 0)
        {
            // Minutes become seconds, for example 3 → 180. The label then counts from 180 down to
            // 0 over about three minutes.
            lastTime = minTime * 60;
            InvokeRepeating("UpdatePassTime", 0, 1f);
        }
        else
        {
            // A non-positive attack time shows a zero time once, without starting a timer.
            labelFightTime.text = CommonTools.GetMinTypeBySecond(0);
        }
    }
    private void UpdatePassTime()
    {
        labelFightTime.text = CommonTools.GetMinTypeBySecond(lastTime);
        if (lastTime <= 0)
        {
            // At zero the timer is cancelled. The decrement below then leaves lastTime at -1, but
            // no tick runs after that.
            StopTime();  
        }
        lastTime--;
    }
    public void StopTime()
    {
        lastTime = 0;
        CancelInvoke("UpdatePassTime");
    }

}
