/*
 * Pause panel that freezes play, syncs its toggles from HKCommondSetting and writes toggle changes
 * back to it. OnOpen runs ShowLayer, which stops time outside rifts and closes every window in
 * 冲突窗口. OnClose restores time and then reads myState to decide what happens next: it either
 * reopens those windows or leaves the level for the city. The buttons set myState before asking
 * HKUIManager to close the window, so OnClose sees their choice. A run of nine toggle presses,
 * tracked by AppendHiddenKey, reveals the hero stat panel.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

/* 暂停面板 */
public class HKUIPauseWindow : HKUIWindowBase
{
    /// <summary>
    /// Set by ReturnCity or ContinueFight and read in OnClose. OnOpen resets it to None, so a close
    /// through any other path runs neither branch.
    /// </summary>
    private MyState myState;
    public HKUISwitchToggle[] Toggles;
    public UIToggle[] BGMToggles;
    public UIToggle[] AduioToggles;
    public UIToggle[] EffectToggles;
    public UIToggle[] EyeSightToggles;


    public enum MyState
    {
        None,
        ToCity,
        Resume
    }
    public override void OnOpen()
    {
        // Setting toggle values in UpdateOperationData fires their handlers. Enable stays false
        // until syncing ends, so the handlers that check it return early instead of writing
        // settings back and appending hidden keys.
        Enable = false;
        base.OnOpen();
        UpdateOperationData();
        ShowLayer();
        Enable = true;
        myState= MyState.None;
    }

    /// <summary>
    /// Stat panel opened by the hidden key run and hidden again in OnClose.
    /// </summary>
    public HKUIPauseHeroInfoWindow heroinfo;

    /// <summary>
    /// Characters appended by the toggle handlers; it is kept only while it is still a substring of
    /// the nine-character sequence in AppendHiddenKey.
    /// </summary>
    private string hiddenKeyInput = string.Empty;

    private void UpdateOperationData()
    {

        Toggles[0].SetState(!HKCommondSetting.IsHideXueTiao);
        Toggles[1].SetState(!HKCommondSetting.IsHideBloodNum);
        Toggles[2].SetState(!HKCommondSetting.IsAutoPlaySpell);

        // Exact comparisons match only the values the handlers store. Offset 0 selects the third
        // eye-sight toggle, 0.5 the second, and any other value the first.
        if (HKCommondSetting.CameraDistanceOffset.Equals(0f))
        {
            EyeSightToggles[2].value = true;
        }
        else if (HKCommondSetting.CameraDistanceOffset.Equals(0.5f))
        {
            EyeSightToggles[1].value = true;
        }
        else
        {
            EyeSightToggles[0].value = true;
        }

        // Volume 0 selects the first toggle and 0.5 the second; any other value selects the third.
        if (HKCommondSetting.BgmVolume.Equals(0))
        {
            BGMToggles[0].value = true;
        }
        else if (HKCommondSetting.BgmVolume.Equals(0.5f))
        {
            BGMToggles[1].value = true;
        }
        else
        {
            BGMToggles[2].value = true;
        }

        // Same pattern, with 0.65 as the middle value because that is what MediumAudio stores.
        if (HKCommondSetting.AduioVolum.Equals(0))
        {
            AduioToggles[0].value = true;
        }
        else if (HKCommondSetting.AduioVolum.Equals(0.65f))
        {
            AduioToggles[1].value = true;
        }
        else
        {
            AduioToggles[2].value = true;
        }

        // Any quality other than Low or Medium selects the third toggle.
        if(HKCommondSetting.GameQuality == GameQualityLevel.Low)
        {
            EffectToggles[0].value = true;
        }
        else if(HKCommondSetting.GameQuality == GameQualityLevel.Medium)
        {
            EffectToggles[1].value = true;
        }
        else
        {
            EffectToggles[2].value = true;
        }
    }


    #region 音乐、音效
    public void LowAudio()
    {
        // NGUI also calls these handlers when a toggle turns off, so only a toggle whose value is
        // now true changes the setting.
        if (UIToggle.current.value)
            HKCommondSetting.AduioVolum = 0;
        AppendHiddenKey("ㅓ");
    }

    public void MediumAudio()
    {
        if (!Enable)
            return;
        if (UIToggle.current.value)
            HKCommondSetting.AduioVolum = 0.65f;

    }

    public void HightAudio()
    {
        if (!Enable)
            return;
        if (UIToggle.current.value)
            HKCommondSetting.AduioVolum = 1f;
        AppendHiddenKey("ㅜ");
    }

    public void LowBgm()
    {
        if (!Enable)
            return;
        if (UIToggle.current.value)
            HKCommondSetting.BgmVolume = 0;
        AppendHiddenKey("ㅑ");
    }

