/*
 * Turns untyped event payloads into UI and navigation actions: jumping from a task to its NPC,
 * window, instance or chapter; opening the forge, equipment and merge windows; refreshing the
 * task, guide and dungeon panels; and placing the team list inside a boss or rift window. Each
 * handler casts its payload to the type it expects, gets managers through HKSingletonMonoBehaviour
 * GetInstance, and either acts directly or rebroadcasts another event through
 * getInstance().broadcastEvent so another handler carries the flow on. The world map is always
 * reached by the same steps: set HKApplicationDefine.CurrentChapterId, call SelectDifficulty on
 * the chapter window manager, then broadcast OPEN_WINDOW. For an instance, ENTER_SCENE is
 * broadcast half a second later through vp_Timer. The chapter and difficulty are therefore already
 * in place when the open event goes out.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// 游戏事件管理
/// </summary>
public partial class HKEventSystem

{
    /// <summary>
    /// Sends the player toward a task's target and tries the routes in a fixed order: an NPC click
    /// when the task has a begin NPC, then a configured UI window, then an instance, then the
    /// target type. Only the first route that applies runs. The payload must be a boxed int task
    /// id.
    /// </summary>
    public void QuickTask(System.Object _obj)
    {
        // Unboxing needs exactly a boxed int. A null payload throws NullReferenceException, and
        // any other boxed type throws InvalidCastException.
        int _taskId = (int)_obj;
        HKTaskObjective _taskObj = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetTaskById(_taskId);
        // Any non-zero begin NPC id sends the task through the NPC branch below. That branch
        // returns before the window, instance or target data is looked at.
        int _beginNpcId = _taskObj.m_taskJsonData.begin_npc_id;
        int _endNpcId = _taskObj.m_taskJsonData.end_npc_id;
        //任务有npc_id
        if (_beginNpcId != 0)
        {
            // CanAccept and UNFINISHED both click the begin NPC, while NoSubmit clicks the end
            // NPC. For example, a NoSubmit task with begin 1001 and end 1002 broadcasts {1002, 1}.
            // Any other state broadcasts nothing.
            switch (_taskObj.m_taskState)
            {
                case HKTaskDefine.HKTaskState.CanAccept:
                    {
                        // The NPC_CLICKED payload is a two-int array with the NPC id first and a
                        // fixed 1 second, passed as-is to whoever handles that event.
                        int[] param = { _beginNpcId, 1 };
                        getInstance().broadcastEvent(HKGlobleEventDefine.NPC_CLICKED, param);
                    }
                    break;
                case HKTaskDefine.HKTaskState.UNFINISHED:
                    {
                        int[] param = { _beginNpcId, 1 };
                        getInstance().broadcastEvent(HKGlobleEventDefine.NPC_CLICKED, param);
                    }
                    break;
                case HKTaskDefine.HKTaskState.NoSubmit:
                    {
                        int[] param = { _endNpcId, 1 };
                        getInstance().broadcastEvent(HKGlobleEventDefine.NPC_CLICKED, param);
                    }
                    break;
            }

            // Returning here keeps an NPC task out of the later branches, even when its state
            // matched none of the cases and nothing was broadcast.
            return;
        }

        //任务无npc_id,任务需要在scene_npc中查找有没有对应功能的npc
        //带打开UI的
        if (_taskObj.m_taskJsonData.IsOpenUIWindow())
        {
            //初始化各个界面数据
            //打开界面前先关闭其他可能的上层界面
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MainHeroInfo);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TaskProgressWindow);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MainCity);
            // The window to open is read from the task data, so each task decides what appears,
            // after the four windows above are closed.
            HKUIDefine.WindowType _nextWindow = _taskObj.m_taskJsonData.GetUIWindow();
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(_nextWindow);
            // A task that has both a UI window and an instance configured only opens the window,
            // because the instance check comes after this return.
            return;
        }
        //带关卡ID
        if (_taskObj.m_taskJsonData.IsEnterInatance())
        {
            int tempInstanceId = _taskObj.m_taskJsonData.instance_id;
            // The model's instance_type and difficulty decide between the branch instance window
            // and the chapter map route below.
            HKInstanceModel tempInstanceModel = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(tempInstanceId);

            // instance_type 2 opens BranchInstanceWindow and turns it to the page holding this
            // instance. Every other type goes through the world map and scene entry.
            if (tempInstanceModel.instance_type == 2)//支线
            {
                //初始化各个界面数据
                //打开界面前先关闭其他可能的上层界面
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MainHeroInfo);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TaskProgressWindow);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MainCity);
                GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BranchInstanceWindow);
                // OpenWindow returns the window's GameObject here, and its HKBranchInstanceWindow
                // component is asked to jump to the page for tempInstanceId.
                HKBranchInstanceWindow branchWindow = window.GetComponent<HKBranchInstanceWindow>();
                branchWindow.JumpPageByInstanceId(tempInstanceId);
            }
            else
            {
                // For difficulty 2 the InstacenHard_Open module must be open before the jump. When
                // it is closed, a tip built from the module's unlock_level is shown (an
                // unlock_level of 30 puts 30 into the message) and nothing else changes.
                if (tempInstanceModel.difficulty == 2)
                {
                    bool _isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.InstacenHard_Open);
                    if (_isOpen == false)
                    {
                        //提示精英没有解锁不能直接跳转
                        Table_ModuleOpenModel m_moduleOpenModel = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(HKModuleDefine.moduleType.InstacenHard_Open);
                        // If no module-open record is found, no tip is sent, but the method still
                        // returns below.
                        if (m_moduleOpenModel != null) HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("等级不足，{0}级时开启精英模式", m_moduleOpenModel.unlock_level));
                        return;
                    }
                }
                // A null result from GetFuBenDatById means the stage data is not available to the
                // player. A tip is shown and the jump stops before any global state is touched.
                HKFuBenItemData _model = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().GetFuBenDatById(tempInstanceId);

                if (_model == null)
                {
                    //等级提示,没有达到下一关,不能攻击
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("关卡未解锁，请挑战前面关卡");
                    return;
                }

                // The chapter is stored globally before the map is opened, so the map is set to
                // the instance's chapter rather than the last one viewed.
                HKApplicationDefine.CurrentChapterId = tempInstanceModel.chapter_id;
                GameObject mapwindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.WorldMap);
                // The chapter window manager comes from the world map window's
                // HKWorldWindowManager component. Its difficulty is set here, before the map is
                // shown.
                HKChapterWindowManager chapterWindowManager = mapwindow.GetComponent<HKWorldWindowManager>().m_chapterWindowManager;
                bool _nextHard = tempInstanceModel.difficulty == 2;//任务在精英副本则下一章为精英
                chapterWindowManager.SelectDifficulty(_nextHard);

                // Marks on the task manager that this map opening comes from a quick task jump.
                // The two chapter target cases below set it too, but OpenWorldMapByInstanceId does
                // not.
                HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().m_openLayerOfQuick = true;

                getInstance().broadcastEvent(HKGlobleEventDefine.OPEN_WINDOW, HKModuleDefine.moduleType.worldMap);

                //使用协同，先打开方便查看到当前操作
                vp_Timer.In(0.5f, () =>
                {
                    // The lambda captures this call's tempInstanceId, so each call's delayed
                    // ENTER_SCENE carries its own instance even if another jump starts within the
                    // 0.5 seconds.
                    getInstance().broadcastEvent(HKGlobleEventDefine.ENTER_SCENE, tempInstanceId);
                });
            }

        }
        //根据target_type
        else
        {
            // Reached only without an NPC, a UI window or an instance. Target types with no case
            // below do nothing.
            switch (_taskObj.m_taskJsonData.local_target_type)
            {
                case HKTaskDefine.HKTargetType.MiShi:
                    // For this target type, only a request is sent here. This handler opens no
                    // window itself.
                    HKRequestManager.getInstance().reqQueRomitCityInfo();
                    break;
                case HKTaskDefine.HKTargetType.DungeonAttack_Num:
                    // m_attackDungeon is cleared before the dungeon scene is loaded by name
                    // through the loading scene.
                    HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_attackDungeon = false;
                    HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene("HKScene_Dungeon", null);
                    break;
                //收集关卡
                case HKTaskDefine.HKTargetType.StarGather_Chapter:
                    {
                        // target_conditions is a '|' separated string, and this case needs exactly
                        // three parts. Only the first part is read, as the difficulty: "2|a|b"
                        // gives hard = true. int.Parse throws FormatException if that part is not
                        // a number.
                        string[] targetParam = _taskObj.m_taskJsonData.target_conditions.Split('|');
                        // A wrong part count ends the jump silently, with no tip to the player.
                        if (targetParam.Length != 3) return;
                        int _hardValue = int.Parse(targetParam[0]);
                        bool _isHard = _hardValue == 2;
                        // The chapter is taken from local_targetId, not from the conditions
                        // string.
                        int _chapterId = _taskObj.m_taskJsonData.local_targetId;
                        bool chapterUnlock = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().GetChapterUnlockState(_chapterId, _isHard);
                        // A locked chapter shows the localized tip and stops before the quick
                        // flag, the current chapter or the map difficulty are changed.
                        if (!chapterUnlock)
                        {
                            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(HKI18NDefine.ChapterUnlockTip(_chapterId, _isHard));
                            return;
                        }

                        HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().m_openLayerOfQuick = true;

                        HKApplicationDefine.CurrentChapterId = _chapterId;
                        GameObject mapwindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.WorldMap);
                        HKChapterWindowManager chapterWindowManager = mapwindow.GetComponent<HKWorldWindowManager>().m_chapterWindowManager;
                        chapterWindowManager.SelectDifficulty(_isHard);

                        // Only the map is opened at the chosen chapter and difficulty. Unlike the
                        // instance route, no ENTER_SCENE follows.
                        getInstance().broadcastEvent(HKGlobleEventDefine.OPEN_WINDOW, HKModuleDefine.moduleType.worldMap);
                    }
                    break;
                //过关
                case HKTaskDefine.HKTargetType.Pass_Chapter:
                    {
                        string[] targetParam = _taskObj.m_taskJsonData.target_conditions.Split('|');

                        // Same route as star gathering, except the conditions need exactly two
                        // parts. For example, "1|7" gives normal difficulty for the chapter in
                        // local_targetId.
                        if (targetParam.Length != 2) return;
                        int _hardValue = int.Parse(targetParam[0]);
                        bool _isHard = _hardValue == 2;
                        int _chapterId = _taskObj.m_taskJsonData.local_targetId;
                        bool chapterUnlock = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().GetChapterUnlockState(_chapterId, _isHard);
                        if (!chapterUnlock)
                        {
                            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(HKI18NDefine.ChapterUnlockTip(_chapterId, _isHard));
                            return;
                        }

                        HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().m_openLayerOfQuick = true;

                        HKApplicationDefine.CurrentChapterId = _chapterId;
                        GameObject mapwindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.WorldMap);
                        HKChapterWindowManager chapterWindowManager = mapwindow.GetComponent<HKWorldWindowManager>().m_chapterWindowManager;
                        chapterWindowManager.SelectDifficulty(_isHard);

                        getInstance().broadcastEvent(HKGlobleEventDefine.OPEN_WINDOW, HKModuleDefine.moduleType.worldMap);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Opens the world map at an instance's chapter and difficulty, then enters the instance after
    /// 0.5 seconds. It follows the instance path of QuickTask without the hard-mode module check
    /// and without setting m_openLayerOfQuick. The payload must be a boxed int instance id.
    /// </summary>
    public void OpenWorldMapByInstanceId(System.Object _obj)
    {
        int tempInstanceId = (int)_obj;

        HKFuBenItemData _model = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().GetFuBenDatById(tempInstanceId);

        // Missing stage data is checked first and shows the same tip as QuickTask.
        if (_model == null)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("关卡未解锁，请挑战前面关卡");
            return;
        }

        HKInstanceModel tempInstanceModel = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(tempInstanceId);
        // A missing instance model returns with no tip, unlike missing stage data above.
        if (tempInstanceModel == null)
        {
            return;
        }

        HKApplicationDefine.CurrentChapterId = tempInstanceModel.chapter_id;
        GameObject mapwindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.WorldMap);
        HKChapterWindowManager chapterWindowManager = mapwindow.GetComponent<HKWorldWindowManager>().m_chapterWindowManager;
        bool _nextHard = tempInstanceModel.difficulty == 2;//任务在精英副本则下一章为精英
        chapterWindowManager.SelectDifficulty(_nextHard);

        // The map opens first, and the timer below then broadcasts scene entry for the captured
        // instance id.
        getInstance().broadcastEvent(HKGlobleEventDefine.OPEN_WINDOW, HKModuleDefine.moduleType.worldMap);

        //使用协同，先打开方便查看到当前操作
        vp_Timer.In(0.5f, () =>
        {
            getInstance().broadcastEvent(HKGlobleEventDefine.ENTER_SCENE, tempInstanceId);
        });
    }

    /// <summary>
    /// Ignores its payload. It refreshes the reward items on the instance description window's
    /// quick attack layer, and only when that window is active.
    /// </summary>
    public void InstanceQunickAttackResultBack(System.Object _obj)
    {
        GameObject m_insDesObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.Instance_DefaultDiscribe, false);
        HKIntanceDescribe m_insDesLayer = m_insDesObj.GetComponent<HKIntanceDescribe>();
        // activeSelf tests only the window object's own flag, not whether its parents are active.
        if (m_insDesObj.activeSelf && m_insDesLayer != null)
        {
            m_insDesLayer.m_quickAttackLayer.ShowRewardItems();
        }
    }

    /// <summary>
    /// Passes the payload string to the login window's onSDKLoginGame. The as cast turns a payload
    /// of any other type into null, which is passed on as-is. When no login window is found, only a
    /// debug line is written.
    /// </summary>
    public void IphoneLoginVerify(System.Object _obj)
    {
        string _msg = _obj as string;
        GameObject gameObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.Login, false);

        if (gameObject != null)
        {
            HKUILoginWindow LoginWindowMgr = gameObject.GetComponent<HKUILoginWindow>();
            LoginWindowMgr.onSDKLoginGame(_msg);
        }
        else
        {
            Debug.Log("无法获取到窗口");
        }
    }

    /// <summary>
    /// Fills the skill-open window (made if missing) with the item. A wrong argument type returns
    /// quietly.
    /// </summary>
    public void ShowSkillOpen(object obj)
    {
        OpenSkillItem item = obj as OpenSkillItem;

        if (item == null)
        {
            return;
        }

        HKSkillOpenUI win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKSkillOpenUI>(HKUIDefine.WindowType.SkillOpenWin, true);

        if (win != null)
        {
            win.SetOpenSkillData(item);
        }
    }

    /// <summary>
    /// 打开锻造界面 (事件 1067): { 来源窗口, 子界面 1 强化 2 镶嵌 4 宝石合成 5 熔炼 6 转换, 物品, 子界面样式 }
    /// </summary>
    public void OpenForgeWindow(object obj)
    {
        // The payload must be an object[] with at least four entries: [0] a WindowType, [1] an int
        // sub view, [2] an HKItemDataL and [3] an int style. The casts throw if an entry holds
        // another type, such as a boxed long.
        object[] args = (object[])obj;
        HKItemDataL data = (HKItemDataL)args[2];
        HKForgeDataManager forgeData = HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance();
        // ComeFrome and SubUI are static fields and are set before OpenWindow is called.
        HKForgeWindow.ComeFrome = (HKUIDefine.WindowType)args[0];
        HKForgeWindow.SubUI = (int)args[3];
        HKForgeWindow forge = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKForgeWindow>(HKUIDefine.WindowType.ForgeWindow);
        // Only the values 1, 2, 4, 5 and 6 have cases. Any other value leaves the forge window
        // open with no sub view set up and the item unused.
        switch ((int)args[1])
        {
            case 1:
                // Each case first shows its sub view, then stores the item on the forge data
                // manager where it has a slot, then passes it to the window.
                forge.ShowGrowupUI();
                forgeData.growupEquip = data;
                forge.SetGrowupMainEquip(data);
                break;
            case 2:
                forge.ShowInlayUI();
                forgeData.inlayEquip = data;
                forge.SetInlayMainEquip(data);
                break;
            case 4:
                forge.ShowGemMakeUI();
                // Gem making stores nothing on the forge data. It passes the item together with
                // the player's count of that item model id from the role item manager.
                forge.SetGemMakeMaterialGem(data, HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(data.itemModelId));
                break;
            case 5:
                forge.ShowSmeltingUI();
                // Smelting replaces the material list with a new list that holds only this item,
                // so any earlier selection is dropped.
                forgeData.materialList = new List<HKItemDataL> { data };
                forge.SetSmeltingEquip();
                break;
            case 6:
                forge.ShowMakeSuitUI();
                forgeData.suitEquip = data;
                forge.SetMakeSuitEquip(data);
                break;
        }
    }

    /// <summary>
    /// Opens the equipment magic window for an equipment item. HeroDetailedInfoWindow is registered
    /// with AddReopenWindow against EquipMagicWindow first, then the hero window is closed and the
    /// magic window opened. Non-equipment items and other payload types return quietly.
    /// </summary>
    public void OpenEquipMagicWindow(object obj)
    {
        HKItemDataL equipData = obj as HKItemDataL;

        if (equipData == null || !equipData.itemModel.IsEquip())
        {
            return;
        }

        List<HKUIDefine.WindowType> typeArr = new List<HKUIDefine.WindowType>();
        typeArr.Add(HKUIDefine.WindowType.HeroDetailedInfoWindow);

        // The registration is made before the hero window is closed, so it is already recorded
        // when the close happens.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.EquipMagicWindow, typeArr);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.HeroDetailedInfoWindow, false);
        GameObject gameObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.EquipMagicWindow, false);

        if (gameObject != null)
        {
            HKEquipMagicWindow equipMagicWindow = gameObject.GetComponent<HKEquipMagicWindow>();
            equipMagicWindow.SetData(equipData);
        }
    }

    /// <summary>
    /// Opens the item merge window with the payload item. A payload that is not an HKItemDataL
    /// returns quietly, and SetData always gets true as its second argument.
    /// </summary>
    public void OpenItemMergeWindow(object obj)
    {
        HKItemDataL itemData = obj as HKItemDataL;

        if (itemData == null)
        {
            return;
        }

        HKItemMergeWindow itemMergeWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKItemMergeWindow>(HKUIDefine.WindowType.ItemMergeWindow, false);

        if (itemMergeWindow != null)
        {
            itemMergeWindow.SetData(itemData, true);
        }
    }

    /// <summary>
    /// 打开装备详情
    /// </summary>
    public void OpenSmeltingWindow(object obj)
    {
        // Opens the same EquipMagicWindow as OpenEquipMagicWindow, but registers no reopen window
        // and closes no hero window first.
        HKItemDataL equipData = obj as HKItemDataL;

        if (equipData == null || !equipData.itemModel.IsEquip())
        {
            return;
        }
        GameObject gameObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.EquipMagicWindow, false);
        if (gameObject != null)
        {
            HKEquipMagicWindow equipMagicWindow = gameObject.GetComponent<HKEquipMagicWindow>();
            equipMagicWindow.SetData(equipData);
        }
    }

    /// <summary>
    /// 任务界面默认选择
    /// </summary>
    public void SetTaskListDefaultButton(System.Object _obj)
    {
        // The payload is a button name. The switch matches three names and sends anything else,
        // including null, to default. The window is still opened then, and no tab click happens.
        string name = _obj as string;
        GameObject btneObj = null; ;
        GameObject windowObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskListWindow, false);
        if (windowObj == null)
        {
            return;
        }
        HKTaskListWindow taskListWindow = windowObj.GetComponent<HKTaskListWindow>();
        switch (name)
        {
            case "Button_MainTaskList":
                btneObj = taskListWindow.mainTaskBtn;
                break;
            case "Button_TaskBranch":
                btneObj = taskListWindow.branchTaskBtn;
                break;
            case "Button_TaskDaily":
                btneObj = taskListWindow.everyDayTaskBtn;
                break;
            default:
                break;
        }
        if(btneObj != null)
        {
            // The tab is selected through the window's own click handler, as if the player had
            // pressed that button.
            taskListWindow.OnTabClick(btneObj);
        }
        
    }

    /// <summary>
    /// 更新主城支线和每日任务
    /// </summary>
    public void UpdateBranshAndDailyTaskInfo(System.Object _obj)
    {
        // Ignores its payload. It refreshes the branch and daily task descriptions on the main
        // city window, and each one only when its layer component is found.
        GameObject mainCityObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainCity, false);
        HKCityMainWindowLayer mainCityMgr = mainCityObj.GetComponent<HKCityMainWindowLayer>();

        if (mainCityMgr != null)
        {
            GameObject branchTask = mainCityMgr.m_quickTaskOfBranchObject;
            GameObject dailyTask = mainCityMgr.m_quickTaskOfDailyObject;
            HKTaskBranchDesLayer branchDesLayer = branchTask.GetComponent<HKTaskBranchDesLayer>();
            HKTaskDailyDesLayer dailyDesLayer = dailyTask.GetComponent<HKTaskDailyDesLayer>();
            if (branchDesLayer != null)
            {
                branchDesLayer.UpdateTaskInfo();
            }

            if (dailyDesLayer != null)
            {
                dailyDesLayer.UpdateTaskInfo();
            }
        }

    }

    /// <summary>
    /// The payload is an int[] of {taskId, state}. A state of 0 comes from the guide window and
    /// mostly opens or starts the guide. Any other state sends the reward request when the reward
    /// is waiting. In both cases, an unfinished task with queued guide ids closes the guide window
    /// and starts guide phase 2.
    /// </summary>
    public void TodoTaskGuide(System.Object _obj)
    {
        int[] taskData = _obj as int[];
        // Fewer than two entries only writes a debug line. Entries after the second are ignored.
        if(taskData.Length < 2)
        {
            HKDebug.Log("引导任务参数传入参数", "g", "HKDEBUG");
            return;
        }
        int taskId = taskData[0];
        int state = taskData[1];
        Table_TaskNovice removeModel = HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().GeTaskNoviceModelById(taskId);
        // Only 0 is tested, so states 1, 2 or negative values all take the else branch.
        if (state == 0)
        {
            if (removeModel.m_taskState == Table_TaskNovice.TaskNoviceState.NoGetReward)
            {
                // With a reward waiting and state 0, every window is closed before the guide task
                // window is opened on its own.
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GuideTaskWindow);
            }
            else
            {
                if (removeModel.m_taskState != Table_TaskNovice.TaskNoviceState.Finish
                    && HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().m_wantGuideIdList.Count > 0)
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.GuideTaskWindow);
                    // The task is queued as the wanted guide before StartGuide runs, so the guide
                    // starts with this task queued.
                    HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().WantGuideTaskNovice(taskId);
                    HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().StartGuide(2);
                }
            }
        }
        else
        {
            //任务可领取，直接提交任务
            if (removeModel.m_taskState == Table_TaskNovice.TaskNoviceState.NoGetReward)
            {
                HKRequestManager.getInstance().TaskGuideGetReward(taskId);
            }
            else
            {
                //还有其他的任务，直接引导
                if (removeModel.m_taskState != Table_TaskNovice.TaskNoviceState.Finish
                    && HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().m_wantGuideIdList.Count > 0)
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.GuideTaskWindow);
                    HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().WantGuideTaskNovice(taskId);
                    HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().StartGuide(2);
                }

            }
        }
    }

    /// <summary>
    /// Ignores its payload and ends the running guide through the guide manager.
    /// </summary>
    public void CancleGuide(System.Object _obj)
    {
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().FinishGuide();
    }

    /// <summary>
    /// 刷新新手任务界面预览位置
    /// </summary>
    public void RefreshTaskGuideLayer(System.Object _obj)
    {
        // Refreshes the guide task window's item list when its layer is active, then shows or
        // hides the quick guide entry on the main city window based on how many guide ids are
        // queued.
        GameObject taskGuideWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuideTaskWindow, false);
        if(taskGuideWindow != null)
        {
            GameObject taskGuideLayer = taskGuideWindow.GetComponent<HKTaskGuideWindowManager>().m_taskGuideObject;
            if (taskGuideLayer != null && taskGuideLayer.activeSelf)
            {
                taskGuideLayer.GetComponent<HKTaskGuideLayer>().RefreshItemList();
            }
        }

        //新手任务快捷
        int guideListCount = HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().m_wantGuideIdList.Count;

        GameObject cityMainWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainCity, false);
        if (cityMainWindow != null && cityMainWindow.activeSelf)
        {
            HKCityMainWindowLayer mainWinLayer = cityMainWindow.GetComponent<HKCityMainWindowLayer>();
            GameObject questGuide = mainWinLayer.m_quickTaskOfGuideObject;
            // With guide ids queued, an active entry has its info updated. An inactive one is only
            // activated here, and UpdateTaskInfo is not called on it in this method.
            if (guideListCount > 0)
            {
                HKTaskGuideDesLayer desLayer = questGuide.GetComponent<HKTaskGuideDesLayer>();
                if (desLayer != null)
                {
                    // questGuide.gameObject is questGuide itself, so this tests the entry's own
                    // active flag.
                    if (questGuide.gameObject.activeSelf)
                    {
                        desLayer.UpdateTaskInfo();
                    }
                    else
                    {
                        questGuide.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                // With no guide ids queued, the entry is hidden.
                questGuide.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 刷新快捷任务描述
    /// </summary>
    /// <param name="_obj"></param>
    public void RefreshQuickTaskDes(System.Object _obj)
    {
        //检查新手任务是否已完成，未领取的触发领取请求
        if(HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().GetTaskDailyList(0, 0).Count <= 0
            && HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().CanToDoGuideTask(HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().m_dailyGuideId))
        {
            // The finish mark for the daily guide is sent when GetTaskDailyList(0, 0) is empty and
            // CanToDoGuideTask allows it. This runs before the main city lookup, so it happens
            // even when that window is not found.
            HKRequestManager.getInstance().sendMessageMarkIsFinish(HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().m_dailyGuideId);
        }

        GameObject cityMainWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainCity, false);
        if (cityMainWindow == null)
        {
            return;
        }
        HKCityMainWindowLayer mainWinLayer = cityMainWindow.GetComponent<HKCityMainWindowLayer>();
        // The payload must be a boxed int from 1 to 4. Other values leave every red point as it
        // was, after the check above.
        int _nTaskType = (int)_obj;
        switch(_nTaskType)
        {
            case 1://支线
                bool _haveBranch = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().HaveNoCommitTask_Branch();
                mainWinLayer.m_taskBranchRedPoint.gameObject.SetActive(_haveBranch);
                break;
            case 2://日常
                // The daily red point follows HasFinished(0). The daily description refreshes only
                // while that object is active in the hierarchy.
                bool _haveDaily = HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().HasFinished(0);
                mainWinLayer.m_taskDailyRedPoint.gameObject.SetActive(_haveDaily);
                GameObject dailyTask = mainWinLayer.m_quickTaskOfDailyObject;
                if (dailyTask != null && dailyTask.gameObject.activeInHierarchy)
                {
                    HKTaskDailyDesLayer dailyDesLayer = dailyTask.GetComponent<HKTaskDailyDesLayer>();
                    if (dailyDesLayer != null)
                    {
                        dailyDesLayer.UpdateTaskInfo();
                    }
                }
                break;
            case 3://新手
                bool _haveGuide = HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().HaveNoGetReward();
                mainWinLayer.m_taskGuideRedPoint.gameObject.SetActive(_haveGuide);
                break;
            case 4://完成任务 
                // Case 4 sets all three red points but, unlike case 2, does not refresh the daily
                // description.
                bool _haveBranch1 = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().HaveNoCommitTask_Branch();
                mainWinLayer.m_taskBranchRedPoint.gameObject.SetActive(_haveBranch1);
                bool _haveDaily1 = HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().HasFinished(0);
                mainWinLayer.m_taskDailyRedPoint.gameObject.SetActive(_haveDaily1);
                bool _haveGuide1 = HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().HaveNoGetReward();
                mainWinLayer.m_taskGuideRedPoint.gameObject.SetActive(_haveGuide1);
                break;
        }
    }

    /// <summary>
    /// 配置雇佣兵更新战时描述
    /// </summary>
    public void UpdateDungeonInfoByDeploy(System.Object _obj)
    {
        // Does nothing unless the dungeon window exists and is active in the hierarchy.
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.DungeonWindow, false);
        if (window == null || !window.activeInHierarchy)
        {
            return;
        }
        HKDungeonWindowManager manager = window.GetComponent<HKDungeonWindowManager>();
        // Output data is refreshed before the payload is read, so it is updated even if the cell
        // lookup below finds nothing.
        manager.RefreshOutputData();
        HKDragObjectManager _deployObj = manager.m_modelDeployObject.GetComponent<HKDragObjectManager>();
        HKDragCellitemManager _cellItemMgr = _deployObj.m_dragCellItemManager;

        // The payload must be an HKDungeonModelBaseData, since the explicit cast throws otherwise.
        // Its room id and H and V indexes pick the cell.
        HKDungeonModelBaseData _modelData = (HKDungeonModelBaseData)_obj;
        HKDragObjectItem curObject = _cellItemMgr.GetCellItem(_modelData.m_roomId, _modelData.m_indexH, _modelData.m_indexV);

        if (curObject == null)
        {
            return;
        }
        // Deployment, the mercenary list and the trap buttons are refreshed only while a model is
        // waiting to be added. The room icon buttons below refresh whenever the cell exists.
        if (_deployObj.m_wantAddModelObject != null)//放置之后不删除待攻击的
        {
            //通知数据更新
            _deployObj.DeployModelBack(_modelData);
            //刷新可放置列表
            _deployObj.RefreshMercenList();
            _deployObj.InitTrapButtons(true);
        }
        _deployObj.RefreshRoomIconButton(true);
    }

    /// <summary>
    /// 配置雇佣兵更新战时描述
    /// </summary>
    public void UpdateDungeonInfoByMove(System.Object _obj)
    {
        // Refreshes the gather buttons only when the dungeon window and its deploy object are both
        // active in the hierarchy.
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.DungeonWindow, false);
        if (window == null || !window.activeInHierarchy)
        {
            return;
        }
        HKDungeonWindowManager manager = window.GetComponent<HKDungeonWindowManager>();
        HKDragObjectManager _deployObj = manager.m_modelDeployObject.GetComponent<HKDragObjectManager>();
        if (_deployObj == null || !_deployObj.gameObject.activeInHierarchy)
        {
            return;
        }
        _deployObj.RefreshGatherOfModelButtons();
    }

    /// <summary>
    /// 匹配进攻的时候刷新费用
    /// </summary>
    public void MatchEnemyDungeonCostMoney(System.Object _obj)
    {
        // The window itself is not tested for being active, but activeInHierarchy on the match
        // object can only be true when the window and every parent are active.
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.DungeonWindow, false);
        if (window == null)
        {
            return;
        }
        HKDungeonWindowManager manager = window.GetComponent<HKDungeonWindowManager>();
        if (manager != null && manager.m_matchPlayerObject.activeInHierarchy)
        {
            HKDungeonAttackLayer attackLayer = manager.m_matchPlayerObject.GetComponent<HKDungeonAttackLayer>();
            if (attackLayer != null)
            {
                attackLayer.RefreshCostMoney();
            }
        }
    }

    /// <summary>
    /// Passes a message label update to the dungeon window's manager when that window is found.
    /// </summary>
    public void UpdateMessageLabel(System.Object _obj)
    {
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.DungeonWindow, false);
        if (window == null)
        {
            return;
        }
        HKDungeonWindowManager manager = window.GetComponent<HKDungeonWindowManager>();
        if (manager != null)
        {
            manager.UpdateMessageLabel();
        }
    }

    public void showTeamListWindow(System.Object obj)
    {
        // The type is stored on the team list data before any lookup, so it is set even for types
        // with no case below.
        int type = (int)obj;
        HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType = type;

        // Gets the team list window and sets its parent to the host window that matches the type:
        // world boss, guild boss or rift. For any other type it keeps its parent and is only reset
        // and opened.
        GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.TeamListWindow, true);
        GameObject goJoin;
        switch (type)
        {
            case HKGlobleEventDefine.TEAM_WORLD_BOSS:
                goJoin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.WorldBossWindow, false);
                HKWorldBossWindow wbWindow = goJoin.GetComponent<HKWorldBossWindow>();
                // Setting transform.parent keeps the world position, which is why scale and
                // position are reset below to sit at the container's origin.
                go.transform.parent = wbWindow.Windows[1].transform;
                break;
            case HKGlobleEventDefine.TEAM_GUILD_BOSS:
                goJoin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildTeamWindow, false);
                HKGuildTeamWindow gtWindow = goJoin.GetComponent<HKGuildTeamWindow>();
                go.transform.parent = gtWindow.teamListWin.transform;
                break;
            case HKGlobleEventDefine.TEAM_RIFT:
                goJoin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RiftWindow, false);
                HKUIRiftWindow riftWindow = goJoin.GetComponent<HKUIRiftWindow>();
                go.transform.parent = riftWindow.teamListWin.transform;
                break;
        }

        // The reset runs for every type, so a window with no matching case is also moved to its
        // current parent's origin.
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TeamListWindow);
    }

    /// <summary>
    /// Shows the team list inside the guild team window. If the window is not found, the method
    /// returns without doing anything.
    /// </summary>
    public void ShowGuildTeamListWin(System.Object o)
    {
        GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildTeamWindow, false);
        if (go == null)
        {
            return;
        }
        // An inactive window is activated before the team list is shown.
        if (!go.activeInHierarchy)
        {
            go.SetActive(true);
        }
        HKGuildTeamWindow window = go.GetComponent<HKGuildTeamWindow>();
        window.SetOpenTeamListWin(true);
    }

    public void ChangeGuildTeam3dModel(System.Object o)
    {
        // Only 1 turns the guild boss 3D model on. Any other value, such as 0 or 2, turns it off.
        int state = (int)o;
        bool isChange = state == 1;
        GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildTeamWindow, false);
        if (go == null || !go.activeInHierarchy)
        {
            return;
        }
        HKGuildTeamWindow window = go.GetComponent<HKGuildTeamWindow>();
        window.guildBossObj.Change3DModelActive(isChange);
    }

    /// <summary>
    /// Ignores its payload and closes the team list window.
    /// </summary>
    public void CloseTeamListWindow(System.Object o)
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TeamListWindow);
    }

    public void EnterDungeon(System.Object _obj)
    {
        // m_chekNewBattleData is cleared at once, so the guide checks below run once per time the
        // flag is set. Without the flag, battle info is always requested.
        if (HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_chekNewBattleData)
        {
            HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_chekNewBattleData = false;
            Table_TaskNovice battleGuide = HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().GeTaskNoviceModelById(HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().m_DungeonGuideId);
            Table_TaskNovice mercenGuide = HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().GeTaskNoviceModelById(HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().m_DungeonMercenArrangeTaskId);
            //地牢引导未完成进入，雇佣兵播报
            if (battleGuide != null && battleGuide.m_taskState == Table_TaskNovice.TaskNoviceState.ToDo)
            {
                HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().WantGuideTaskNovice(HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().m_DungeonGuideId);
                HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().StartGuide((int)HKGuideDefine.GuidePhaseType.Dungeon_BattleDefensePhase);
                return;
            }
            //领取了地牢引导任务未完成进入，雇佣兵播报
            if (mercenGuide != null && mercenGuide.m_taskState == Table_TaskNovice.TaskNoviceState.ToDo
                && battleGuide != null && (battleGuide.m_taskState == Table_TaskNovice.TaskNoviceState.NoGetReward || battleGuide.m_taskState == Table_TaskNovice.TaskNoviceState.Finish))
            {
                HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().WantGuideTaskNovice(HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().m_DungeonMercenArrangeTaskId);
                HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().StartGuide((int)HKGuideDefine.GuidePhaseType.Dungeon_DeployArrange);
                return;
            }

            // With neither guide started, battle info is requested only when there is new defense
            // data.
            if (HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().HaveNewDataOfBattleDefense())
            {
                //显示战况
                getInstance().broadcastEvent(HKGlobleEventDefine.DUNGEON_OPEN_LAYER, "Button_BattleInfo");//战况
            }
        }
        else
        {
            getInstance().broadcastEvent(HKGlobleEventDefine.DUNGEON_OPEN_LAYER, "Button_BattleInfo");//战况
        }
    }

    public void DungeonOpenLayer(System.Object _obj)
    {
        string layerName = _obj as string;
        // Only the battle info layer is blocked when m_dungeonBattleDataDic is empty. It shows a
        // tip instead, and other layer names pass through.
        if (layerName == "Button_BattleInfo" && HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonBattleDataDic.Count == 0)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("暂无战况数据");
            return;
        }
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.DungeonWindow, false);
        // The layer opens only when the dungeon window's own active flag is set.
        if (window != null && window.activeSelf)
        {
            HKDungeonWindowManager manager = window.GetComponent<HKDungeonWindowManager>();
            manager.OpenLayer(layerName);
        }
    }

    /// <summary>
    /// Switches the dungeon window to the match layer, then initializes the attack layer if the
    /// match object is active in the hierarchy.
    /// </summary>
    public void DungeonMatchEnemyBack(System.Object _obj)
    {
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.DungeonWindow, false);
        if (window != null && window.activeInHierarchy)
        {
            HKDungeonWindowManager manager = window.GetComponent<HKDungeonWindowManager>();
            // The match layer is opened before the activity test, so opening it can make the match
            // object active before InitWithLayer is called.
            manager.OpenLayer("Button_Match");
            if (manager.m_matchPlayerObject.activeInHierarchy)
            {
                HKDungeonAttackLayer attackLayer = manager.m_matchPlayerObject.GetComponent<HKDungeonAttackLayer>();
                if (attackLayer != null)
                {
                    attackLayer.InitWithLayer();
                }
            }
        }
    }
}
