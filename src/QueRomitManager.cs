using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton that runs the dice-board room: it builds the square lookup, spawns and strikes the
/// die, walks the piece square by square, runs each square's event and hands control back to the
/// next throw.
/// </summary>
public class QueRomitManager : HKSingletonMonoBehaviour<QueRomitManager>
{
    #region const string
    /// <summary>
    /// Audio clip names passed to HKAudio.Play. The first plays when the piece is spawned, the
    /// second at the start of every one-square hop.
    /// </summary>
    private const string PieceOutAudio = "Sound_SenceFx_StornDown";
    private const string PieceMoveAudio = "Sound_Fx_PiceMove";
    #endregion

    /// <summary>
    /// Board state for the current room: level, piece index, rolled numbers, node list and gambling
    /// choice. It is replaced wholesale in OnGetCityInfo_Back, so callers must not keep an old
    /// reference.
    /// </summary>
    public QueRomitMapInfo Map;

    public static int BuffId = 0;

    private HKTaskProgressWindow TaskInfoWindow = null;

    private GameObject currentPiece = null;

    public HKMonster_CoinBox currentCoinBox = null;

    /// <summary>
    /// Scene traps keyed by gear id. Board squares use level * 100 + square, so square 20 on level
    /// 3 is key 320. Small keys such as the room level itself or 7 are looked up directly
    /// elsewhere.
    /// </summary>
    public Dictionary<int, QueRomitTrap> Traps = new Dictionary<int, QueRomitTrap>();

    /// <summary>
    /// Square the piece model is actually standing on. It can lag behind Map.CurrentIndex until the
    /// movement in SetPiece/MovePice catches up and copies Map.CurrentIndex into it.
    /// </summary>
    private int PiceIndex = 0;

    private HKSpriteL currentDice = null;

    /// <summary>
    /// Camera follow distance saved by ChangeCamera(false) and restored by ChangeCamera(true). It
    /// stays 0 until a far switch has happened.
    /// </summary>
    private float oldSmoothDisatance = 0;

    public static bool IsFinish = false;

    /// <summary>
    /// Event running on the current square. Update ticks it every frame while it is set, and
    /// ExitTrigger, EnterTrigger and ReSet clear it.
    /// </summary>
    private QueRomitTriggerBase currentTrigger = null;

    public GameObject CurrentPiece
    {
        get { return currentPiece;}
        set { currentPiece = value;}
    }

    public void BitDice()
    {
        // Striking the die with an empty attack is what ends a throw; its death runs DiceStop.
        // Without a live die this does nothing.
        if (currentDice != null)
        {
            HKAttackParams p = new HKAttackParams();
            currentDice.SpriteInjured(p);
        }
    }

