/*
 * Plays a kill announcement as a chain of nested timers. The killer/victim panel shows for 2.8 s,
 * then the kill-count panel for 1.5 s. If only one hero is left alive, the king panel follows for
 * 3.5 s. The manager is then asked to close the tips window. The manager's isShowHuntKillTipsWin
 * flag stays true while the chain runs. CloseAll cancels the timer handles, clears the flag and
 * hides all panels. Each new SetData calls it first, so a new kill replaces the running one.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKHuntKillTips:MonoBehaviour
{
    public GameObject killMsgTipsObj;
    public UILabel labelKillName;
    public UILabel labelDeadName;

    public GameObject killNumTipsObj;
    public UILabel labelKillName1;
    public UILabel labelKillNumTip;

    public GameObject killKingTipsObj;
    public UILabel labelKillKingTip;
    
    private AudioObject currKillAudio;//击杀
    private AudioObject currBGAudio;//背景音效
    
    /// <summary>
    /// Handles for the nested timers, kept so CloseAll can cancel a chain midway.
    /// </summary>
    private vp_Timer.Handle currVpTimeHandle;
    private vp_Timer.Handle currVpTimeHandle1;
    private vp_Timer.Handle currVpTimeHandle2;
    
    /// <summary>
    /// Holds the fade tweens of the five labels; it is filled on first use and then reused.
    /// </summary>
    private List<TweenAlpha> tweenAlphaList = new List<TweenAlpha>();

    public void SetData(string _killName, string _deadName, string _killNumTip,string _killNumAudio)
    {
        // An empty kill-count tip skips the whole announcement and leaves any running chain
        // untouched.
        if (_killNumTip.Length==0)
        {
            return;
        }
        CloseAll();
        HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().isShowHuntKillTipsWin = true;
        ResetTweenAlpha();
        this.labelKillName.text = _killName;
        this.labelKillName1.text = _killName;
        this.labelDeadName.text = _deadName;
        labelKillNumTip.text = _killNumTip;
        this.killMsgTipsObj.gameObject.SetActive(true);
        PlayAudio("Sound_at_UI_KillName");

        // New handles are made for the first two stages, so cancelling an older chain cannot
        // affect this one.
        currVpTimeHandle = new vp_Timer.Handle();
        currVpTimeHandle1 = new vp_Timer.Handle();

        vp_Timer.In(2.8f, () =>
        {
            killMsgTipsObj.gameObject.SetActive(false);
            killNumTipsObj.gameObject.SetActive(true);
            PlayAudio(_killNumAudio, "Sound_at_UI_Killaudio");
            vp_Timer.In(1.5f, () =>
            {
                killNumTipsObj.gameObject.SetActive(false);
                bool isLastKill = HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().IsLastAliveHero();
                if (isLastKill)
                {
                    killKingTipsObj.gameObject.SetActive(true);
                    PlayAudio("Sound_at_UI_HunterKing", "Sound_Kill_Hunter");
                }
                // Without a king panel the final step has zero delay, so closing and clearing the
                // flag follow straight after the count panel.
                vp_Timer.In(isLastKill?3.5f:0, () =>
                {
                    killKingTipsObj.gameObject.SetActive(false);
                    HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().CloseKillTipsWinExecute();
                    HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().isShowHuntKillTipsWin = false;
                }, currVpTimeHandle2);
            }, currVpTimeHandle1);
        }, currVpTimeHandle);
    }

    public void CloseAll()
    {
        // The flag is cleared first, so the manager sees no tips shown even when a chain is cut
        // short.
        HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().isShowHuntKillTipsWin = false;
        if (currVpTimeHandle!=null)
        {
            currVpTimeHandle.Cancel();
        }
        if (currVpTimeHandle1 != null)
        {
            currVpTimeHandle1.Cancel();
        }
        if (currVpTimeHandle2 != null)
        {
            currVpTimeHandle2.Cancel();
        }
        this.killMsgTipsObj.gameObject.SetActive(false);
        this.killNumTipsObj.gameObject.SetActive(false);
        this.killKingTipsObj.gameObject.SetActive(false);
        
    }

    public void ResetTweenAlpha()
    {
        // The lookup runs only once. Every call then re-enables and rewinds each tween, so each
        // announcement replays the fades from the start.
        if (this.tweenAlphaList.Count==0)
        {
            this.tweenAlphaList.Add(labelKillName.GetComponent<TweenAlpha>());
            this.tweenAlphaList.Add(labelKillName1.GetComponent<TweenAlpha>());
            this.tweenAlphaList.Add(labelDeadName.GetComponent<TweenAlpha>());
            this.tweenAlphaList.Add(labelKillNumTip.GetComponent<TweenAlpha>());
            this.tweenAlphaList.Add(labelKillKingTip.GetComponent<TweenAlpha>());
        }
        foreach (TweenAlpha item in this.tweenAlphaList)
        {
            item.enabled = true;
            item.ResetToBeginning();
        }
    }

    /** 播放音效 */
    private void PlayAudio(string _killAudio, string _showAudioBG = "")
    {
        // 对象存在就停止
        if (null != currKillAudio && null != currKillAudio.subItem)
        {
            // Each stored clip is stopped only when both the object and its subItem are non-null.
            currKillAudio.Stop();
        }
        if (null != currBGAudio && null != currBGAudio.subItem)
        {
            currBGAudio.Stop();
        }
        // The background clip is optional; with an empty name the old one is stopped and no new
        // one starts.
        if (_showAudioBG.Length>0)
        {
            currBGAudio = HKAudio.Play(_showAudioBG);
        }
        // The kill clip always plays last, and its return value replaces the stored reference.
        currKillAudio = HKAudio.Play(_killAudio);
    }
}
