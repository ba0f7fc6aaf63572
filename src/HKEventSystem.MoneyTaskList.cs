using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public partial class HKEventSystem
{
    /// <summary>
    /// The checks below are separate ifs, not an else-if chain, so one code can reach several
    /// blocks. For example, 102 matches three of them: it refreshes the shop and altar, rebuilds
    /// the skill window layers, and updates the city coin display. Windows are only looked up, and
    /// each refresh runs only when the window exists and is active.
    /// </summary>
    public void OnMoneyChange(object _obj)
    {
        // The payload is unboxed straight to int, so a boxed value of any other type throws
        // InvalidCastException here before any window is touched.
        var _type = (int) _obj; 

        // Code 107 refreshes two guild views, the shop donation display and the altar properties,
        // each only when its window is active in the hierarchy.
        if (_type == 107)
        {
            //公会基金被重置
            GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildShopWindow, false);
            if(null != window && window.activeInHierarchy)
            {
                HKGuildShopWindow guildUI = window.GetComponent<HKGuildShopWindow>();
                guildUI.OnGuildDonationChange();
            }

            window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildAltarWindow, false);
            if (null != window && window.activeInHierarchy)
            {
                HKGuildAltarWindow guildUI = window.GetComponent<HKGuildAltarWindow>();
                guildUI.OnPropertyDefineChange();
            }
        }
        // Codes 102 to 104 refresh the shop window and also the guild altar, so the altar reacts
        // to 107 as well as to these three codes.
        if (_type == 102
            || _type == 103
            || _type == 104)
        {
            //钱币发生变化
            GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ShopWindow, false);
            if (null != window && window.activeInHierarchy)
            {
                HKShopWindow shopUI = window.GetComponent<HKShopWindow>();
                shopUI.OnMoneyChange();
            }


            window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildAltarWindow, false);
            if (null != window && window.activeInHierarchy)
            {
                HKGuildAltarWindow guildUI = window.GetComponent<HKGuildAltarWindow>();
                guildUI.OnPropertyDefineChange();
            }
        }

        // Codes 102 and 100 rebuild the skill window. Unlike the blocks above, this one tests
        // activeSelf, so a window whose own object is active counts even if a parent is hidden.
        // Each layer is rebuilt only when its own GameObject is active.
        if (_type == 102 || _type == 100)
        {
            GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.SkillWindow, false);
            
            if (window != null && window.activeSelf)
            {
                var _skillWindow = window.GetComponent<HKSkillLayerWindowManager>();
                if (_skillWindow.m_PassiveLayer.activeSelf)
                {
                    // The passive items are re-created before RefreshSpellPassive runs, so the
                    // refresh works on the current item set.
                    _skillWindow.m_PassiveLayer.GetComponent<HKSpellPassiveLayer>().InitWithPassiveItem();
                    _skillWindow.m_PassiveLayer.GetComponent<HKSpellPassiveLayer>().RefreshSpellPassive();
                }
                if (_skillWindow.m_SpellLayer.activeSelf)
                {
                    _skillWindow.m_SpellLayer.GetComponent<HKSpellLayer>().CreateSkillItems();
                }
            }
        }

        //玩家金币变化
        if (_type == 102)
        {
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CoinChange();
        }

        // Code 20 only asks the city manager to re-check PVP vigor; no window is refreshed for it.
        if (_type == 20)
        {
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckForPVPVigor();
        }

        // Code 18 refreshes only the JingJiChang shop window, and only when it is active.
        if(_type == 18)
        {
            GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.JingJiChangShopWindow, false);
            if (null != window && window.activeInHierarchy)
            {
                HKJingJiChangShopWindow shopUI = window.GetComponent<HKJingJiChangShopWindow>();
                shopUI.OnMoneyChange();
            }
        }
    }

    /// <summary>
    /// 当有任务到点需要执行的时候，主界面会有表现
    /// </summary>
    /// <param name="obj"></param>
    public void TodoTaskList(object obj)
    {
        // A null payload is ignored without any window being closed.
        if (null == obj)
        {
            return;
        }

        HKTaskViewData data = obj as HKTaskViewData;

        // Defaults to true, so the four city HUD windows are closed before navigating. The first
        // switch sets it to false for link pages 15, 16, 17, 18, 19, 22 and 23, which leaves the
        // HUD in place for those pages.
        bool needClearStack = true;

        // Without daily data the entry is handled as a plain task. The task list is closed first,
        // then the objective is handed to QuickTask with its main-line flag, and the method
        // returns before either link_page switch runs.
        if (data.taskDailyData == null)
        {
            //关闭任务面板
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TaskListWindow, true);
            //如果是支线，那么直接调用快速任务就好了
            HKTaskObjective taskObj = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetTaskById(data.taskId);
            // An unknown task id logs and returns; the task list window has already been closed by
            // this point.
            if (taskObj == null)
            {
                HKDebug.LogMagenta("支线副本可能出错了 id = " + data.taskId, "HKDEBUG");
                return;
            }
            
            bool mainTask = taskObj.m_taskJsonData.MainLine();
      
            HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().QuickTask(mainTask, taskObj.m_taskId);
            return;
        }
        else if(data.taskDailyData.model.link_page == 0)
        {// 忽略所有0为空的情况 
            return;
        }
        
        
        // The NPC record is looked up for every link page, but only pages 15, 17 and 18 read it,
        // to build the NavToTargetNPC payload.
        Table_NpcModel npcData = HKSingletonMonoBehaviour<HKNpcDataManager>.GetInstance().GetNpcDataById(data.taskDailyData.model.npc_id);
        int link_page = data.taskDailyData.model.link_page;


       
        
        // This first pass only validates. It returns early when a module is not open or a
        // page-specific precondition fails, and it sets needClearStack. Pages with no check, and
        // values matched by no case, fall through with needClearStack still true.
        switch (link_page)
        {
            case 1: //技能
                

                bool isOpen_skill = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Skill,true);
                if (!isOpen_skill)
                {
                    return;
                }
                break;
            case 2: //装备
                break;
            case 3: //关卡
                break;
            case 4: //试炼之地
                
                bool isOpen_shilian = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.ShiLian, true);
                if (!isOpen_shilian)
                {
                    return;
                }
                break;
            case 5: // 密境
                bool isOpen_mijing = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.MiShi, true);
                if (!isOpen_mijing)
                {
                    return;
                }

                break;

            case 6: //密室

                bool isOpen_jitan = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.JiTan, true);
                if (!isOpen_jitan)
                {
                    return;
                }

                // Page 6 passes the module check but is still refused outside the main city, and a
                // tip message is sent to the player.
                if (!CommonTools.IsInMainCity())
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("当前场景不允许操作", false);
                    return;
                }

                break;
            case 7:  //竞技场
                bool isOpen_sports = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Pvp1V1, true);
                if (!isOpen_sports)
                {
                    return;
                }
                break;
            case 8: //猴子  金猴
                break;
            case 9: //双生
                bool isOpen_trune = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.ShuangSheng, true);
                if (!isOpen_trune)
                {
                    return;
                }
                break;
             case 10: //军团副本
                bool isOpen_guildDungenon = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Dungeon, true);
                if (!isOpen_guildDungenon)
                {
                    return;
                }
                 
                 break;

            case 11: // 宝石合成
                bool isOpen_gemMake = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.GemMake, true);
                if (!isOpen_gemMake)
                {
                    return;
                }
                break;
            case 12:
                break;
            case 13:
                break;
            case 14: //精英关卡
                bool isOpen_hardInstance = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.InstacenHard_Open, true);
                if (!isOpen_hardInstance)
                {
                    return;
                }

                // Page 14 needs the elite module open and also at least one unlocked elite
                // chapter; otherwise a tip is shown and nothing is closed.
                if (!HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().HaveUnlockHard())
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("尚无精英关卡解锁", false);
                    return;
                }
                break;
            case 15: //军团
                needClearStack = false;
                break;
            
            case 16:
                needClearStack = false;
                break;
            case 17: //组队
                // Page 17 is gated on the guild team activity flag rather than on a module-open
                // check.
                if (!HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GuildTeamIsStart)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("活动尚未开启", false);
                    return;
                }
                needClearStack = false;
                break;
            case 18:  // 英雄祈愿
                needClearStack = false;
                break;
            case 19: //七天神榜
                // Page 19 is gated on a static activity flag held by HKApplicationEvent.
                if(!HKApplicationEvent.bathHolyLightActivity)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("活动尚未开启", false);
                    return;
                }
                needClearStack = false;
                break;
            case 20: //支线
                /// 支线的下一关检查
                HKFuBenItemData _data = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().GetFuBenDatById(data.taskDailyData.model.done_value);
                if (_data == null)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("关卡未解锁，请挑战前面关卡", false);
                    return;
                }
                break;
            case 21:
				if(!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.WorldBoss,true))
				{
					return;
				}
                break;
            case 22:  //充值
                if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Recharge, true))
                {
                    return;
                }
                needClearStack = false;
                break;

            case 23: // 购买金币
                needClearStack = false;
                break;
            default:
                break;
        }

        // The HUD windows close here, after every gate has passed, so a refused request leaves the
        // city screen untouched.
        if(needClearStack)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MainCity, true);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MainHeroInfo, true);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MenuWindow, true);
        }

        // Records at most one list window to restore. The task list takes precedence, and the
        // carnival window is recorded only when the task list is not active. The list is passed to
        // AddReopenWindow together with the target window type in the cases that call it.
        System.Collections.Generic.List<HKUIDefine.WindowType> reopenWindow = new List<HKUIDefine.WindowType>();
        GameObject taskListWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.TaskListWindow, false);
        if (null != taskListWindow && taskListWindow.activeSelf)
        {
            reopenWindow.Add(HKUIDefine.WindowType.TaskListWindow);
        }
        else
        {
            //活动窗口也是如此
            GameObject carnivalWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.CarnivalWindow, false);
            if (null != carnivalWindow && carnivalWindow.activeSelf)
            {
                reopenWindow.Add(HKUIDefine.WindowType.CarnivalWindow);
            }
        }

        //用于管理下面的事件，由于服务器配置方法，暂时以window定性而非模块定性
        // 0 表示未作处理
        // 1 表示打开了
        int function_result_for_function = -1;
        // This second pass performs the navigation for the same link_page. Most cases open a
        // module through OnMenuBtnClick and then register the target window with the recorded
        // list.
        switch (data.taskDailyData.model.link_page)
        {
            case 1: //技能
                OnMenuBtnClick(HKModuleDefine.moduleType.Skill);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.SkillWindow, reopenWindow);
                break;
            case 2: //装备
                OnMenuBtnClick(HKModuleDefine.moduleType.Bag);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.HeroDetailedInfoWindow, reopenWindow);
                break;
            case 3: //关卡
                // Page 3 sets the global chapter id to the newest unlocked normal chapter before
                // it fetches the world map. SelectDifficulty(false) then picks normal difficulty
                // when the chapter manager is present.
                HKApplicationDefine.CurrentChapterId = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().NewestUnlockDefaultChapterId();

                GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.WorldMap, true);
                if (window != null)
                {
                    HKChapterWindowManager chapterManager = window.GetComponent<HKWorldWindowManager>().m_chapterWindowManager;
                    if (null != chapterManager)
                    {
                        chapterManager.SelectDifficulty(false);
                    }
                }
                OnMenuBtnClick(HKModuleDefine.moduleType.worldMap);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.WorldMap, reopenWindow);
                break;
            case 4: //试炼之地
                OnMenuBtnClick(HKModuleDefine.moduleType.ShiLian);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.ShiLianZhiDiWindow, reopenWindow);
                break;
            case 5: // 密境
                OnMenuBtnClick(HKModuleDefine.moduleType.MiShi);
                break;
            case 6: //密室
                OnMenuBtnClick(HKModuleDefine.moduleType.JiTan);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.MercenRecruitWindow, reopenWindow);
                break;
            case 7:  //竞技场
                OnMenuBtnClick(HKModuleDefine.moduleType.JingJiChang);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.JingJiChangWindow, reopenWindow);
                break;
            case 8: //技能  猴子
                OnMenuBtnClick(HKModuleDefine.moduleType.Skill);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.SkillWindow, reopenWindow);
                break;
            case 9: //双生
                OnMenuBtnClick(HKModuleDefine.moduleType.ShuangSheng);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.TrunedWindow, reopenWindow);
                break;
            case 10: //军团副本
                OnMenuBtnClick(HKModuleDefine.moduleType.Dungeon);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.DungeonWindow, reopenWindow);
                 break;
            case 11: //英雄召唤
                OnMenuBtnClick(HKModuleDefine.moduleType.Bag);
                // Page 11 opens the bag module, then switches the bag window to tab 4 if both the
                // window and its HKPackWindow component are found.
                GameObject bagTab = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.BagWindow, false);
                if (bagTab != null)
                {
                    HKPackWindow package = bagTab.GetComponent<HKPackWindow>();
                    if (package != null)
                    {
                        package.ChangeTab(4);
                    }
                }
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.HeroDetailedInfoWindow, reopenWindow);
               break;
            
            case 12:
                OnMenuBtnClick(HKModuleDefine.moduleType.Mall);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.ShopWindow, reopenWindow);
                break;
            case 13: //聊天
                // Page 13 opens the chat window directly instead of going through OnMenuBtnClick.
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ChatWindow);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.ChatWindow, reopenWindow);
                break;
            case 14: //精英关卡
                // Page 14 mirrors page 3 but uses the newest unlocked elite chapter and
                // SelectDifficulty(true).
                HKApplicationDefine.CurrentChapterId = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().NewestUnlockDifficultChapterId();

                GameObject chapterWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.WorldMap, true);
                if (chapterWindow != null)
                {
                    HKChapterWindowManager chapterManager = chapterWindow.GetComponent<HKWorldWindowManager>().m_chapterWindowManager;
                    if (null != chapterManager)
                    {
                        chapterManager.SelectDifficulty(true);
                    }
                }

                OnMenuBtnClick(HKModuleDefine.moduleType.worldMap);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.WorldMap, reopenWindow);
                break;
            case 15: //加入或者创建军团
                // Guild membership is taken as a guildId greater than zero; pages 17 and 18 use
                // the same test.
                bool hasGuild = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildId > 0;
                
                if (hasGuild)
                {
                    function_result_for_function = 1;                  
                    var info = new int[2] { npcData.id, 2 };//ui类型，2表示军团界面
                    getInstance().broadcastEvent((int)panelBaseEventType.NavToTargetNPC, info);
                }
                else
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您还没有拥有公会", false);
                    function_result_for_function = 0;
                }
                break;
            case 16:
                // Page 16 opens the SP purchase dialog and sets 0, so the task and carnival
                // windows stay open behind it.
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openBuySpConfirmUI(null, HKBuySpConfirmUI.styleTypeDefine.Sp);
                function_result_for_function = 0;
                break;
            case 17: //组队
                if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildId > 0)
                {
                    function_result_for_function = 1;
                    int[] ui_call_info = new int[2] { npcData.id, 2 }; //ui类型，2表示军团界面
                    getInstance().broadcastEvent((int)panelBaseEventType.NavToTargetNPC, ui_call_info);
                }
                else
                {
                    function_result_for_function = 0;
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您还没有拥有公会", false);
                }
                break;
            case 18:
                if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildId > 0)
                {
                    function_result_for_function = 1;
                    //军团-祈愿
                    int[] ui_call_info = new int[2] { npcData.id, 2 }; //ui类型，2表示军团界面
                    getInstance().broadcastEvent((int)panelBaseEventType.NavToTargetNPC, ui_call_info);
                }
                else
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您还没有拥有公会", false);
                    function_result_for_function = 0;
                }
                break;

            case 19://获取途径   众神殿
                function_result_for_function = 1;
                // Page 19 sends the hero to a random position supplied by the task data, passing
                // 8F as the second argument, and sets 1 so both list windows are closed.
                Vector3 randomPosition = data.RandorVector3();
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.NavToTargetPosition(randomPosition, 8F);
                break;
            case 20: //支线
                
                /// 支线的下一关检查
                HKFuBenItemData chapterData = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().GetFuBenDatById(data.taskDailyData.model.done_value);
                if(chapterData == null)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("关卡未解锁，请挑战前面关卡", false);
                    return;
                }

                /// 开启界面
                /// 主线大世界地图
                if (chapterData.m_instanceData.instance_type == 1)
                {
                    /// OpenWorldMapByInstanceId里有开启界面
                    OpenWorldMapByInstanceId(data.taskDailyData.model.done_value);
                 
                }
                /// 支线小副本
                else if(chapterData.m_instanceData.instance_type == 2)
                {
                    
                    GameObject branchIns = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BranchInstanceWindow);
                    var branchWindow = branchIns.GetComponent<HKBranchInstanceWindow>();

                    branchWindow.JumpPageByInstanceId(data.taskDailyData.model.done_value);
                }
                break;
            case 21:
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.WorldBossWindow);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.WorldBossWindow, reopenWindow);
                break;
            case 22: //充值
                OnMenuBtnClick(HKModuleDefine.moduleType.Recharge);
                break;
            case 23: // 购买金币
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openBuySpConfirmUI(null, HKBuySpConfirmUI.styleTypeDefine.Gold);
                function_result_for_function = 0;
                break;
            default:
                break;
        }

        // Applies the outcome. A value of 1 closes the task and carnival windows with true, -1
        // closes them with false, and 0 leaves them open, for example while a purchase dialog is
        // shown.
        if (function_result_for_function == 1)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TaskListWindow, true);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.CarnivalWindow, true);
        }
        else if(function_result_for_function == -1)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TaskListWindow, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.CarnivalWindow, false);
        }
        else if (function_result_for_function == 0)
        {
            //do nothing
        }
    }


    //幸运点击其他玩家的事件
    public void OnOtherPlayerClick(object _obj)
    {
        // Nothing happens unless the target-lock module is open, and in that case the previous
        // target keeps its highlight.
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.LockTarget))
        {
            return;
        }

        // The old target's highlight is cleared before the field is replaced, so at most one
        // player shows as selected.
        if (null != lastLockTarget)
        {
            lastLockTarget.HideSelected();
        }

        // A null payload, or one that is not an HKSpriteL, clears the lock and closes the action
        // menu.
        lastLockTarget = _obj as HKSpriteL;
        if (null == lastLockTarget)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.LockTargetMenuWindow);
            return;
        }
        // The menu opens only when the main city window exists, because the menu is placed inside
        // that window's LockTargetMenuContainer.
        HKCityMainWindowLayer cityUI = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKCityMainWindowLayer>(HKUIDefine.WindowType.MainCity, false);
        if (null != cityUI)
        {
            HKLockTargetMenuWindow operateUI = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKLockTargetMenuWindow>(HKUIDefine.WindowType.LockTargetMenuWindow);
            if (null != operateUI)
            {
                //决定操作菜单
                List<LockTargetMenuAction> actions = new List<LockTargetMenuAction>();
                //查看
                actions.Add(LockTargetMenuAction.LookTarget);

                //没有好友则加入 好友列表显示就算有人不是好友
                if (!HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().Exist_Friend(lastLockTarget.Data.id))
                {
                    actions.Add(LockTargetMenuAction.MakingFriend);
                }

                //聊天
                actions.Add(LockTargetMenuAction.SendMsg);

                if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildId > 0 && HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsManagerForRecruit())
                {
                    actions.Add(LockTargetMenuAction.GuildInvite);
                }

                // 挑战
                actions.Add(LockTargetMenuAction.Duel);

                //屏蔽
                actions.Add(LockTargetMenuAction.Forbidden);

                // The friend value is filled from the clicked sprite's data and marked online
                // unconditionally before being handed to the menu.
                HKFriendVo vo = new HKFriendVo();

                vo.player_id = lastLockTarget.Data.id;
                vo.player_name = lastLockTarget.Data.m_name_i18n;
                vo.player_level = (int)lastLockTarget.Data.level;
                vo.player_job = (HKSpriteDefine.HKPlayerState)lastLockTarget.Data.occupation;
                vo.onLine = true;
                operateUI.SetData(cityUI.LockTargetMenuContainer, vo, actions, null);
            }
        }
    }

    //打开聊天窗口
    public void openChatWin(object obj)
    {
        // The payload is unboxed to an int player id, and an id of zero is rejected with a
        // warning.
        int playerId = (int) obj;
        if (playerId == 0)
        {
            HKDebug.Warring("聊天目标玩家ID为 0", "HKDEBUG");
            return;
        }

        HKContactsData contactsData = null;
        
        // A player who is already a private-chat contact gets the chat window opened and anchored
        // on them. Any other player is only sent as an add-contact request, and no window is
        // opened in that branch.
        if (HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().privateChatData.TryGetValue(playerId, out contactsData))
        {

            HKChatWindow chatWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow);
            if (chatWindow != null)
            {
                chatWindow.contactsUI.AnchorPlayer(playerId); //聊天
            }
        }
        else
        {
            HKRequestManager.getInstance().AddLinkMan(playerId);
        }
    }


    //二级界面关闭的时候打开遥感
    public void CloseModelOpen(object _obj)
    {

        // The payload is ignored. The joystick panel is reopened only when the UI manager reports
        // that no model window is still open.
        bool yes = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().HasOpenModelWindow();
        if (!yes)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
        }
    }

    //点击购买
    public void TreaSureItenClick(object _obj)
    {
        
        // The payload is unboxed to int and then cast to the enum. PVPVigor and DiceNum open their
        // purchase dialogs before the city check below, so they work even when the main city
        // window is hidden.
        HKTreaSureDefine.TreaSureType type = (HKTreaSureDefine.TreaSureType)(int)_obj;
        if (type == HKTreaSureDefine.TreaSureType.PVPVigor)
        {
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openBuySpConfirmUI((i) =>
            {
            }, HKBuySpConfirmUI.styleTypeDefine.PVPVigor);
        }
        else if(type == HKTreaSureDefine.TreaSureType.DiceNum)
        {
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openBuySpConfirmUI((i) =>
            {
            }, HKBuySpConfirmUI.styleTypeDefine.Dice);
        }
        var cityWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainCity, false);
        // All remaining types act only while the main city window exists and is active in the
        // hierarchy.
        if(null == cityWindow || !(cityWindow.activeInHierarchy))
        {//确保页面打开的情况下才操作
            return;
        }

        switch (type)
        {
            case HKTreaSureDefine.TreaSureType.None:
                break;
            case HKTreaSureDefine.TreaSureType.SP:
                HKDebug.Log("点击体力按钮", "g", "HKDEBUG");
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openBuySpConfirmUI(null, HKBuySpConfirmUI.styleTypeDefine.Sp);
                break;
            case HKTreaSureDefine.TreaSureType.QueromitDice:
                HKDebug.Log("密室骰子按钮", "g", "HKDEBUG");
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openBuySpConfirmUI(null, HKBuySpConfirmUI.styleTypeDefine.Dice);
                break;
            case HKTreaSureDefine.TreaSureType.Gold:
                HKDebug.Log("点击金币按钮", "g", "HKDEBUG");
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openBuySpConfirmUI(null, HKBuySpConfirmUI.styleTypeDefine.Gold);
                break;
            case HKTreaSureDefine.TreaSureType.Diamond:
                // Diamond does not open a local dialog; it sends a recharge-info request instead.
                HKRequestManager.getInstance().reqRechargeInfo();
                break;
            case HKTreaSureDefine.TreaSureType.Setting:
                HKDebug.Log("点击配置按钮", "g", "HKDEBUG");
                // Setting closes every window before opening the game settings window.
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GameSettingWindow);
                break;
            default:
                break;
        }
    }

    //点击顶部相应区域打开tips
    public void TreaSureBGClick(object _obj)
    {
        

        // Same cast as TreaSureItenClick. Here PVPVigor and Gold open their purchase dialogs
        // before the city window check.
        HKTreaSureDefine.TreaSureType type = (HKTreaSureDefine.TreaSureType)(int)_obj;
        if (type == HKTreaSureDefine.TreaSureType.PVPVigor)
        {
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openBuySpConfirmUI((i) =>
            {
            }, HKBuySpConfirmUI.styleTypeDefine.PVPVigor);
        }
        else if(type == HKTreaSureDefine.TreaSureType.Gold)
        {
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openBuySpConfirmUI((i) =>
            {
            }, HKBuySpConfirmUI.styleTypeDefine.Gold);
        }
        var cityWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainCity, false);
        if (null != cityWindow && !(cityWindow.activeInHierarchy))
        {//确保页面打开的情况下才操作
            return;
        }

        // Only SP has an action in this switch, opening the SP recovery UI; all the other listed
        // types do nothing here.
        switch (type)
        {
            case HKTreaSureDefine.TreaSureType.None:
                break;
            case HKTreaSureDefine.TreaSureType.SP:
               
                    HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openRecoverSpUI(null, HKBuySpConfirmUI.styleTypeDefine.Sp);
               
                break;
            case HKTreaSureDefine.TreaSureType.Gold:
                break;
            case HKTreaSureDefine.TreaSureType.Diamond:
                break;
            case HKTreaSureDefine.TreaSureType.Setting:
                break;
            case HKTreaSureDefine.TreaSureType.EXP:
                break;
            case HKTreaSureDefine.TreaSureType.Honor:
                break;
            case HKTreaSureDefine.TreaSureType.Integral:
                break;
            case HKTreaSureDefine.TreaSureType.GuildMoney:
                break;
                
            default:
                break;
        }
    }

    //关闭自动关闭的界面
    public void CloseSomeWindow(object _obj)
    {
        // Only SkillWindow is handled: it is closed and then the city manager refreshes the spell
        // new-tips marker. DungeonWindow and any other type are ignored.
        HKUIDefine.WindowType type = (HKUIDefine.WindowType)(int)_obj;
        switch (type)
        {
            case HKUIDefine.WindowType.SkillWindow:
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.SkillWindow);
                HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().SpellLayerNewTips();
                break;
            case HKUIDefine.WindowType.DungeonWindow:
                break;
        }

    }

    /// <summary>
    /// Enters a combat instance by id. An id with no instance model is ignored. Otherwise the world
    /// map unlock effect is hidden and the world map's reopen registration is updated with
    /// TaskListWindow. A main task tied to this instance supplies the config id and becomes the
    /// current task; without one, the instance's defence config id is used.
    /// </summary>
    public void EnterInstance(object _obj)
    {
        int instanceId = (int)_obj;
        HKInstanceModel instanceData = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(instanceId);
        if (instanceData == null)
        {
            return;
        }

        // 关闭大世界地图界面的特效
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.WorldMap, true);
        HKWorldWindowManager worldMapWindow = window.GetComponent<HKWorldWindowManager>();
        worldMapWindow.m_chapterWindowManager.HideUnlockEffect();

        // The list names the task list, which RemoveReopenWindow receives for the world map before
        // the enter request is sent.
        var reopenWindow = new List<HKUIDefine.WindowType>(){ HKUIDefine.WindowType.TaskListWindow };

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveReopenWindow(HKUIDefine.WindowType.WorldMap, reopenWindow);

        HKAudio.Play("Sound_UI_Fx_EnterGuanQiaButton", 1);

        /// 优先尝试用战斗副本ID进入
        HKTaskObjective mainTask = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetMainTaskObjectiveOfInstanceBylId(instanceId);
        if (mainTask != null)
        {
            HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().m_currentTaskId = mainTask.m_taskJsonData.id;
            HKRequestManager.getInstance().reqInstanceEnter(instanceId, mainTask.m_taskJsonData.instance_config_id);
        }
        else
        {
            // Without a main task the current task id is left unchanged, and the instance model's
            // defence config id is sent instead.
            HKRequestManager.getInstance().reqInstanceEnter(instanceId, instanceData.defence_instance_config_id);
        }
    }

    /// <summary>
    /// 技能升级返回 (事件 E_SpellUpgradedIcomeIn, 参数 HKSpellItemData): 存入技能数据, 打开着的技能界面随之刷新
    /// </summary>
    public void SpellUpgradedIncomeIn(object _obj)
    {
        // The spell data is stored whether or not the skill window is open, and the returned flag
        // decides whether the upgrade-success effect plays.
        bool upgrade = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().UpdateSpellData((HKSpellItemData)_obj, true);
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.SkillWindow, false);
        if (window != null && window.activeSelf)
        {
            HKSkillLayerWindowManager skillWindow = window.GetComponent<HKSkillLayerWindowManager>();
            // The spell layer is rebuilt and its description refreshed even when its GameObject is
            // inactive, unlike OnMoneyChange, which checks the layer's activeSelf first.
            HKSpellLayer spellLayer = skillWindow.m_SpellLayer.GetComponent<HKSpellLayer>();
            spellLayer.CreateSkillItems();
            spellLayer.RefreshSpellDes();
            if (upgrade)
            {
                skillWindow.UpgradeSuccess(false);
            }
        }
    }

}
