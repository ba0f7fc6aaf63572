/*
 * Opens and closes two invite-list windows and holds the queue of team invites this player has
 * received. Both windows are parented under the team list window's left container and slide in
 * from x = -500 to 0. They slide back out when closed. Server replies are routed into these
 * windows, and incoming invites are shown one at a time in a countdown dialog. When a join
 * succeeds, all windows are closed and the matching team window is reopened.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKHeroListManager : HKSingletonMonoBehaviour<HKHeroListManager>
{
    /// <summary>
    /// Pending invites, oldest first; the dialog always answers the entry at index 0.
    /// </summary>
    public List<HKTeamInviteModel> teamInviteModelList = new List<HKTeamInviteModel>();
    /// <summary>
    /// Team types 1 and 2 request a single invite list from the server. Type 3 opens the category
    /// window instead. Any other type does nothing.
    /// </summary>
    public void SendTeamInviteList()
    {
        int teamType = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType;
        if (teamType == 1 || teamType == 2)
        {
            HKRequestManager.getInstance().TeamInviteList();
        }
        else if (teamType == 3)
        {
            OpenClassifyHeroListWindow(teamType);
        }
    }
    public void OpenClassifyHeroListWindow(int _type)
    {
        // Closes any open instance before fetching it, so the window is set up again each time it
        // opens.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.HeroListClassifyWindow, true);
        HKHeroListClassifyWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKHeroListClassifyWindow>(HKUIDefine.WindowType.HeroListClassifyWindow, true);
        TweenPosition comp = window.GetComponent<TweenPosition>();
        comp.duration = HKUIDefine.tweenDuration_HeroDetailInfo;
        // The tween is switched off while the window is moved, then restarted below with new end
        // points.
        comp.enabled = false;
        bool isTween = true;
        Vector3 from = new Vector3(-500f, 0f, 0f);
        GameObject gameObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.TeamListWindow, false);
        HKTeamListWindow teamListWindow = gameObject.GetComponent<HKTeamListWindow>();
        window.transform.parent = teamListWindow.leftContainer.transform;
        window.transform.localScale = Vector3.one;
        window.transform.localPosition = from;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.HeroListClassifyWindow, false);
        if (_type == 3)
        {
            int[] riftClassifys = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().riftClassifys;
            // riftClassifys supplies the category ids, and SetTypeData selects the first of them.
            window.SetTypeData(riftClassifys, riftClassifys[0]);
        }
        if (isTween)
        {
            comp.from = from;
            comp.to = Vector3.zero;
            comp.enabled = true;
        }
    }
    /// <summary>
    /// Starts the slide-out from 0 back to x = -500, then closes the window.
    /// </summary>
    public void CloseClassifyHeroListWindow()
    {
        GameObject gameObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HeroListClassifyWindow, false);
        TweenPosition tween = gameObject.GetComponent<TweenPosition>();
        tween.from = Vector3.zero;
        tween.to = new Vector3(-500f, 0f, 0f);
        tween.enabled = true;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.HeroListClassifyWindow, true);
    }
    /// <summary>
    /// Drops the data when the category window is not open or not active in the scene. The window
    /// itself then drops data for a category that is no longer selected.
    /// </summary>
    public void SetClassifyHeroListData(int _classifyId, List<HKHeroItemModel> list)
    {
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.HeroListClassifyWindow))
        {
            return;
        }
        HKHeroListClassifyWindow classifyWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HeroListClassifyWindow, true).GetComponent<HKHeroListClassifyWindow>();
        if (!classifyWindow.gameObject.activeInHierarchy)
        {
            return;
        }
        classifyWindow.SetData(_classifyId, list);
    }
    /// <summary>
    /// Same open, parent and slide sequence as the category window, for the single-list window.
    /// </summary>
    public void SetShowHeroListWindow(List<HKHeroItemModel> _list)
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.HeroListWindow, true);
        HKHeroListWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKHeroListWindow>(HKUIDefine.WindowType.HeroListWindow, true);
        TweenPosition tween = window.GetComponent<TweenPosition>();
        tween.duration = HKUIDefine.tweenDuration_HeroDetailInfo;
        tween.enabled = false;
        bool isTween = true;
        Vector3 from = new Vector3(-500f, 0f, 0f);
        GameObject gameObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.TeamListWindow, false);
        HKTeamListWindow teamListWindow = gameObject.GetComponent<HKTeamListWindow>();
        window.transform.parent = teamListWindow.leftContainer.transform;
        window.transform.localScale = Vector3.one;
        window.transform.localPosition = from;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.HeroListWindow, false);
        window.SetData(_list);
        if (isTween)
        {
            tween.from = from;
            tween.to = Vector3.zero;
            tween.enabled = true;
        }
    }
    public void CloseHeroListWindow()
    {
        GameObject gameObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HeroListWindow, false);
        TweenPosition tween = gameObject.GetComponent<TweenPosition>();
        tween.from = Vector3.zero;
        tween.to = new Vector3(-500f, 0f, 0f);
        tween.enabled = true;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.HeroListWindow, true);
    }
    /// <summary>
    /// Invites are queued only while the player is in the main city.
    /// </summary>
    public void AddTeamInviteModelMsg(HKTeamInviteModel _model)
    {
        if (!CommonTools.IsInMainCity())
        {
            return;
        }
        this.teamInviteModelList.Add(_model);
    }
    /// <summary>
    /// Shows a 15-second countdown dialog for the oldest queued invite. The answer comes back
    /// through callback.
    /// </summary>
    public void ShowTeamInviteModelMsg()
    {
        if (this.teamInviteModelList.Count == 0)
        {
            return;
        }
        HKTeamInviteModel inviteModel = this.teamInviteModelList[0];
        string teamTypeName = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GetTeamTypeName(inviteModel.teamType);
        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindowCountDown(new Action<bool, object>(callback), string.Format("{0}邀请您加入{1}队伍，是否加入", inviteModel.sendInviteHeroName, teamTypeName), null, true, 15, false);
    }
    /// <summary>
    /// Sends 1 for accept or 0 for decline for the oldest invite. A decline removes only that
    /// invite and shows the next one. An accept discards all remaining invites. For example, with 3
    /// queued, a decline leaves 2 and shows the next one.
    /// </summary>
    public void callback(bool isYes, object param)
    {
        if (this.teamInviteModelList.Count == 0)
        {
            return;
        }
        HKTeamInviteModel inviteModel = this.teamInviteModelList[0];
        HKRequestManager.getInstance().TeamSendInvite(isYes ? 1 : 0, inviteModel.teamId, inviteModel.teamType, inviteModel.sendInviteHeroId);
        if (!isYes)
        {
            this.teamInviteModelList.RemoveAt(0);
            this.ShowTeamInviteModelMsg();
        }
        else
        {
            this.teamInviteModelList.Clear();
        }
    }
    /// <summary>
    /// Runs only in the main city. If the team list is open, it first sends a show-state code: 1
    /// when the world boss window is open, 2 when the guild team window is open. It then closes
    /// every window and reopens the one for the current team type.
    /// </summary>
    public void JoinTeamSuccess()
    {
        if (!CommonTools.IsInMainCity())
        {
            return;
        }
        if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.TeamListWindow))
        {
            if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.WorldBossWindow))
            {
                HKRequestManager.getInstance().TeamWinShowState(1, 0);
            }
            else if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.GuildTeamWindow))
            {
                HKRequestManager.getInstance().TeamWinShowState(2, 0);
            }
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
        int teamType = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType;
        if (teamType == 1)
        {
            HKWorldBossWindow worldBossWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKWorldBossWindow>(HKUIDefine.WindowType.WorldBossWindow, false);
            worldBossWindow.TryEnterTeamWindow();
        }
        else if (teamType == 2)
        {
            GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildTeamWindow, true);
            // Stops here if the guild team window cannot be obtained.
            if (window == null)
            {
                return;
            }
            HKGuildTeamWindow guildTeamWindow = window.GetComponent<HKGuildTeamWindow>();
            guildTeamWindow.SetOpenTeamListWin(false);
            HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().OpenGuildTeamWin(false);
        }
    }
}
