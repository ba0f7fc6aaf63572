/*
 * Drives the client side of a 1v1 arena duel. It sends invitation, matching, cancel and data
 * requests through HKRequestManager, and its *_Back methods run when replies arrive: they advance
 * UIState and update the duel window when it is open. UIState gates the flow: matching can start
 * only from Menu and can be cancelled only while Matching. Matched_Back goes straight into the
 * battle scene when still in Menu and the invitation config flag is set. RankingDataDict holds
 * ranking entries that ScoreRankOfMySelf searches by the hero's name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKJingJiChang1V1Manager : HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>
{
    /// <summary>
    /// Current step of the matching flow; ReqMatching, CancelMatching and Matched_Back branch on
    /// it, and the *_Back handlers and EnterScene set it.
    /// </summary>
    public HKJingJiChang1V1Define.HKSingleFightingUIState UIState;

    public HKJingJiChang1V1Define.RoelInfo EnemyInfo;

    public int MyCompetitivePoints;

    public bool isMacth;

	public int SystemOpenLevel
	{
		get
		{
			// Read on every access from the module-open entry for the 1v1 PVP module, so the level
			// is not cached here.
			Table_ModuleOpenModel module = HKModuleOpenManager.GetInstance ().GetModuleOpenDataByModuleId (HKModuleDefine.moduleType.Pvp1V1);
			return module.unlock_level;
		}
	}

    #region 公共属性
    public HKHeroL hero
    {
        get { return HKSpriteManager.GetInstance().Hero; }
    }

    public HKUIJingJiChang1V1Window window
    {
        get { return HKUIManager.GetInstance().GetWindow<HKUIJingJiChang1V1Window>(HKUIDefine.WindowType.JingJiChang1V1MathWindow, false); }
    }

    #endregion

    #region 邀请
    public void InvitationAsk_Back(int _id, string _name)//_id 发起者的ID
    {
        // Shows a confirm dialog with a countdown of 10 that names the inviter; a true result
        // sends Agree back for _id, and any false result sends Cancle.
        HKDialogTools.GetInstance().openCommonDialogWindowCountDown(new Action<bool, object>((_isOk, j) =>
           {
               if (_isOk)
               {
                   InvitationRsult(_id, HKJingJiChang1V1Define.InvitaionResultType.Agree);
               }
               else
               {
                   InvitationRsult(_id, HKJingJiChang1V1Define.InvitaionResultType.Cancle);
               }
           }), string.Format("[7EADB8][C7E8EF]{0}[-]请求与您切磋是否接受邀请？", _name), null, true, 10);
    }

    public void InvitaionOtherPlayer(int _playerId)
    {
        HKDebug.Log("我邀请了：" + _playerId);
        HKRequestManager.getInstance().InvitaionOtherPlayer(_playerId);
    }

    public void InvitationRsult(int _playerId, HKJingJiChang1V1Define.InvitaionResultType _type)
    {
        // The result type travels as a byte, so its enum values must stay within 0–255.
        HKRequestManager.getInstance().InvitationMeResult(_playerId, (byte)_type);
        HKDebug.Log(_playerId + "邀请我干一架，我" + _type.ToString() + "了");
    }
    #endregion
    #region 请求协议

    public HKJingJiChang1V1Define.HKSingleFightData data = new HKJingJiChang1V1Define.HKSingleFightData();

    public void reqData()
    {
        HKRequestManager.getInstance().req1v1Data();
    }

    public void ReqMatching()
    {
        // Only allowed from Menu, so clicks while Matching or Matched send no second request.
        if (UIState != HKJingJiChang1V1Define.HKSingleFightingUIState.Menu)
            return;
        // Vigor is cast to int before it is compared with HKGameParam.pvp1v1NeedVigor; below that
        // threshold a tip is shown and nothing is sent.
        if ((int)hero.Data.currPVPVigor < HKGameParam.pvp1v1NeedVigor)
        {
            HKMsgTipsTools.GetInstance().sendRoleMsg("精力值不足，无法进行匹配。");
            return;
        }
        HKRequestManager.getInstance().joinJingJiChang1V1();
        HKWaittingWindowTools.GetInstance().openWaittingWindow();
    }

    public void Matching_Back()
    {
        UIState = HKJingJiChang1V1Define.HKSingleFightingUIState.Matching;
        if (window != null)
        {
            window.ToMatching();
        }
    }

    public void Matched_Back()
    {
        // A match reply that arrives while still in Menu, with invitations enabled, comes from the
        // invitation path, so it loads the battle directly instead of showing the Matched screen.
        if (UIState == HKJingJiChang1V1Define.HKSingleFightingUIState.Menu && HKDevSystemConfig.JingJiChang_Invitation)
        {
            HKJingJiChang1V1Manager.GetInstance().EnterScene();
            return;
        }

        UIState = HKJingJiChang1V1Define.HKSingleFightingUIState.Matched;
        if (window != null)
        {
            window.ToMatched();
        }
    }

    public void EnterScene()
    {
        // Resets to Menu before loading, so after the battle the flow is ready for a new
        // ReqMatching.
        UIState = HKJingJiChang1V1Define.HKSingleFightingUIState.Menu;
        HKLoadSceneManager.GetInstance().LoadSceneByLoadingScene("HKScene_1V1Test");
    }
    
    public void CancelMatching()
    {
        if (UIState != HKJingJiChang1V1Define.HKSingleFightingUIState.Matching)
            return;
        HKRequestManager.getInstance().reqCancelMatching();
        HKWaittingWindowTools.GetInstance().openWaittingWindow();
    }

    public void CancelMatching_Back()
    {
        UIState = HKJingJiChang1V1Define.HKSingleFightingUIState.Menu;
        if (window != null)
        {
            window.CancenMatching_Back();
        }
        // Cleared after a cancel so that no opponent from the abandoned match remains.
        EnemyInfo = null;
    }

    public Dictionary<int, HKJingJiChang1V1Define.RankingData> RankingDataDict = new Dictionary<int, HKJingJiChang1V1Define.RankingData>();

    /// <summary>
    /// window is fetched without creating it, so the reply is only applied if the duel window is
    /// still open when the ranking reply arrives.
    /// </summary>
    public void RankingList_Back()
    {
        if (window != null)
        {
            window.OnOpenRankingWindow_Back();
        }
    }

    public HKJingJiChang1V1Define.RankingData ScoreRankOfMySelf()
    {
        // Linear scan that compares RoleName with the hero's localized name; it returns the first
        // match, or null when the player is not listed.
        foreach (var item in RankingDataDict.Values)
        {
            if (item.RoleName == HKSpriteManager.GetInstance().Hero.Data.m_name_i18n)
            {
                return item;
            }
        }
        return null;
    }
    #endregion
}