    public void QuitScene()
    {
        // Restores normal time first, because a pause window may have left the game frozen before
        // the level is cleared.
        Time.timeScale = 1;
        HKGuanQiaPlay.Instance.ToState(GuanQiaState.Procing);
        HKGuanQiaPlay.Instance.ClearGuanQia();
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.PauseWindow);
        // Event 1123 is broadcast with no payload after the level is torn down, so listeners see
        // the room already gone.
        HKEventSystem.getInstance().broadcastEvent(1123, null);
    }

    public void OnEnterScene()
    {
        HKRequestManager.getInstance().reqEnterQueRomitMap();
    }

    public void OnOpenCityWindow()
    {
        HKRequestManager.getInstance().reqQueRomitCityInfo();
    }

    public void OnGetCityInfo_Back(int _lv)
    {
        // A fresh map object is created that holds only the room level. Any nodes or index from an
        // earlier visit are dropped until the server sends the full map.
        Map = new QueRomitMapInfo();
        Map.CurrentRoomLevel = _lv;
        // The city window is opened the first time and only refreshed when it is already up, so a
        // second reply does not stack windows.
        if (!HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.QueromitCityWindow))
        {
            HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.QueromitCityWindow);
        }
        else
        {
            HKUIManager.GetInstance().UpdateWindow(HKUIDefine.WindowType.QueromitCityWindow);
        }
    }

    private void Update()
    {
        if (currentTrigger != null)
        {
            // The trigger is a plain object, not a component, so this forwarding is its only
            // per-frame tick.
            currentTrigger.Update();
        }
    }

    public void ServerQuit()
    {
        HKDebug.Log("服务器下发通知要求梅洛密室强制退出", "g", "HKDEBUG");
        if (currentTrigger != null)
        {
            // The false flag is passed to the trigger's own Quit. The end window then opens
            // whether or not an event was running.
            currentTrigger.Quit(false);
        }
        OpenEndWindow();
    }

    public void ReSet()
    {
        if (currentPiece != null)
        {
            // Unity's overloaded null check makes the destroyed piece compare equal to null
            // afterwards, so the next SetPiece spawns a new piece instead of moving this one.
            GameObject.Destroy(currentPiece);
        }
        if (currentDice != null)
        {
            GameObject.Destroy(currentDice.gameObject);
        }

        if (currentTrigger != null)
        {
            // The trigger is only dropped, not quit, so any effects it started stay as they are.
            currentTrigger = null;
        }
    }

    public QueRomitTrap GetTrap(int index)
    {
        if (Traps == null || Map == null)
        {
            HKDebug.Error("奎罗米特场景还没有初始化", "HKDEBUG");
            return null;
        }
        // Board squares are stored per level at level * 100 + index; level 2, index 5 reads key
        // 205. A key not in Traps makes the dictionary indexer throw instead of returning null.
        return Traps[Map.CurrentRoomLevel * 100 + index];
    }

    public void ShowRewardItems(int id ,int _coin, int _exp, string _items)
    {
        List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
        // The reward string is entry#entry with each entry id|count. For example "101|2#205|1"
        // yields (101, 2) and (205, 1). An empty string splits into one empty entry and so takes
        // the error path.
        string[] items = _items.Split('#');
        foreach (string item in items)
        {
            string[] param = item.Split('|');
            // A single malformed entry abandons the whole reward screen, but the board still
            // advances so play does not stall. int.Parse will still throw on non-numeric parts of
            // a well-formed pair.
            if (param.Length != 2)
            {
                HKDebug.Error("当前事件的奖励物品配错了！！配错了！！配错了！！ : " + _items, "HKDEBUG");
                // This path only checks square 20, unlike the callback below, which also excludes
                // level 6.
                if (HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.CurrentIndex == 20)
                {
                    HKRequestManager.getInstance().reqApplayNextRoomConig();
                }
                else
                {
                    HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().ExitTrigger(id, true);
                }
                return;
            }
            KeyValuePair<int, int> keyVals = new KeyValuePair<int, int>(int.Parse(param[0]), int.Parse(param[1]));
            list.Add(keyVals);
        }
        GradeInfo data = new GradeInfo();
        data.showGradeType = HKUIDefine.WindowType.QueRomitWindow;
        data.passTimeStr = string.Empty;
        // Coin and experience rows are added only when positive, so zero rewards do not show empty
        // lines.
        if (_coin > 0)
        {
            data.attrList.Add(HKTreaSureDefine.TreaSureType.Gold, _coin);
        }
        if (_exp > 0)
        {
            data.attrList.Add(HKTreaSureDefine.TreaSureType.EXP, _exp);
        }
        data.CombatResults = 2;
        data.winText = "事件完成";
        foreach (KeyValuePair<int, int> keyval in list)
        {
            data.goodsList.Add(keyval.Key, keyval.Value);
        }
        // The combat HUD windows are hidden while the grade window is up and reopened in its close
        // callback, in the same order.
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel);
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton);
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.MainHeroInfo);
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.TaskProgressWindow);
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.BianShenControlWindow);

        GameObject gradeWindow = HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.GradeWindow);
        if (gradeWindow != null)
        {
            gradeWindow.GetComponent<HKUIGradeWindow>().ShowGrade(data, null, () => 
            {
                HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
                HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton);
                HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo);
                HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskProgressWindow);
                HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.BianShenControlWindow);
                // After the reward on square 20 of levels 1 to 5, the next room's config is
                // requested. On level 6, or on any other square, the event is closed through
                // ExitTrigger, which also decides whether to spawn the next die.
                if (HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.CurrentRoomLevel != 6 && HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.CurrentIndex == 20)
                {
                    HKRequestManager.getInstance().reqApplayNextRoomConig();
                }
                else
                {
                    HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().ExitTrigger(id, true);
                }
            });
        }
    }

    public void ChangeTaskInfo(string _title, string _text)
    {
        // The window component is cached after the first successful open. Later calls only
        // re-activate it if something hid it.
        if (TaskInfoWindow == null)
        {
            GameObject taskWindow = HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskProgressWindow);
            TaskInfoWindow = taskWindow != null ? taskWindow.GetComponent<HKTaskProgressWindow>() : null;
        }
        if (TaskInfoWindow == null)
        {
            HKDebug.Error("错误，任务信息窗口打不开", "HKDEBUG");
            return;
        }
        if (!TaskInfoWindow.gameObject.activeSelf)
        {
            TaskInfoWindow.gameObject.SetActive(true);
        }
        // The bracketed hex prefixes are inline colour tags for the text and title.
        TaskInfoWindow.RefreshTaskProgress(HKTaskDefine.HKTaskState.UNFINISHED, "[C7E8EF]" + _text, "[7EADB8]" + _title);
        TaskInfoWindow.BlinkEffect(3, false);
    }

    public void ChangeGQTaskInfo()
    {
        HKGuanQiaTaskWindow window = HKUIManager.GetInstance().OpenWindow<HKGuanQiaTaskWindow>(HKUIDefine.WindowType.GuanQiaTaskWindow);
        // Shows Map.Dice_666 against a fixed target of 66 in the level task window.
        string targetar = string.Format("[FFFFFF][7EADB8]掷出[C7E8EF]6[-]点的次数([C7E8EF]{0}[2FDCD6]/[C7E8EF]66[-])",Map.Dice_666);
        string rewardName = "[FFFFFF][7EADB8]可获得珍惜称号[C7E8EF] 幸运之星";
        window.SetInfo(targetar, rewardName);
    }

    public void ParamToCurrentTrigger(string _param)
    {
        // Server parameters only make sense for a running event. Without one the message is logged
        // and dropped.
        if (currentTrigger == null)
        {
            HKDebug.Error("通信事件错误，服务器在没有事件的情况下下发了101607", "HKDEBUG");
            return;
        }
        currentTrigger.ReceiveServerParam(_param);
    }

    public void InitRolePostion()
    {
        // The dice centre trap for a level is looked up by zero-based level (level - 1). The hero
        // is placed 7 units toward -z from it and detached from any parent, so it keeps that world
        // position.
        HKTrapItem item = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().GetTrap("touzi", Map.CurrentRoomLevel - 1);
        Vector3 pos = item.transform.position;
        pos.z += -7;
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RotateToTargetByPoint(pos, 0.1f,null);
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.parent = null;
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position = pos;
    }

    public void Init()
    {
        HKDebug.Log("奎罗米特开始初始化", "g", "HKDEBUG");
        // Room task data must be loaded before SetTrap and EnterTrigger can look up event models
        // by id.
        HKSingletonMonoBehaviour<HKRoomTaskManager>.GetInstance().LoadAllData(null);
        if (Map == null)
        {
            HKDebug.Error("奎罗米特没有获取到来自服务器的数据，联系Morgan.", "HKDEBUG");
            return;
        }
        // Every HKGearConfig in the scene becomes a trap entry. The dictionary is only built while
        // it is empty, so later Init calls reuse the first scan.
        HKGearConfig[] gears = GameObject.FindObjectsOfType<HKGearConfig>();
        if (gears.Length == 0)
        {
            HKDebug.Error("没有找到关卡中的机关配置.报告错误.", "HKDEBUG");
            return;
        }
        if (Traps == null || Traps.Count == 0)
        {
            Traps.Clear();
            foreach (HKGearConfig gear in gears)
            {
                // Duplicate gear ids stop initialisation outright, because one key cannot point at
                // two squares.
                if (Traps.ContainsKey(gear.gearId))
                {
                    HKDebug.Error("机关" + gear.name + " 与 " + Traps[gear.gearId].name + "有相同的ID:" + gear.gearId, "HKDEBUG");
                    HKDebug.Error("初始化失败，需要地编改地图", "HKDEBUG");
                    return;
                }
                // A QueRomitTrap component is added when a gear lacks one, so every registered
                // entry can be used as a trap.
                QueRomitTrap trap = gear.gameObject.GetComponent<QueRomitTrap>();
                if (trap == null)
                {
                    trap = gear.gameObject.AddComponent<QueRomitTrap>();
                }
                Traps.Add(gear.gearId, trap);
            }
        }
        // The room level itself is also a trap key. That object is activated before any squares
        // are coloured.
        if (!Traps.ContainsKey(Map.CurrentRoomLevel))
        {
            HKDebug.Error("初始化失败,错误的房间号：" + Map.CurrentRoomLevel, "HKDEBUG");
            return;
        }
        Traps[Map.CurrentRoomLevel].gameObject.SetActive(true);
        // Node indices are zero-based, while squares start at 1; SetTrap adds one. Node 0 colours
        // square 1 and node 19 colours square 20.
        foreach (QueRomitTriggerNode node in Map.Nodes)
        {
            HKDebug.Log("设置机关" + node.Index + ":" + node.TriggerId, "g", "HKDEBUG");
            SetTrap(node.Index, node.TriggerId);
        }
        // The coin box is spawned 2 units toward -z from square 20, using the dice centre's
        // rotation. GetTrap(20) must exist at this point.
        QueRomitTrap trap20 = GetTrap(20);
        Vector3 pos = trap20.transform.position;
        pos.z -= 2;
        currentCoinBox = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddSceneItemEnterMap(1044, pos, GetCenterPoint().transform.rotation, SpriteLoadType.ScnenItem) as HKMonster_CoinBox;
        GameObject mainHero = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.MainHeroInfo, false);
        if (mainHero != null)
        {
            HKHeroInfoWindow heroInfo = mainHero.GetComponent<HKHeroInfoWindow>();
            if (heroInfo != null)
            {
                string level = string.Empty;
                // Only room levels 1 to 6 have a numeral. Any other level leaves the scene name
                // with no suffix.
                switch (Map.CurrentRoomLevel)
                {
                    case 1:
                        {
                            level = "一";
                            break;
                        }
                    case 2:
                        {
                            level = "二";
                            break;
                        }
                    case 3:
                        {
                            level = "三"; 
                            break;
                        }
                    case 4:
                        {
                            level = "四";
                            break;
                        }
                    case 5:
                        {
                            level = "五";
                            break;
                        }
                    case 6:
                        {
                            level = "六";
                            break;
                        }
                }
                heroInfo.SetSceneName("梅罗密室" + level);
            }
        }
    }

    public void InitElevator()
    {
    }

    public void InitPiece(bool _isClosePlotWindow = true)
    {
        // Order after placement: wait 1 second, then on square 20 follow the hero and, 1 second
        // after the camera arrives, send the dice request directly with no die. On any other
        // square, spawn the next die.
        SetPiece(() => 
        {
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, () =>
            {
                if (Map.CurrentIndex == 20)
                {
                    HKToolsUtil.CameraFllowToTarget(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform, 0.5f, () => 
                    {
                        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, () =>
                        {
                            HKRequestManager.getInstance().reqApplayQueRomitDice((byte)Map.GamblingType);
                        });
                    });
                    // Only the square-20 branch closes the plot window here. On other squares
                    // SetDice opens and closes it itself.
                    if (_isClosePlotWindow)
                    {
                        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.PlotDialogWindow);
                    }
                }
                else
                {
                    SetDice();
                }
            });
        });
    }

    public void OpenEndWindow()
    {
        GameObject window = HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.QueRomitWindow);
        // Assumes the window opens. A null result from OpenWindow would fail on GetComponent.
        HKUIQueRomitInfoWindow queRomit = window.GetComponent<HKUIQueRomitInfoWindow>();
        queRomit.OpenEndWindow();
    }

    public void OpenNextDoor(int _lv)
    {
        // The door animation lives on the trap with key 7. The clip is chosen by level - 1, so
        // level 3 plays "play2". The 6-second wait below runs even when key 7 is missing.
        if (!Traps.ContainsKey(7))
        {
            HKDebug.Error("没有找到电梯机关", "HKDEBUG");
        }
        else
        {
            HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.PlotDialogWindow);
            Animator ani = Traps[7].GetComponent<Animator>();
            if (ani != null)
            {
                ani.Play("play" + (Map.CurrentRoomLevel-1));
            }
            HKShaderManager.GetInstance().ResumeDefaultShader(Traps[7].gameObject);
        }
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(6f, () =>
        {
            // MainHeroInfo is banned only while the room window opens, then unbanned, so opening
            // that window does not also pop the hero info panel.
            HKUIManager.GetInstance().AddBanWindow(HKUIDefine.WindowType.MainHeroInfo);
            GameObject window = HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.QueRomitWindow);
            HKUIQueRomitInfoWindow queRomit = window.GetComponent<HKUIQueRomitInfoWindow>();
            HKUIManager.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.MainHeroInfo);
            // Pulls the camera back to the distance saved by an earlier far switch, then places or
            // moves the piece.
            ChangeCamera(true);
            InitPiece();
        });
    }

    public void ChangeCamera(bool _isNear = false)
    {
        HKSmoothFollow smooth = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
        if (smooth != null)
        {
            // The far switch saves the current distance before tweening to 20 over 1 time unit. A
            // near switch without a prior far switch tweens toward 0.
            if (!_isNear)
            {
                oldSmoothDisatance = smooth.distance;
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(smooth.distance, 20, 1, (_currentValue) =>
                {
                    smooth.distance = _currentValue;
                });
            }
            else
            {
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(smooth.distance, oldSmoothDisatance, 1, (_currentValue) =>
                {
                    smooth.distance = _currentValue;
                });
            }
        }
    }

    public GameObject GetCenterPoint()
    {
        // Same zero-based level lookup as InitRolePostion. The centre trap doubles as the die's
        // spawn point and rotation source.
        HKTrapItem item = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().GetTrap("touzi", Map.CurrentRoomLevel - 1);
        if (item != null)
        {
            return item.gameObject;
        }
        return null;
    }

    public void SetDice(bool _hasShowGambling = false)
    {
        HKDebug.Log("生成骰子", "g", "HKDEBUG");
        // An earlier die is killed before a new one is made. Its death actions still run, so a die
        // given DiceStop will fire it.
        if (currentDice != null)
        {
            currentDice.Dead();
        }
        // With gambling enabled, the first call only resets the bet and opens the betting window.
        // ReqGambling_back later calls SetDice(true) to actually spawn the die.
        if (!_hasShowGambling && HKDevSystemConfig.QueRomitGambling)
        {
            Map.GamblingType = QueRomitDefine.QRGamblingType.None;
            HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.QueRomitGamblingWindow);
            return;
        }
        GameObject born = GetCenterPoint();
        if (born != null)
        {
            HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.PlotDialogWindow);
            HKToolsUtil.CameraFllowToTarget(born.transform, 1f);
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2, () =>
            {
                Vector3 pos = born.transform.position;
                // The spawn point is raised 2 units. Five probe points (centre and four at ±0.5 on
                // x and z) each cast 5 units down on the hero layer.
                pos.y = pos.y + 2;

                List<Vector3> positionList = new List<Vector3>();
                positionList.Add(new Vector3(pos.x + 0.5f, pos.y, pos.z));
                positionList.Add(new Vector3(pos.x - 0.5f, pos.y, pos.z));
                positionList.Add(new Vector3(pos.x, pos.y, pos.z + 0.5f));
                positionList.Add(new Vector3(pos.x, pos.y, pos.z - 0.5f));
                positionList.Add(new Vector3(pos.x, pos.y, pos.z));

                bool has = false;
                foreach (Vector3 item in positionList)
                {
                    if (HKDebug.IsDebug)
                    {
                        Debug.DrawRay(item, Vector3.down * 5, Color.blue, 1);
                    }
                    if (Physics.Raycast(item, Vector3.down, 5, 1 << LayerMask.NameToLayer("HKHeroLayer")))
                    {
                        HKDebug.LogBlue("打到玩家了", "HKDEBUG");
                        has = true;
                    }
                }
                // If any probe hits the hero, the die moves 2 units toward -z so it does not drop
                // onto the player.
                if (has)
                {
                    pos.z -= 2;
                }
                currentDice = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddSceneItemEnterMap(1140, pos, born.transform.rotation, SpriteLoadType.ScnenItem);
                // The throw ends when the die is struck down; DiceStop then moves the piece.
                currentDice.Behavior = new HKAi_Behavior(currentDice);
                currentDice.Behavior.DeadActions.Add(DiceStop);
                // After 2 seconds the camera returns to the hero. One second later input resumes,
                // the goal text is set and CheckDiamon warns if no throws remain.
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2, () =>
                {
                    HKToolsUtil.CameraFllowToTarget(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform, 0.5f);
                    HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1, () => 
                    {
                        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.PlotDialogWindow);
                        ChangeTaskInfo("目标", "攻击骰子");
                        this.CheckDiamon();
                    });
                });
            });
        }
    }

    private void SetPiece(Action _action)
    {
        HKDebug.Log("设置棋子", "g", "HKDEBUG");
        // Without a piece one is spawned on Map.CurrentIndex and no walk happens; the first spawn
        // sets PiceIndex to that square.
        if (currentPiece == null)
        {
            QueRomitTrap trap = GetTrap(Map.CurrentIndex);
            HKToolsUtil.CameraFllowToTarget(trap.transform,1);
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1, () => 
            {
                HKAudio.Play(PieceOutAudio);
                HKSpriteL piece = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddSceneItemEnterMap(1194, trap.transform.position, new Quaternion(), SpriteLoadType.ScnenItem);
                piece.gameObject.isStatic = false;
                piece.power = HKSpriteDefine.HKSpritePower.Friendly;
                // These disable actions are added to the piece sprite, which is marked friendly
                // right after spawning.
                piece.AddDisableAction(HKSpriteStateDisableActionDefine.SpellStart_WuDi);
                piece.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);

                currentPiece = piece.gameObject;
                currentPiece.transform.parent = null;
                currentPiece.transform.position = trap.transform.position;
                currentPiece.transform.localScale = new Vector3(1, 1, 1);
                piece.transform.localEulerAngles = new Vector3(0, 180, 0);
                PiceIndex = Map.CurrentIndex;
                HKEffectDataBase data = new HKEffectDataBase();
                data.path = "FX/CH/COM/FX_CH_Com_Birth";
                data.IsRelativelyCoordinate = true;
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(data, currentPiece);
                // The callback runs before the piece is turned to face the next square. Below
                // square 20 that square must exist.
                _action();
                if (Map.CurrentIndex < 20)
                {
                    QueRomitTrap trag = GetTrap(Map.CurrentIndex + 1);
                    currentPiece.transform.LookAt(trag.transform.position);
                }
            });
        }
        else
        {
            HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.PlotDialogWindow);
            HKToolsUtil.CameraFllowToTarget(currentPiece.transform, 1f);
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1, () => 
            {
                List<Vector3> list = new List<Vector3>();
                // Squares are collected from the target down to just past the piece. From
                // PiceIndex 4 to CurrentIndex 7 the list is [7, 6, 5], and MovePice pops from the
                // end, so it visits 5, 6 and then 7.
                for (int i = Map.CurrentIndex; i > PiceIndex; i--)
                {
                    QueRomitTrap trag = GetTrap(i);
                    list.Add(trag.transform.position);
                }
                // An empty list means the local piece is already at or beyond the server index.
                // The index is resynced and the flow continues without moving.
                if (list.Count == 0)
                {
                    HKDebug.Error("发生了奇怪的错误.当前索引：" + Map.CurrentIndex, "HKDEBUG");
                    HKDebug.Error("当前本地棋子索引：" + PiceIndex, "HKDEBUG");
                    PiceIndex = Map.CurrentIndex;
                    _action();
                    return;
                }
                MovePice(list, _action);
            });
        }
    }

    public void MovePice(List<Vector3> _poses, Action _action)
    {
        // Any earlier tween is replaced so old onFinished handlers cannot fire. Each hop is a
        // fresh 1-unit linear tween from the current position.
        TweenPosition moveTween = currentPiece.GetComponent<TweenPosition>();
        if (moveTween != null)
        {
            GameObject.Destroy(moveTween);
        }
        moveTween = currentPiece.AddComponent<TweenPosition>();
        moveTween.duration = 1;
        moveTween.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        moveTween.from = currentPiece.transform.position;
        HKDebug.LogBlue("size:" + _poses.Count, "HKDEBUG");
        HKDebug.LogBlue("移动到：" + _poses[_poses.Count - 1],"HKDEBUG");
        // Precondition: the list is not empty. The last element is the next hop and is removed
        // here, so the caller's list is consumed.
        moveTween.to = _poses[_poses.Count - 1];
        _poses.RemoveAt(_poses.Count - 1);
        moveTween.onFinished.Clear();
        HKDebug.LogMagenta("size:" + _poses.Count, "HKDEBUG");
        // After the final hop the code waits 1 second, records the piece's square and runs the
        // callback. Otherwise it faces the next square and recurses with the shortened list.
        if (_poses.Count == 0)
        {
            EventDelegate.Add(moveTween.onFinished, () =>
            {
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1, () =>
                {
                    PiceIndex = Map.CurrentIndex;
                    HKDebug.LogMagenta("本地索引被赋值为：" + PiceIndex, "HKDEBUG");
                    _action();
                });
            });
        }
        else
        {
            EventDelegate.Add(moveTween.onFinished, () =>
            {
                currentPiece.transform.LookAt(_poses[_poses.Count - 1]);
                MovePice(_poses, _action);
            });
        }
        if (_poses.Count > 1)
        {
            currentPiece.transform.LookAt(_poses[_poses.Count - 1]);
        }
        moveTween.PlayForward();
        HKAudio.Play(PieceMoveAudio);
    }

    public void DiceStop()
    {
        // Moves by the rolled number but never past square 20. For example, index 17 plus 5 gives
        // 22, which is clamped to 20.
        int movenumber = Map.CurrentIndex + Map.NextNumber;
        if (movenumber > 20)
        {
            movenumber = 20;
        }
        Map.CurrentIndex = movenumber;
        // The server is told about the throw, with the current bet, right after the local index is
        // advanced.
        HKRequestManager.getInstance().reqApplayQueRomitDice((byte)Map.GamblingType);
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2, () => 
        {
            // The die is killed 2 seconds after it stops, and the piece walks to the new index. A
            // pending bet shows its result first; otherwise the square's event starts.
            currentDice.Dead();
            SetPiece(() => 
            {
                if (Map.GamblingType != QueRomitDefine.QRGamblingType.None && HKDevSystemConfig.QueRomitGambling)
                {
                    ShowGamblingResult();
                }
                else
                {
                    HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().EnterTrigger();
                }
            });
        });
        HKDebug.Log("骰子停止了", "g", "HKDEBUG");
    }

    public void EnterTrigger()
    {
        // Square N uses node N - 1, matching the zero-based node indices used in Init.
        Table_RoomTaskModel model = HKSingletonMonoBehaviour<HKRoomTaskManager>.GetInstance().GetQueromitModelById(Map.Nodes[Map.CurrentIndex - 1].TriggerId);
        if (model == null)
        {
            // An unknown event leaves the player on the square: the camera returns to the hero and
            // the plot window closes after 1 second.
            HKDebug.Error("获取的事件错了，事件ID:" + Map.Nodes[Map.CurrentIndex - 1].TriggerId, "HKDEBUG");
            HKToolsUtil.CameraFllowToTarget(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform, 0.5f);
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1, () =>
            {
                HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.PlotDialogWindow);
            });
            return;
        }
        if (currentDice != null)
        {
            currentDice.Dead();
        }
        currentTrigger = null;
        // The factory picks the trigger class from the model's logic type. Execution starts only
        // if Init accepts the model.
        currentTrigger = QueRomitFactory.GetQrTrigger((QueRomitDefine.QRLogicTriggerType)model.logic_type);
        if (currentTrigger.Init(model))
        {
            currentTrigger.Excuted();
            HKDebug.Log("进入事件：" + currentTrigger.data.id, "g", "HKDEBUG");
        }
        else
        {
            HKToolsUtil.CameraFllowToTarget(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform, 0.5f);
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1, () =>
            {
                HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.PlotDialogWindow);
            });
            HKDebug.Error("事件初始化失败", "HKDEBUG");
        }
    }

    public void ExitTrigger(int _id, bool _isSetDice = true)
    {
        // At index 0 there is no node to check, so the id comparison and trigger clear are
        // skipped.
        if (Map.CurrentIndex > 0)
        {
            Table_RoomTaskModel data = HKSingletonMonoBehaviour<HKRoomTaskManager>.GetInstance().GetQueromitModelById(Map.Nodes[Map.CurrentIndex - 1].TriggerId);
            // A mismatch between the server's event id and the local node is only logged, and the
            // flow continues with the local state.
            if (data.id != _id)
            {
                HKDebug.Error("发生了特殊的错误，服务器返回的事件ID与本地不同步","HKDEBUG");
                HKDebug.Error("本地：" + data.id + " 远程:" + _id, "HKDEBUG");
            }
            currentTrigger = null;
        }
        // Below square 20 the next throw starts when requested. Otherwise only the
        // remaining-throws check runs.
        if (HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.CurrentIndex != 20 && _isSetDice)
        {
            SetDice();
        }
        else
        {
            this.CheckDiamon();
        }
        // Reaching square 20 on level 6 opens the finish window after the dice or throw check
        // above.
        if (Map.CurrentRoomLevel == 6 && Map.CurrentIndex == 20)
        {
            HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.QueRomitFinishWindow);
        }
        HKDebug.Log("服务器知道事件完成了,level:" + Map.CurrentRoomLevel + "index:" + Map.CurrentIndex, "g", "HKDEBUG");
    }

    private void CheckDiamon()
    {
        // This only acts when the hero has zero throws left. NextDiamond of -1 means no more
        // throws can be bought, so the only choice is leaving.
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.queromitDiceTimes == 0)
        {
            if (Map.NextDiamond != -1)
            {
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(delegate (bool i, object r)
                {
                    if (i)
                    {
                        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openBuySpConfirmUI(delegate (int j)
                        {
                        }, HKBuySpConfirmUI.styleTypeDefine.Dice);
                    }
                    else
                    {
                        // Declining the purchase leaves the room through QuitScene.
                        this.QuitScene();
                    }
                }, "当前骰子次数已用尽，是否立即购买骰子次数或者离开副本。", null, "离开", "购买", NGUIText.Alignment.Center);
            }
            else
            {
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openoOneButtonDialogWindow(delegate (object i)
                {
                    this.QuitScene();
                }, "你已耗尽了所有的骰子次数，只能明日再战了。", null);
            }
        }
    }

    private void SetTrap(int _index, int _triggerId)
    {
        // Node index i colours square i + 1. The colour comes from the event model's type and must
        // have a registered effect.
        QueRomitTrap trap = GetTrap(_index + 1);
        Table_RoomTaskModel model = HKSingletonMonoBehaviour<HKRoomTaskManager>.GetInstance().GetQueromitModelById(_triggerId);
        if (model == null)
        {
            HKDebug.Error("没有找到事件数据.ID:" + _triggerId, "HKDEBUG");
            return;
        }
        QueRomitDefine.QRColorType type = (QueRomitDefine.QRColorType)model.type;
        if (!QueRomitDefine.ColorEffectDict.ContainsKey(type))
        {
            HKDebug.Error("当前颜色没有对应的特效:" + type + " ID:" + model.type, "HKDEBUG");
            return;
        }
        trap.Init(type);
    }

    public void ReqGambling()
    {
        // The bet is accepted locally at once: the betting window closes and the die spawns
        // without a server round trip.
        ReqGambling_back();
    }

    public void ReqGambling_back()
    {
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.QueRomitGamblingWindow);
        SetDice(true);
    }

    public void ShowGamblingResult()
    {
        HKDebug.Log("显示事件：" + Map.CurrentIndex, "g", "HKDEBUG");
        Table_RoomTaskModel trigger = HKSingletonMonoBehaviour<HKRoomTaskManager>.GetInstance().GetQueromitModelById(Map.Nodes[Map.CurrentIndex - 1].TriggerId);
        HKUIQueRomitGamblingWindow window = HKUIManager.GetInstance().OpenWindow<HKUIQueRomitGamblingWindow>(HKUIDefine.WindowType.QueRomitGamblingWindow);
        string resultText;
        bool res = false;
        // Large wins on 4 to 6 and Small on 1 to 3, so a 5 with Large wins and a 3 with Large
        // loses.
        if (Map.GamblingType == QueRomitDefine.QRGamblingType.Large && Map.CurrentNumber>3)
        {
            res = true;
        }else if (Map.GamblingType == QueRomitDefine.QRGamblingType.Small && Map.CurrentNumber < 4)
        {
            res = true;
        }
        if (res)
        {
            // Logic type 5 gets the "blocked" wording, while other types announce double reward.
            // Both texts name the event.
            if (trigger.logic_type == 5)
            {
                resultText = string.Format("[7EADB8]当前事件为[2FDCD6]{0}[-]，我们阻挡了厄运降临。", trigger.name_i18n);
            }
            else
            {
                resultText = string.Format("[7EADB8]当前事件为[2FDCD6]{0}[-]，事件完成后可获得双倍奖励。", trigger.name_i18n);
            }
            window.SetResultData("恭喜您，竞猜成功！", resultText);
        }
        else
        {
            window.SetResultData("很遗憾，没猜中！", string.Empty);
        }
    }

    public void CloseGamblingReultWindow()
    {
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.QueRomitGamblingWindow);
        // The bet is cleared before the event starts, so the next SetDice asks again when gambling
        // is enabled.
        Map.GamblingType = QueRomitDefine.QRGamblingType.None;
        EnterTrigger();
    }
}