    public void MediumBgm()
    {
        if (!Enable)
            return;
        if (UIToggle.current.value)
            HKCommondSetting.BgmVolume = 0.5f;
    }

    public void HightBgm()
    {
        if (!Enable)
            return;
        if (UIToggle.current.value)
            HKCommondSetting.BgmVolume = 1f;
        AppendHiddenKey("ㅠ");
    }
    #endregion


    #region 视野
    public void SetCameraDistance()//设置镜头距离
    {
        if(!Enable)
          return; 
        if (UIToggle.current.value)
        {
            // Picks the offset from the name of the toggle that fired; a name other than these
            // three changes nothing.
            switch (UIToggle.current.name)
            {
                case "0 Near":
                    HKCommondSetting.CameraDistanceOffset = 0;
                    AppendHiddenKey("ㅡ");
                    break;
                case "1 Medium":
                    HKCommondSetting.CameraDistanceOffset = 0.5f;
                    break;
                case "2 Far":
                    HKCommondSetting.CameraDistanceOffset = 1;
                    AppendHiddenKey("ㅏ");
                    break;
            }
        }


    }
    #endregion

    #region 渲染效果
    public void LowQuality()
    {

        if (!Enable)
            return;
        if (UIToggle.current.value)
        {
            HKCommondSetting.GameQuality = GameQualityLevel.Low;
        }
        // Called even when the toggle turns off; AppendHiddenKey ignores that case itself.
        AppendHiddenKey("ㅗ");
    }

    public void MediumQuality()
    {

        if (!Enable)
            return;

        if (UIToggle.current.value)
        {
            HKCommondSetting.GameQuality = GameQualityLevel.Medium;
        }
        AppendHiddenKey("ㅛ");
    }

    public void HightQuality()
    {

        if (!Enable)
            return;

        if (UIToggle.current.value)
        {
            HKCommondSetting.GameQuality = GameQualityLevel.Hight;
        }
        AppendHiddenKey("ㅕ");
    }

    #endregion

    #region 能力设置

    public void BanXuetiao()
    {
        if (!Enable)
            return;
        // Copies the switch state straight into the setting, and returns early while Enable is
        // false like the other handlers.
        HKCommondSetting.IsHideXueTiao = Toggles[0].State;
    }

    public void IsAutoPlaySpell()
    {
        if (!Enable)
            return;
        HKCommondSetting.IsAutoPlaySpell = Toggles[2].State;
    }

    public void BanAttackNum()
    {
        if (!Enable)
            return;
        HKCommondSetting.IsHideBloodNum = Toggles[1].State;
    }

    #endregion

