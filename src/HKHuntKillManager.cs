/*
 * Drives the client side of a ten-player hunt-kill match: queueing for the match, showing entrants
 * as they join, assigning rooms, running the room-A boss fight and the blood-ground phase with its
 * buff pickups, and showing kill notices. Server responses and UI events call its public methods,
 * which update shared state and then refresh whichever hunt-kill window is open and active.
 * heroList holds every entrant and is what most lookups search by heroId. randomAddMatchSerial is
 * a counter that makes delayed robot-join timers stale, so any new request or cancel drops
 * callbacks that were scheduled earlier. The scenexuexingBuff and killMsgList collections persist
 * across calls and are reset or trimmed at set points.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class HKHuntKillManager : HKSingletonMonoBehaviour<HKHuntKillManager> {
    public int expendPVPVigor = 20;//报名消耗20精力
    /// <summary>
    /// Level ids for rooms A to D. GetCurrGuanQiaId returns one of them based on the local player's
    /// room, and that id is used to read the room's duration from config.
    /// </summary>
    public int lieShaAGuanQiaId = 10008;
    public int lieShaBGuanQiaId = 10010;
    public int lieShaCGuanQiaId = 10011;
    public int lieShaDGuanQiaId = 10012;
    /// <summary>
    /// Level id whose configured maintain_minute GetXueXingMainTainMinute uses when no
    /// server-supplied time has been stored.
    /// </summary>
    public int xueXingGuanQiaId = 10009;

    /// <summary>
    /// Drop positions keyed by buff type. isVerify rejects any buff type that has no entry here, so
    /// AddBuffShenfu can index this dictionary directly.
    /// </summary>
    public Dictionary<int, UnityEngine.Vector3> SceneXueXingDropPostion = new Dictionary<int, UnityEngine.Vector3>();

    /// <summary>
    /// World position where AddRoomABossEnterMap spawns the room-A boss.
    /// </summary>
    public UnityEngine.Vector3 huntKillRoomABossPos;

    private UnityEngine.Vector3 sceneLieShaMiShiPostion;
    /// <summary>
    /// Setting a new position also turns off isCanSendPostion, so position sending waits until
    /// something re-enables it.
    /// </summary>
    public UnityEngine.Vector3 SceneLieShaMiShiPostion {
        get {
            return sceneLieShaMiShiPostion;
        }
        set {
            sceneLieShaMiShiPostion = value;
            isCanSendPostion = false;
        }
    }
    private bool isCanSendPostion;
    public UnityEngine.Vector3 SceneLieShaMovePostion;

    public int xuexingLastTime;
    public Dictionary<int, BuffTriggerEffect> scenexuexingBuff = new Dictionary<int, BuffTriggerEffect>();
    /// <summary>
    /// The setter refuses to turn sending on while the local player is in room A inside the
    /// hunt-kill chamber: a true value is stored as false there. False is always stored as given.
    /// </summary>
    public bool IsCanSendPostion
    {
        get
        {
            return isCanSendPostion;
        }
        set {
            if (value) {
                if (IsInHuntKillRoomA()) {
                    value = false;
                }
            }
            isCanSendPostion = value;
        }
    }

    //巅峰擂台是否开启
    private bool huntKillIsStart;
    /// <summary>
    /// Each set also adds or removes the "arena open" tip on the JingJiChang menu button, so the
    /// tip follows this flag.
    /// </summary>
    public bool HuntKillIsStart
    {
        get
        {
            return huntKillIsStart;
        }
        set
        {
            huntKillIsStart = value;
            if(value)
                HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().AddTipsByType(HKModuleDefine.moduleType.JingJiChang, "巅峰擂台开启");
            else
                HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().RemoveTipsByType(HKModuleDefine.moduleType.JingJiChang, "巅峰擂台开启");
        }
    }
    public HKHuntKillDefine.HuntKillMatchState huntKillMatchState;

    /// <summary>
    /// Every match entrant, including robots and the local player. Server lists and random robot
    /// batches are appended to it, and SetRoomHeroData re-sorts it.
    /// </summary>
    public List<HKHuntKillRoleModel> heroList = new List<HKHuntKillRoleModel>();

    /// <summary>
    /// Rooms already claimed by a surviving player in the blood-ground phase, appended by
    /// ChangeRoomName and cleared on match success.
    /// </summary>
    public List<HKHuntKillDefine.HuntKillRoom> xuexingRoom = new List<HKHuntKillDefine.HuntKillRoom>();

    public bool isHostRole;

    /// <summary>
    /// True while robots are still being added on timers; HuntKillMatchSuccess returns early while
    /// it is set.
    /// </summary>
    public bool isAddRandomRobots;

    /// <summary>
    /// Generation counter. RandomAddMatch captures its value, and the callback only runs if the
    /// value has not changed by the time the timer fires.
    /// </summary>
    private int randomAddMatchSerial;

    /// <summary>
    /// Recent kill messages, capped at three by ChangeKillMsgList.
    /// </summary>
    public List<HuntKillMsgItemModel> killMsgList = new List<HuntKillMsgItemModel>();
    #region 预选赛相关

        public GradeInfo gradeInfo;
        public bool isShowHuntKillTipsWin;
        /// <summary>
        /// Selects the action CloseKillTipsWinExecute takes: 0 none, 1 enter the blood-ground
        /// scene, 2 show hunt-kill grades.
        /// </summary>
        public int closeKillTipsWinExecuteType;

        public bool isGuiding;//是否是新手引导中
        /// <summary>
        /// Always records the Matching state, even when the queue window or its detail panel is not
        /// showing and the rank list is therefore not displayed.
        /// </summary>
        public void SetMyRank(List<int> list) {
            huntKillMatchState = HKHuntKillDefine.HuntKillMatchState.Matching;
            //队列等待页面是否在显示
            if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.HuntKillWindow))
                return;
            var win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HuntKillWindow).GetComponent<HKUIHuntKillWindow>();
            if (!win.detailWin.gameObject.activeInHierarchy)
                return;
            win.detailWin.SetMyRank(list);
        }



        /// <summary>
        /// Resets per-match state before queueing, including isAddRandomRobots and the kill list,
        /// and bumps randomAddMatchSerial so robot timers from a previous attempt cannot fire into
        /// this one. The open-time and vigor checks apply only when the guide is not running, so a
        /// guided player is queued even while the event is closed.
        /// </summary>
        public void RequestHuntKillMatch() {
            isShowHuntKillTipsWin = false;
            closeKillTipsWinExecuteType = 0;
            killMsgList.Clear();
            gradeInfo = null;
            isAddRandomRobots = false;
            randomAddMatchSerial++;
            huntKillMatchState = HKHuntKillDefine.HuntKillMatchState.None;
            isGuiding = HKSingletonMonoBehaviour<HKGuideMainCityHelper>.GetInstance().GuideOfLieSha();
            if (!isGuiding) {
                if (!HuntKillIsStart) {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(String.Format("擂台战场活动开启时间：{0}", HKGameParam.hunt_kill_open_time), false);
                    return;
                }
                if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currPVPVigor < HKGameParam.huntKillNeedVigor) {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(String.Format("精力值不足{0}点无法参加活动", HKGameParam.huntKillNeedVigor), false);
                    return;
                }
            }
            // The join request is sent and a blocking wait window is opened; the server reply is
            // expected to close it through other handlers.
            HKRequestManager.getInstance().HuntKillJoinMatch();
            HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().openWaittingWindow(string.Empty);
        }

        /// <summary>
        /// Server reply with the current queue. If the list is empty, or the player has left the
        /// window or its detail panel, the server queue is cancelled instead of showing anything.
        /// Otherwise heroList is replaced and the match panel is shown.
        /// </summary>
        public void SetShowMatchWin(List<HKHuntKillRoleModel> _list, int _time) {
            huntKillMatchState = HKHuntKillDefine.HuntKillMatchState.Matching;
            if (_list.Count == 0) {
                RequestHuntKillCancelMatch();
                return;
            }
            //队列等待页面是否在显示
            if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.HuntKillWindow)) {
                RequestHuntKillCancelMatch();
                return;
            }
            var win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HuntKillWindow).GetComponent<HKUIHuntKillWindow>();
            if (!win.detailWin.gameObject.activeInHierarchy) {
                RequestHuntKillCancelMatch();
                return;
            }
            heroList = _list;
            win.ShowMatchWin();
            win.matchWin.SetData(_list, _time);
            // During the guide, the random-success display is triggered at once.
            if (isGuiding) {
                MatcheSuccessForRandom();
            }
        }

        /// <summary>
        /// Only sends the cancel request and invalidates pending robot timers. Local state is
        /// cleared later in HuntKillMyCancelMatch.
        /// </summary>
        public void RequestHuntKillCancelMatch() {
            randomAddMatchSerial++;
            HKRequestManager.getInstance().HuntKillCancelMatch();
        }

        /// <summary>
        /// Applies a confirmed cancel of the local player's own queue entry: clears entrants,
        /// resets the state, and switches the window back to the detail panel if the match panel
        /// was visible.
        /// </summary>
        public void HuntKillMyCancelMatch() {
            randomAddMatchSerial++;
            heroList.Clear();
            huntKillMatchState = HKHuntKillDefine.HuntKillMatchState.None;
            //队列等待页面是否在显示
            if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.HuntKillWindow))
                return;
            var win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HuntKillWindow).GetComponent<HKUIHuntKillWindow>();
            if (!win.matchWin.gameObject.activeInHierarchy)
                return;
            win.ShowDetailWin();
        }

        /// <summary>
        /// Removes the first entrant with this id from heroList and its card from the match panel.
        /// Nothing happens when the match panel is not open.
        /// </summary>
        public void HuntKillOtherCancelMatch(int _roleId) {
            HKUIHuntKillWindow win;
            if(!VerifyHuntKillMatchIsOpen(out win))
                return;
            HKHuntKillRoleModel model = null;
            for (int i = 0; i < heroList.Count; i++) {
                if (heroList[i].heroId == _roleId) {
                    model = heroList[i];
                    break;
                }
            }
            if (model != null) {
                heroList.Remove(model);
            }
            win.matchWin.DelHeroItem(_roleId);
        }
    /// <summary>
    /// 刚发送猎杀请求时，其余9个人是机器人，并且是随机加入
    /// </summary>
    /// <param name="_list"></param>
        public void HuntKillOthersRandomAddMatch(List<HKHuntKillRoleModel> _list) {
            // The flag stops HuntKillMatchSuccess from finishing while robots are still arriving.
            // All robots go into heroList at once; only their appearance in the UI is delayed.
            isAddRandomRobots = true;
            for (int i = 0; i < _list.Count; i++) {
                heroList.Add(_list[i]);
            }
            MatcheSuccessForRandom();
            // The first robot is shown immediately. The last one is scheduled at 3 seconds, and
            // each robot in between at a random 0 to 2.79 seconds (Range(0, 280) gives 0 to 279,
            // times 0.01). The last robot therefore always appears after all the others, and its
            // callback completes the match.
            HuntKillOtherAddMatch(_list[0]);
            RandomAddMatch(_list[_list.Count - 1], 3f, true);
            for (int i = 1; i < _list.Count - 1; i++) {
                int random = UnityEngine.Random.Range(0, 280);
                RandomAddMatch(_list[i], (float)(random * 0.01), false);
            }
        }

        /// <summary>
        /// The delay runs on vp_Timer. If randomAddMatchSerial changed before it fires, because of
        /// a new request, a cancel or a local cancel, the robot is not shown and the success step
        /// is skipped. For the last robot the flag is cleared before HuntKillMatchSuccess is
        /// called, so that call goes past its early return.
        /// </summary>
        public void RandomAddMatch(HKHuntKillRoleModel _model, float _delay, bool _lastOne = false) {
            int serial = randomAddMatchSerial;
            vp_Timer.In(_delay, new vp_Timer.Callback(() => {
                if (serial != randomAddMatchSerial)
                    return;
                HuntKillOtherAddMatch(_model);
                if (_lastOne) {
                    isAddRandomRobots = false;
                    HuntKillMatchSuccess();
                }
            }));
        }

        public void HuntKillOtherAddMatch(HKHuntKillRoleModel _model) {
            HKUIHuntKillWindow win;
            if (!VerifyHuntKillMatchIsOpen(out win))
                return;
            win.matchWin.AddHeroItem( _model);
        }

        /// <summary>
        /// Entrants are appended to heroList only after the match panel is verified open, so a list
        /// that arrives while the panel is closed is not stored.
        /// </summary>
        public void HuntKillOtherAddMatch(List<HKHuntKillRoleModel> _list) {
            HKUIHuntKillWindow win;
            if (!VerifyHuntKillMatchIsOpen(out win))
                return;
            for (int i = 0; i < _list.Count; i++) {
                heroList.Add(_list[i]);
            }
            for (int i = 0; i < _list.Count; i++) {
                win.matchWin.AddHeroItem(_list[i]);
            }
        }

        public void MatcheSuccessForRandom() {
            if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.HuntKillWindow))
                return;
            var win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HuntKillWindow).GetComponent<HKUIHuntKillWindow>();
            if (!win.matchWin.gameObject.activeInHierarchy)
                return;
            win.matchWin.MatcheSuccessForRandom();
        }

        /// <summary>
        /// Called by the server and by the final robot timer. The random-success display is
        /// refreshed first, and the call returns early while robots are still arriving. A list that
        /// does not have exactly 10 entries is only logged, and the method carries on.
        /// </summary>
        public void HuntKillMatchSuccess() {
            MatcheSuccessForRandom();
            if (isAddRandomRobots) {
                return;
            }
            if (heroList.Count != 10) {
                HKDebug.Error("参加猎杀战场的人数不是10个人，错误，也有可能是机器人在随机加入", HKDebug.DebugType.HKDEBUG);
            }
            // Clears host role, the blood-ground timer, the claimed rooms and position sending,
            // ready for the room phase.
            isHostRole = false;
            xuexingLastTime = 0;
            xuexingRoom.Clear();
            isCanSendPostion = false;
            huntKillMatchState = HKHuntKillDefine.HuntKillMatchState.MatchSuccess;
            if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.HuntKillWindow))
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.HuntKillWindow);
            var win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HuntKillWindow).GetComponent<HKUIHuntKillWindow>();
            // If the player was not on the match panel, for example because the window was closed
            // and has just been reopened, the panel is rebuilt from heroList with a zero time
            // before the success animation plays.
            if (!win.matchWin.gameObject.activeInHierarchy) {
                win.ShowMatchWin();
                win.matchWin.SetData(heroList, 0);
            }
            win.matchWin.MatchSuccess();
        }

        /// <summary>
        /// Succeeds only when the hunt-kill window is open and its match panel is active; otherwise
        /// it logs an error. win is null when the window is not open.
        /// </summary>
        public bool VerifyHuntKillMatchIsOpen(out HKUIHuntKillWindow win) {
            win = null;
            //队列等待页面是否在显示
            if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.HuntKillWindow)) {
                HKDebug.Error("错误，我没有参加猎杀战场匹配队列，还是给我发送匹配队列信息了", HKDebug.DebugType.HKDEBUG);
                return false;
            }
            win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HuntKillWindow).GetComponent<HKUIHuntKillWindow>();
            if (!win.matchWin.gameObject.activeInHierarchy) {
                HKDebug.Error("错误，我没有参加猎杀战场匹配队列，还是给我发送匹配队列信息了", HKDebug.DebugType.HKDEBUG);
                return false;
            }
            return true;
        }
    #endregion

    public void SetRecordData(List<HKHuntKillRecordDateItemModel> _list, Dictionary<int , List<HKHuntKillItemModel>> _dic) {
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.HuntKillWindow))
            return;

        var win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HuntKillWindow).GetComponent<HKUIHuntKillWindow>();
        if (!win.recordWin.gameObject.activeInHierarchy)
            return;
        // Records are sorted by dt in descending order before display.
        _list = _list.OrderByDescending(l => l.dt).ToList();
        win.recordWin.SetData(_list, _dic);
    }

    public void EnterLeiShaScene() {
        HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene("HKScene_LieShaMiShi", null);
    }

    /// <summary>
    /// Runs only inside the hunt-kill chamber. The player's controls are hidden and the hero is
    /// forced idle before a move node toward SceneLieShaMovePostion is queued, so the scripted walk
    /// is not interrupted by player input.
    /// </summary>
    public void LieShaMovePoint() {
        if (!CommonTools.IsInHuntKillMiShi())
            return;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel);
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.IdleForce();
        HKGuanQiaPlay.LordTrap(5);
        //move
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Behavior.AddSubNode(new HKAi_MoveToPos(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero, SceneLieShaMovePostion));
    }

    /// <summary>
    /// Resets the pending close action so this entry cannot trigger itself again, stops outgoing
    /// attack messages and hides the controls. It then makes sure the room window exists before
    /// refreshing its chamber grade panel.
    /// </summary>
    public void EnterXueXingScene() {
        closeKillTipsWinExecuteType = 0;
        HKSingletonMonoBehaviour<HKAttackMessageSendManager>.GetInstance().StopSendAttackMessage();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel);
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.HuntKillRoomWindow)) {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.HuntKillRoomWindow);
        }
        var win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HuntKillRoomWindow, true).GetComponent<HKUIHuntKillRoomWindow>();
        win.mishiGrade.SetData();
    }

    /// <summary>
    /// Always opens the room window. The list is sorted by room, and within each room by orderID,
    /// because LINQ OrderBy is stable and the second OrderBy becomes the primary key. For example,
    /// entries in rooms B and A with orderIDs 2 and 1 end up grouped as A entries first, each group
    /// in orderID order.
    /// </summary>
    public void SetRoomHeroData(bool _isShowAimTips = false) {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.HuntKillRoomWindow);
        var win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HuntKillRoomWindow).GetComponent<HKUIHuntKillRoomWindow>();
        heroList = heroList.OrderBy(l => l.orderID).OrderBy(l => (int)l.room).ToList();
        win.SetData(heroList);
        if (_isShowAimTips)
            win.SetHuntKillAimTips();
    }

    public void SetRoleDead(int _roleId) {
        for (int i = 0; i < heroList.Count; i++) {
            var item = heroList[i];
            if (item.heroId == _roleId) {
                item.isDead = true;
                break;
            }
        }
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.HuntKillRoomWindow))
            return;
        var win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HuntKillRoomWindow).GetComponent<HKUIHuntKillRoomWindow>();
        win.SetRoleDead(_roleId);
    }

    /// <summary>
    /// Returns the room letter wrapped in bracketed hex color tags ending with [-]. Any room other
    /// than A to D gives an empty string.
    /// </summary>
    public string GetColorRoomName(HKHuntKillDefine.HuntKillRoom _roomType) {
        switch (_roomType) {
            case HKHuntKillDefine.HuntKillRoom.A:
                return "[aa1236]A[-]";
            case HKHuntKillDefine.HuntKillRoom.B:
                return "[2fdcd6]B[-]";
            case HKHuntKillDefine.HuntKillRoom.C:
                return "[740ff1]C[-]";
            case HKHuntKillDefine.HuntKillRoom.D:
                return "[1affa1]D[-]";
            default:
                return String.Empty;
        }
    }

    /// <summary>
    /// Returns 0 when the local player is not in heroList or the room is not A to D.
    /// </summary>
    public int GetCurrGuanQiaId() {
        var model = GetMyHuntKillRoleModel();
        if (model == null)
            return 0;
        switch (model.room) {
            case HKHuntKillDefine.HuntKillRoom.A:
                return lieShaAGuanQiaId;
            case HKHuntKillDefine.HuntKillRoom.B:
                return lieShaBGuanQiaId;
            case HKHuntKillDefine.HuntKillRoom.C:
                return lieShaCGuanQiaId;
            case HKHuntKillDefine.HuntKillRoom.D:
                return lieShaDGuanQiaId;
        }
        return 0;
    }
    public string GetSceneLieShaMiShiName() {
        // With no entrants the title has no room letter; otherwise the local player's colored room
        // letter is appended.
        if (heroList.Count == 0)
            return String.Format("巅峰密室 {0}", String.Empty);

        var model = GetMyHuntKillRoleModel();
        string str = GetColorRoomName(model.room);
        return String.Format("巅峰密室 {0}", str);
    }

    /// <summary>
    /// 猎杀主界面持续时间
    /// </summary>
    /// <returns></returns>
    public int GetLieShaMainTainMinute() {
        // When GetCurrGuanQiaId returns 0 or the id has no config entry, the result is 0.
        var model = HKSingletonMonoBehaviour<HKInstanceConfigManager>.GetInstance().GetDataById(GetCurrGuanQiaId());
        if (model == null)
            return 0;
        return model.maintain_minute;
    }

    /// <summary>
    /// A nonzero xuexingLastTime, set elsewhere, takes priority over the configured duration. It is
    /// reset to 0 when each match succeeds.
    /// </summary>
    public int GetXueXingMainTainMinute() {
        if (xuexingLastTime != 0)
            return xuexingLastTime;
        var model = HKSingletonMonoBehaviour<HKInstanceConfigManager>.GetInstance().GetDataById(xueXingGuanQiaId);
        if (model == null)
            return 0;
        return model.maintain_minute;
    }

    /// <summary>
    /// Only asks the hero info window to refresh its countdown; the value itself comes from
    /// GetXueXingMainTainMinute.
    /// </summary>
    public void SetXueXingMainTainMinute() {
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MainHeroInfo))
            return;
        var win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainHeroInfo).GetComponent<HKHeroInfoWindow>();
        win.SetLastTime();
    }

    /// <summary>
    /// 猎杀密室 
    /// 全部玩家进来，进入主界面，跳过准备周时间
    /// </summary>
    public void RedyFightCountDownTime() {
        // Rebuilds the room window if it is missing, then checks that it is really active.
        // Controls are restored after 0.5 seconds instead of at once.
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.HuntKillRoomWindow)) {
            SetRoomHeroData();
        }
        var win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HuntKillRoomWindow).GetComponent<HKUIHuntKillRoomWindow>();
        if (win == null || !win.gameObject.activeInHierarchy) {
            HKDebug.Error("猎杀密室人员都进来了，但是房间信息window没打开，错误", HKDebug.DebugType.HKDEBUG);
            return;
        }
        vp_Timer.In(0.5f, new vp_Timer.Callback(() => {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
        }));
    }

    /// <summary>
    /// False outside the chamber or when the local player has no entry, so the IsCanSendPostion
    /// setter only blocks in this single case.
    /// </summary>
    public bool IsInHuntKillRoomA() {
        if (!CommonTools.IsInHuntKillMiShi())
            return false;
        var model = GetMyHuntKillRoleModel();
        if (model == null)
            return false;
        return model.room == HKHuntKillDefine.HuntKillRoom.A;
    }

    /// <summary>
    /// 房间名字进行变色
    /// </summary>
    public void ChangeRoomName(int _roleId) {
        // A player who survives the blood-ground phase claims their room. Every other entrant in
        // that room is marked dead, and the room is added to xuexingRoom.
        var model = GetRoleModelById(_roleId);
        if (model == null)
            return;
        xuexingRoom.Add(model.room);
        for (int i = 0; i < heroList.Count; i++) {
            var item = heroList[i];
            if (item.room == model.room && item.heroId != _roleId) {
                item.isDead = true;
            }
        }
        bool windowIsOpen = true;
        // Checked before the forced GetWindow(…, true) call, because that call creates the window.
        // A newly created window receives heroList before it is recolored.
        if (null == HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HuntKillRoomWindow)) {
            windowIsOpen = false;
        }
        var win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HuntKillRoomWindow, true).GetComponent<HKUIHuntKillRoomWindow>();
        if (!windowIsOpen) {
            win.SetData(heroList);
        }
        win.ChangeRoomNameBloody(model.room);
        win.SetRoleDeadByAliveHeroId(_roleId ,model.room);
    }

    public HKHuntKillRoleModel GetMyHuntKillRoleModel() {
        // Linear search by the local hero's id. The result is null if the hero is not an entrant.
        var roleID = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id;
        HKHuntKillRoleModel model = null;
        for (int i = 0; i < heroList.Count; i++) {
            if (heroList[i].heroId == roleID) {
                model = heroList[i];
                break;
            }
        }
        return model;
    }

    public HKHuntKillRoleModel GetRoleModelById(int _roleId) {
        HKHuntKillRoleModel model = null;
        for (int i = 0; i < heroList.Count; i++) {
            if (heroList[i].heroId == _roleId) {
                model = heroList[i];
                break;
            }
        }
        return model;
    }

    #region 猎杀战场房间
    /// <summary>
    /// False for ids that are not in heroList.
    /// </summary>
    public bool IsHuntKillRobotById(int _roleId) {
        HKHuntKillRoleModel model = GetRoleModelById(_roleId);
        if (model == null)
            return false;
        return model.isRobot;
    }
    #endregion

    #region 血腥之地玩法

    /// <summary>
    /// Collects spawned player sprites for the other entrants. Outside the blood ground, only
    /// entrants in the local player's room are included. Entrants without a spawned sprite are
    /// skipped.
    /// </summary>
    public List<HKPlayerL> GetRobotByRoom() {
        List<HKPlayerL> list = new List<HKPlayerL>();
        var myRoom = GetMyHuntKillRoleModel().room;
        for (int i = 0; i < heroList.Count; i++) {
            var heroItem = heroList[i];
            if (heroItem.heroId == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)
                continue;
            if (heroItem.room != myRoom && !CommonTools.IsInHuntKillXueXing()) {
                //不在同一个房间，并且不是血腥之地副本，就不会有机器人
                continue;
            }
            var player = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(heroItem.heroId.ToString());
            if(player != null)
                list.Add((HKPlayerL)player);
        }
        return list;
    }

    /// <summary>
    /// 判断最后一个幸存的玩家
    /// </summary>
    /// <returns></returns>
    public bool IsLastAliveHero() {
        // Stops as soon as a second living entrant is found. The result is true only when exactly
        // one non-null entrant is alive and it is the local hero. An empty list gives false.
        int aliveCount = 0;
        HKHuntKillRoleModel aliveModel = null;
        for (int i = 0; i < heroList.Count; i++) {
            var modelItem = heroList[i];
            if (modelItem != null && !modelItem.isDead) {
                if (aliveCount == 1) {
                    return false;
                }
                aliveCount++;
                aliveModel = modelItem;
            }
        }
        return aliveModel != null ? aliveModel.heroId == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id : false;
    }

    /// <summary>
    /// 血腥之地玩法 死亡后，房间内其余玩家，即使打的过BOSS因为自身的BUFF影响，大概率会打不过
    /// (击杀逻辑为服务端判定)，并且进入等待状态等待血腥之地结束后的血腥战斗，倒计时内同房间最后
    /// 一个玩家存活的玩家视为击杀房间BOSS(获得战斗判定/奖励)。
    /// 
    /// 客户端，由于A房间比较特殊，服务器设计者是血腥之地玩法打死A房间的boss，玩家血腥之地会活下来，
    /// </summary>
    public void AddRoomABoss() {
        // Players outside room A are put straight into the fight: the room window is refreshed
        // with aim tips, scuffle power is set, the level moves to Procing, position sending is
        // enabled through the field (skipping the setter's room-A check) and attack messages
        // start.
        if (GetMyHuntKillRoleModel().room != HKHuntKillDefine.HuntKillRoom.A) {
            HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().SetRoomHeroData(true);
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.power = HKSpriteDefine.HKSpritePower.Scuffle;
            HKGuanQiaPlay.Instance.ToState(GuanQiaState.Procing);
            HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().isCanSendPostion = true;
            HKSingletonMonoBehaviour<HKAttackMessageSendManager>.GetInstance().StartSendAttackMessage();
            return;
        }
        //A房间玩家死亡，状态
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Behavior.DeadActions.Add(HeroDead);

        //触发A房间玩家死亡后，控制相机转向boss包括特写，并且开始战斗
        AddRoomABossEnterMap();
    }
    /// <summary>
    /// A房间玩家死亡后  计算反馈给服务器，并且开启血腥之地玩法。
    /// </summary>
    public void AddRoomABossEnterMap() {
        //如果账号是A房间，死亡了，在场景中创建一个boss，镜头焦点拉到boss身上
        HKMonsterData monsterData = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetMonsterDataById(1533);//怪
        // The boss's config is adjusted in place by the hero's level through the ref argument
        // before it is spawned, so its stats depend on that level.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().SpriteDataDynamicCount(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level, ref monsterData);//属性动态加成
        HKSpriteMonsterL boss = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(monsterData, huntKillRoomABossPos, UnityEngine.Vector3.zero, -1, true);
        // The spawned boss gets a new behavior that is entered at once. Its death calls
        // RoomABossDead, which reports settlement 1.
        boss.Behavior = new HKAi_Behavior(boss);
        boss.Behavior.Enter();
        boss.Behavior.DeadActions.Add(RoomABossDead);
        HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().SetFocusMonster(boss);
    }

    /// <summary>
    /// The close-up plays first. Seven seconds later the plot dialog closes, the joystick returns,
    /// the room window gets aim tips and the level enters Procing, so the fight starts only after
    /// the camera sequence.
    /// </summary>
    public void SetFocusMonster(HKSpriteMonsterL _monster) {
        //这里需要进行特写
        HKDebug.Log("猎杀战场A房间boss特写", "g");
        FocusMonster(_monster);
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(7f, () => {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.PlotDialogWindow);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
            HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().SetRoomHeroData(true);
            HKGuanQiaPlay.Instance.ToState(GuanQiaState.Procing);
        });
    }
    /// <summary>
    /// 镜头指向某个怪物(播放一段镜头)
    /// </summary>
    /// <param name="boss"></param>
    private void FocusMonster(HKSpriteMonsterL boss) {
        // The boss turns toward the main camera and the camera focuses on it with a fixed offset.
        // The title is filled in after a one-second delay on the plot dialog that was opened in
        // the same call.
        boss.Behavior.Rotate(HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject().transform, 0.1f);
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().FoCus(boss.HKTransform, new UnityEngine.Vector3(13f, 5f, 0), UnityEngine.Vector3.zero, 5f, 1f, 1f);
        var plot = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.PlotDialogWindow);
        var win = plot.GetComponent<HKPlotDialogWindow>();
        HKUIFocusWindow.TitleType selected = HKUIFocusWindow.TitleType.Boss;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, () => {
            win.SetFoCus(selected, boss.Data.m_name_i18n);
        });
    }

    public void RoomABossDead() {
        HKRequestManager.getInstance().HuntKillRoomASettlement(1);
    }

    /// <summary>
    /// Registered only for room-A players, and checked again here, so a player in another room
    /// sends nothing from this callback.
    /// </summary>
    public void HeroDead() {
        if (GetMyHuntKillRoleModel().room != HKHuntKillDefine.HuntKillRoom.A)
            return;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.HuntKillRoomWindow);
        HKRequestManager.getInstance().HuntKillRoomASettlement(2);
    }

    /// <summary>
    /// A房间3分钟结束，全部玩家死亡
    /// </summary>
    public void RoomAllDead() {
        // Kills every spawned sprite in the local player's room that is not already dead. Entrants
        // without a sprite are skipped.
        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("密室生存时间已耗尽，房间内玩家全部死亡", true);
        var myRoom = GetMyHuntKillRoleModel().room;
        for (int i = 0; i < heroList.Count; i++) {
            var model = heroList[i];
            if (model.room == myRoom) {
                var role = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(model.heroId.ToString());
                if(role != null && !role.IsDead())
                    role.Dead();
            }
        }
    }
    #endregion

    #region 神符
    /// <summary>
    /// 是否为机器人
    /// </summary>
    /// <param name="_roleId"></param>
    /// <returns></returns>
    public bool GetIsRobot(int _roleId) {
        // Unlike IsHuntKillRobotById, this returns false whenever the player is outside hunt-kill
        // content, even for a known robot id.
        if (!CommonTools.IsInHuntKill())
            return false;
        HKHuntKillRoleModel model = GetRoleModelById(_roleId);
        if (model == null)
            return false;
        return model.isRobot;
    }

    /// <summary>
    /// 修改房主
    /// </summary>
    public void ChangeHostRole(int _hostRoleId) {
        // Leaving hunt-kill content always drops host status. Inside it, the local client is host
        // only when its hero id matches the given id.
        if (!CommonTools.IsInHuntKill()) {
            isHostRole = false;
            return;
        }
        isHostRole = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id == _hostRoleId;
    }

    /// <summary>
    /// Host status counts only during a hunt-kill fight, even if isHostRole is still set.
    /// </summary>
    public bool IsHuntKillHostRole() {
        if (!CommonTools.IsInHuntKillFight())
            return false;
        return isHostRole;
    }

    public void AddBuffShenfu(int _buffType, int _buffId, int _buffLevel) {
        // isVerify guarantees a drop position exists for this type, so the indexer below cannot
        // miss.
        if (!isVerify(_buffType))
            return;
        var buffOddsModel = HKSingletonMonoBehaviour<HKLSZCBuffOddsDataManager>.GetInstance().GetLszcBuffOddsModelById(_buffType, _buffId, _buffLevel);
        if (buffOddsModel == null) {
            HKDebug.Log("buff找不到", "g", HKDebug.DebugType.HKDEBUG);
            return;
        }
        // Only one effect is kept per buff type. An existing effect is cleared (passing true)
        // before it is replaced. A new type has its key reserved with null and then filled in once
        // the effect is created.
        if (scenexuexingBuff.ContainsKey(_buffType)) {
            HKSingletonMonoBehaviour<BuffTriggerEffectManager>.GetInstance().ClearBuffTriggerEffect(scenexuexingBuff[_buffType], true);
        } else {
            scenexuexingBuff.Add(_buffType, null);
        }
        var triggerBuff = HKSingletonMonoBehaviour<BuffTriggerEffectManager>.GetInstance().AddBuffTriggerEffect(buffOddsModel, SceneXueXingDropPostion[_buffType]);
        scenexuexingBuff[_buffType] = triggerBuff;
    }

    /// <summary>
    /// Clears the effect for this type (passing false) and removes the entry. Unknown types are
    /// ignored.
    /// </summary>
    public void ClearBuffShenfu(int _buffType) {
        if (!isVerify(_buffType))
            return;
        if (scenexuexingBuff.ContainsKey(_buffType)) {
            HKSingletonMonoBehaviour<BuffTriggerEffectManager>.GetInstance().ClearBuffTriggerEffect(scenexuexingBuff[_buffType], false);
            scenexuexingBuff.Remove(_buffType);
        }
    }

    /// <summary>
    /// Clears every stored effect and then empties the dictionary.
    /// </summary>
    public void ClearAllBuffShenfu() {
        foreach (var item in scenexuexingBuff) {
            HKSingletonMonoBehaviour<BuffTriggerEffectManager>.GetInstance().ClearBuffTriggerEffect(item.Value , false);
        }
        scenexuexingBuff.Clear();
    }

    /// <summary>
    /// Both checks log and reject. The request must arrive in the blood ground, and the type must
    /// have a known drop position.
    /// </summary>
    public bool isVerify(int _buffType) {
        if (!CommonTools.IsInHuntKillXueXing()) {
            HKDebug.Log("没有在血腥之地，为毛给我发送增加神符buff？", "g");
            return false;
        }
        if (!SceneXueXingDropPostion.ContainsKey(_buffType)) {
            HKDebug.Log(String.Format("没有找到buff位置:{0}", _buffType), "g");
            return false;
        }
        return true;
    }
    /// <summary>
    /// 更具血腥之地掉落地点和玩家碰撞
    /// </summary>
    /// <param name="spriteL"></param>
    public void GetBuffShenfu(HKSpriteL spriteL, int _buffType) {
        //判定是否主机是否由自己或者是机器人时主机判定
        if (spriteL.Data.id == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id || (isHostRole &&  spriteL is HKRobotJuredDam)) {
            HKRequestManager.getInstance().HuntKillGetShenfu(_buffType, spriteL.Data.id);
        }
    }

    /// <summary>
    /// 显示击杀提示
    /// </summary>
    /// <param name="_killId"></param>
    /// <param name="_deadId"></param>
    /// <param name="_killNum"></param>
    public void ShowKilledTips(int _killId, int _deadId, int _killNum) {
        // Nothing is shown unless both the killer and the victim are entrants and the room window
        // is open.
        if(!CommonTools.IsInHuntKill())
            return;
        var killModel = GetRoleModelById(_killId);
        if (killModel == null) {
            HKDebug.Error(String.Format("猎杀战场击杀提示，找不到角色id为：{0}的角色",_killId), HKDebug.DebugType.HKDEBUG);
            return;
        }
        var deadModel = GetRoleModelById(_deadId);
        if (deadModel == null) {
            HKDebug.Error(String.Format("猎杀战场击杀提示，找不到角色id为：{0}的角色", _deadId), HKDebug.DebugType.HKDEBUG);
            return;
        }
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.HuntKillRoomWindow))
            return;
        var win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HuntKillRoomWindow).GetComponent<HKUIHuntKillRoomWindow>();
        var killTipsStr = GetStrForKillNum(_killNum);
        win.SetKillTips(killModel.name, deadModel.name, killTipsStr, GetAudioStrForKillNum(_killNum));
        // The returned model is discarded, because the call appends it to killMsgList, which the
        // window then reads in SetKillMsgItem.
        GetKillMsgStr(killModel, deadModel);
        win.SetKillMsgItem();
    }

    /// <summary>
    /// Kill counts from 1 to 6 map to a text; any other count returns an empty string.
    /// </summary>
    public string GetStrForKillNum(int _killNum) {
        var killTipsStr = string.Empty;
        switch (_killNum) {
            case 1:
                killTipsStr = "完成首杀";
                break;
            case 2:
                killTipsStr = "已双杀";
                break;
            case 3:
                killTipsStr = "已三杀";
                break;
            case 4:
                killTipsStr = "已四杀";
                break;
            case 5:
                killTipsStr = "已暴走";
                break;
            case 6:
                killTipsStr = "已主宰比赛";
                break;
        }
        return killTipsStr;
    }

    /// <summary>
    /// Mirrors GetStrForKillNum with sound names; counts outside 1 to 6 give an empty name.
    /// </summary>
    public string GetAudioStrForKillNum(int _killNum) {
        string audioName = string.Empty;
        switch (_killNum) {
            case 1:
                audioName = "Sound_Kill_First";
                break;
            case 2:
                audioName = "Sound_Kill_Double";
                break;
            case 3:
                audioName = "Sound_Kill_Triple";
                break;
            case 4:
                audioName = "Sound_Kill_Quatra";
                break;
            case 5:
                audioName = "Sound_Kill_Monster";
                break;
            case 6:
                audioName = "Sound_Kill_Mega";
                break;
        }
        return audioName;
    }

    public HuntKillMsgItemModel GetKillMsgStr(HKHuntKillRoleModel _killModel, HKHuntKillRoleModel _deadModel) {
        var model = new HuntKillMsgItemModel();
        model.killName = _killModel.name;
        model.deadName = _deadModel.name;
        ChangeKillMsgList(model);
        return model;
    }

    /// <summary>
    /// Keeps only the latest three messages. With three already stored, the oldest one at index 0
    /// is dropped before the fourth is added.
    /// </summary>
    public void ChangeKillMsgList(HuntKillMsgItemModel _killMsgItemModel) {
        int count = 3;
        if (killMsgList.Count >= count)
            killMsgList.RemoveAt(0);
        killMsgList.Add(_killMsgItemModel);
    }

    /// <summary>
    /// Runs the action stored in closeKillTipsWinExecuteType. Values other than 1 and 2 do nothing,
    /// and the value is not reset here.
    /// </summary>
    public void CloseKillTipsWinExecute() {
        if (closeKillTipsWinExecuteType == 0)
            return;
        if (closeKillTipsWinExecuteType == 1)
            EnterXueXingScene();
        if (closeKillTipsWinExecuteType == 2)
            GradeShowManager.ShowHuntKill();
    }
    #endregion
}