    #region 退出战斗
    //返回城镇
    public void ReturnCityConfirm()
    {
        // In these scenes leaving needs no confirmation, so ReturnCity runs at once. Elsewhere the
        // dialog calls ReturnCity(bool, object) with the player's answer.
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_ShiLianZhiDi" ||
            HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_QueRomit" ||
            HKApplicationEvent.IsInGuildBossScene() ||
            CommonTools.IsInHuntKill() ||
            CommonTools.IsInRift())
        {
            this.ReturnCity();
            return;
        }

        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(ReturnCity, "退出关卡，将会丢失所有已经获得物品和经验。是否现在退出？");
    }

    public void ReturnCity(bool _result, object _obj)
    {
        // Only a confirmed answer leaves the level; a cancel keeps the pause panel open.
        if (!_result)
        {
            return;
        }
        else
        {
            ReturnCity();
        }
    }

    public void ReturnCity()
    {
        // OnClose reads myState, so it is set before the window is closed.
        myState = MyState.ToCity;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.PauseWindow);
    }

    public void ContinueFight()
    {
        myState = MyState.Resume;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.PauseWindow);
    }

    //下面都是类属方法
    public override void OnClose()
    {
        // Undoes ShowLayer: the time scale goes back to 1, and the skill cooldown call gets true,
        // the opposite of the false passed there.
        Time.timeScale = 1;
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().SkillCDTimePause(true);
        HKGuanQiaPlay.Instance.ToState(GuanQiaState.Procing);
        if(heroinfo.gameObject.activeSelf)
        {
            heroinfo.gameObject.SetActive(false);
        }
        // Resume reopens the conflicting windows and broadcasts event 1076. ToCity leaves the
        // level instead.
        if (myState == MyState.Resume)
        {
            ContinueFithOpenWin();
            HKEventSystem.getInstance().broadcastEvent(1076);
        }
        else if (myState == MyState.ToCity)
        {

            // In a scuffle scene the hero's power is set back to Friendly before leaving.
            if (CommonTools.IsInScuffleScene())
            {
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.power = HKSpriteDefine.HKSpritePower.Friendly;
            }
            // Leaving HKScene_ShiLianZhiDi also increments showLogNum, closes
            // BianShenControlWindow and sends sendBattleAward with 1.
            if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_ShiLianZhiDi")
            {
                HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().showLogNum++;
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BianShenControlWindow);
                HKRequestManager.getInstance().sendBattleAward(1);
            }
            // ClearGuanQia runs before the 1123 broadcast; BackCity in the reborn window follows
            // the same order.
            HKGuanQiaPlay.Instance.ClearGuanQia();
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.PauseWindow);
            HKEventSystem.getInstance().broadcastEvent(1123);
        }
    }

    void ContinueFithOpenWin()
    {
        // Windows in this list stay closed even if 冲突窗口 names them, and the list depends on the
        // scene. For example, in HKScene_ShiLianZhiDi, FightButton and JoyPanel stay closed while
        // every other entry of 冲突窗口 reopens.
        List<HKUIDefine.WindowType> lets = new List<HKUIDefine.WindowType>();
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_ShiLianZhiDi")
        {
            lets.Add(HKUIDefine.WindowType.FightButton);
            lets.Add(HKUIDefine.WindowType.JoyPanel);
            lets.Add(HKUIDefine.WindowType.BianShenControlWindow);
            lets.Add(HKUIDefine.WindowType.SceneRankingWindow);
            lets.Add(HKUIDefine.WindowType.TeamHeroInfoWindow);
            lets.Add(HKUIDefine.WindowType.PlotDialogModalWindow);
        }
        else if (HKApplicationEvent.IsInMultiPVEScene())
        {
            lets.Add(HKUIDefine.WindowType.ShiLianFightButton);
            lets.Add(HKUIDefine.WindowType.PlotDialogModalWindow);
            if (CommonTools.IsInRift())
            {
                lets.Add(HKUIDefine.WindowType.SceneRankingWindow);
            }
        }
        else
        {
            lets.Add(HKUIDefine.WindowType.ShiLianFightButton);
            lets.Add(HKUIDefine.WindowType.SceneRankingWindow);
            lets.Add(HKUIDefine.WindowType.TeamHeroInfoWindow);
            lets.Add(HKUIDefine.WindowType.PlotDialogModalWindow);
        }


        foreach (var item in  冲突窗口)
        {
            if(lets.Contains(item))
            continue;

            // PathFindWindow is not opened directly; event 1132 is broadcast in its place.
            if (item == HKUIDefine.WindowType.PathFindWindow)
            {
                HKEventSystem.getInstance().broadcastEvent(1132);
            }
            else
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(item);
            }
        }

       

    }

    public void ShowLayer()
    {
        HKDebug.Log("时间被设置为0");

        // Passes false to the skill cooldown call; OnClose passes true.
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().SkillCDTimePause(false);
        // Inside a rift the game keeps running: the time scale and level state stay as they are,
        // and only the windows are closed.
        if (!CommonTools.IsInRift())
        {
            Time.timeScale = 0;
            HKGuanQiaPlay.Instance.ToState(GuanQiaState.Paurse);
        }

        // Closes every window in 冲突窗口; ContinueFithOpenWin reopens them on resume.
        foreach (var item in  冲突窗口)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(item, true);
        }
    }

    /// <summary>
    /// Counts only a toggle that has just turned on. The input grows while it is still a substring
    /// of the nine-character sequence; once it reaches length 9 it equals the whole sequence, so
    /// the stat panel opens and refreshes. On a miss the input restarts from the current key, which
    /// is itself part of the sequence. Example: Far view appends ㅏ, then LowBgm appends ㅑ, giving
    /// ㅏㅑ. A Near view press next gives ㅏㅑㅡ, which is not in the sequence, so the input becomes ㅡ.
    /// </summary>
    private void AppendHiddenKey(string _key)
    {
        if (!UIToggle.current.value)
            return;
        hiddenKeyInput += _key;
        if ("ㅏㅑㅓㅕㅗㅡㅠㅜㅛ".Contains(hiddenKeyInput))
        {
            if (hiddenKeyInput.Length == 9)
            {
                heroinfo.gameObject.SetActive(true);
                heroinfo.UpdateInfo();
            }
        }
        else
        {
            hiddenKeyInput = _key;
        }
    }

    /// <summary>
    /// Windows that are closed while the pause panel is open and reopened on resume, except for the
    /// scene's exceptions.
    /// </summary>
    public HKUIDefine.WindowType[] 冲突窗口;
    /// <summary>
    /// Gate for the toggle handlers; it is false until OnOpen has finished syncing.
    /// </summary>
    bool Enable = false;


    #endregion
}
