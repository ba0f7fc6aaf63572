/*
 * Handlers for game and server events, each taking an untyped object payload and casting it to the
 * type it expects, such as an int, an int array, a list, a string, or hero and mercenary data.
 * Most handlers look up a window through the HKUIManager singleton and refresh it only when that
 * window exists and is active. Handlers share state through singleton managers (sprite, dungeon,
 * mercenary and task data) and through static fields on HKSpriteManager, HKApplicationDefine and
 * HKTaskListWindow. Some handlers depend on a pair of calls made in order, such as ShowInstanceDes
 * followed by HideInstanceDiscribe, or on a flag one call leaves for the next, as
 * PlayerLevelUpgrade does.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//程序内部运行调度器
public partial class HKEventSystem
{    
    //刷新人物宝藏显示
    public void RefreshPlayerTreaSure(object obj)
    {
        //宝藏等级刷新
        HKPlayerTreaSure[] treaSureList = UnityEngine.Object.FindObjectsOfType<HKPlayerTreaSure>();
        // Calls RefreshShow on every HKPlayerTreaSure in the scene. FindObjectsOfType returns only
        // active objects, so hidden treasure displays are not refreshed here.
        for(int i = 0;i < treaSureList.Length;i++)
        {
            treaSureList[i].RefreshShow();
        }
        
        //刷新属性窗口
        HKProperty property = obj as HKProperty;
        // Each window below is refreshed only when GetWindow returns it and its GameObject is
        // active, so closed windows are left untouched.
        GameObject targetWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.PropertyInfoWindow);
        if (targetWindow != null && targetWindow.activeSelf)
        {
            HKRolePropertyInfoWindow rolePropertyInfoWindow = targetWindow.GetComponent<HKRolePropertyInfoWindow>();
            rolePropertyInfoWindow.RefreshShow();
        }

        //刷新装备属性
        targetWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.EquipWindow);
        if (targetWindow != null && targetWindow.activeSelf)
        {
            HKEquipWindow equipWindow = targetWindow.GetComponent<HKEquipWindow>();
            equipWindow.RefreshShow();
        }

        // 公会战的评分也随角色等级而改变，需刷新评分
        targetWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildTeamWindow);
        if (targetWindow != null && targetWindow.activeSelf)
        {
            HKGuildTeamWindow teamWindow = targetWindow.GetComponent<HKGuildTeamWindow>();

            // These two early returns leave the whole method, not just this block. If the guild
            // team window is open but its boss panel or reset tips are hidden, the Queromit city
            // refresh and the peerage check further down are also skipped.
            if (!teamWindow.guildBossObj.gameObject.activeInHierarchy)
            {
                return;
            }

            if (!teamWindow.guildBossObj.resetLevelTips.gameObject.activeInHierarchy)
            {
                return;
            }

            teamWindow.guildBossObj.resetLevelTips.SetCoin();
        }
        
        //刷新梅罗密室
        HKUIWindowBase window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKUIWindowBase>(HKUIDefine.WindowType.QueromitCityWindow);
        if (window != null && window.IsOpen)
        {
            window.OnUpdateInfo();
        }

        // The peerage check runs last, after every window refresh, unless one of the guild window
        // returns above ends the method first.
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckPeerage();
    }

    /// <summary>
    /// Payload is an int array: index 0 is the power change and index 1 is passed to
    /// sendPowerChangeMsg as its first argument. The array needs at least two entries whenever
    /// index 0 is nonzero. A zero change shows nothing.
    /// </summary>
    public void autoEquipOver(object obj)
    {
        if (obj == null)
        {
            return;
        }

		int[] list = obj as int[];
        if (list.Length == 0 || list[0] == 0)
        {
            return;
        }

        // The third argument tells the tip whether power went up. For example, {120, 3400} gives
        // true and then "战力+[77e8ef]120[-]".
        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendPowerChangeMsg(list[1], list[0], list[0] > 0);
        if (list[0] > 0)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("战力+[77e8ef]" + list[0] + "[-]");
        }
        else
        {
            // A negative value already carries its own minus sign, so this branch adds no "+". For
            // example, -80 gives "战力[77e8ef]-80[-]".
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("战力[77e8ef]" + list[0] + "[-]");
        }
        // The equip window is refreshed and animated only if it is active in the hierarchy. The
        // bag window's tip is rechecked whenever the window exists, even if it is hidden.
        HKEquipWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKEquipWindow>(HKUIDefine.WindowType.EquipWindow);
        if (window != null && window.gameObject.activeInHierarchy)
        {
            window.CheckTip();
            window.RefreshShow();
            window.playChangeEquipAction();
        }
        HKPackWindow bagWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKPackWindow>(HKUIDefine.WindowType.BagWindow);
        if (bagWindow != null)
        {
            bagWindow.CheckTip();
        }
    }
    
    /// <summary>
    /// Payload is the account's hero list. An empty array opens hero creation. Otherwise the list
    /// is handed to the select-role window.
    /// </summary>
    public void roleListBack(object obj)
    {
        if (obj == null)
        {
            return;
        }

		HKHeroData[] list = obj as HKHeroData[];
        if (list.Length == 0)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.CreateHeroWindow);
            // Passing true to GetWindow is meant to return the window that OpenWindow just
            // created. OpenWindow(false) is then called on its HKCreateRoleWindow_New component.
            GameObject createHeroWindowGO = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.CreateHeroWindow, true);
            HKCreateRoleWindow_New createRoleWindow = createHeroWindowGO.GetComponent<HKCreateRoleWindow_New>();
            if (createRoleWindow != null)
            {
                createRoleWindow.OpenWindow(false);
            }
        }
        else
        {
            // The window is instanced before GetWindow so the component exists and can receive
            // SetRoleList. It is opened only after that, so it is visible with its data already
            // set.
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().InstanceWindow(HKUIDefine.WindowType.SelectRole);
            HKUISelectRoleWindow roleListWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance()
                .GetWindow<HKUISelectRoleWindow>(HKUIDefine.WindowType.SelectRole, true);
            if (roleListWindow != null)
            {
                roleListWindow.SetRoleList(list);
            }
            
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.SelectRole);
        }

    }

    /// <summary>
    /// Handles a newly created hero. It records the hero's id and occupation in static
    /// HKSpriteManager fields, sets the hero's Data and a string LocalId, then asks to join the
    /// game with that id.
    /// </summary>
    public void createroleDataBack(object obj)
    {
        if (obj == null)
        {
            return;
        }

		HKHeroData data = obj as HKHeroData;
        HKSpriteManager.heroId = data.id;

        HKSpriteManager.selectedHeroOcc = (HKSpriteDefine.HKPlayerState)data.occupation;

        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data = data;

        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.LocalId = HKSpriteManager.heroId + "";
        // firstBuild is set before reqJoinGame, so whatever reads it when the join reply arrives
        // sees the flag for a freshly built hero.
        HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().firstBuild = true;
        HKRequestManager.getInstance().reqJoinGame(HKSpriteManager.heroId);
        
        // The waiting window stays open until some later handler closes it.
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().openWaittingWindow("角色进入游戏中.....");
    }

    //删除角色回包
    public void deleteRoleDataBack(object obj)
    {
        // Payload is an int array whose first entry is handed to the select-role window's
        // deleteHeroDataBack.
        if (obj == null)
        {
            return;
        }

        int[] intList = obj as int[];
        
        // OpenWindow returns the window's GameObject, so the select-role window is shown and its
        // component fetched in one step.
        GameObject selectRoleWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.SelectRole);
        HKUISelectRoleWindow temp = selectRoleWindow.GetComponent<HKUISelectRoleWindow>();
        temp.deleteHeroDataBack(intList[0]);
    }

    /// <summary>
    /// 展示副本
    /// </summary>
    /// <param name="_obj"></param>
    public void ShowInstanceDes(object _obj)
    {
        // Only acts while the world map is active. The payload must be a boxed int instance type,
        // because the unboxing cast below throws for any other type.
        GameObject temp = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.WorldMap, true);
        if (temp == null || !temp.activeInHierarchy)
        {
            return;
        }
        int instanceType = (int)_obj;

        GameObject desWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.Instance_DefaultDiscribe, true);
        // The description is filled in before the window opens, so it does not appear empty.
        desWindow.GetComponent<HKIntanceDescribe>().SetShowInfo(instanceType);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.Instance_DefaultDiscribe);

        GameObject worldMap = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.WorldMap, true);
        if (worldMap != null && worldMap.activeSelf)
        {
            // Passes false to hide the chapter's instance items while the description shows.
            // HideInstanceDiscribe passes true with the same instance type to bring them back.
            worldMap.GetComponentInChildren<HKChapterWindowManager>().ShowOrHideAllInstanceItem(instanceType, false);
        }
    }

    /// <summary>
    /// 刷新RefreshMoRiAward
    /// </summary>
    /// <param name="_obj"></param>
    public void QuickAttackOfMoRi(object _obj)
    {       
        // Shows the quick-attack reward on the branch instance window. The window is refreshed
        // first and the reward panel activated. Items are shown only if the chapter data has a
        // reward stored under key 1.
        GameObject instanceUI = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.BranchInstanceWindow);
        if (instanceUI != null && instanceUI.activeInHierarchy)
        {         
            HKBranchInstanceWindow moriInstanceUI = instanceUI.GetComponent<HKBranchInstanceWindow>();
            HKUIBranchQuiackAttackAward rewardItem = moriInstanceUI.branchQuiackAttackAward;
            if (rewardItem != null)
            {
                moriInstanceUI.OnUpdateInfo();
                rewardItem.gameObject.SetActive(true);

                HKInstanceQuickAttackReward awardObj;
                if (HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().m_quickAttackRewardDic.TryGetValue(1, out awardObj))
                {
                    rewardItem.ShowRewardItems(awardObj);
                }   
            }
        }
    }

    /// <summary>
    /// 隐藏副本介绍UI
    /// </summary>
    /// <param name="_obj"></param>
    public void HideInstanceDiscribe(object _obj)
    {
        
        // Payload is the same boxed int instance type that ShowInstanceDes received.
        int instanceType = (int)_obj;

        GameObject desWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.Instance_DefaultDiscribe, true);
        GameObject worldMap = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.WorldMap, true);

        HKIntanceDescribe instanceDes = desWindow.GetComponent<HKIntanceDescribe>();            


        // m_openLayerOfQuick picks the close path. When set, backing out of the description closes
        // it and the world map, and clears the flag. When it is not set, the world map stays open
        // and its instance items are shown again.
        if(HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().m_openLayerOfQuick)
        {            
            if (worldMap != null && worldMap.activeSelf)
            {
                // In both branches, if the quick-attack layer is showing, the first back step only
                // returns to the enter-instance layer. The windows close on a later call.
                if(instanceDes.m_quickAttackLayer.gameObject.activeSelf)
                {
                    instanceDes.OpenEnterInstanceLayer();
                }
                else
                {
                    // JoyPanel is removed from the banned list before the windows close. The flag
                    // is cleared last, so the next call takes the normal path.
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.Instance_DefaultDiscribe, true);                    

                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.WorldMap, true);
                    HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().m_openLayerOfQuick = false;
                }
            }            
        }
        else
        { 
            if (worldMap != null && worldMap.activeSelf)
            {
                if (instanceDes.m_quickAttackLayer.gameObject.activeSelf)
                {
                    instanceDes.OpenEnterInstanceLayer();
                }
            else
            {
                instanceDes.BackAddCloseWindow();
                // Restores the items that ShowInstanceDes hid for this instance type.
                worldMap.GetComponentInChildren<HKChapterWindowManager>().ShowOrHideAllInstanceItem(instanceType, true);
            }               
            }
        }
    }

   
    /// <summary>
    /// 刷新佣兵布阵后的下标
    /// </summary>
    /// <param name="_obj"></param>
    public void RefreshMercenIndexs(object _obj)
    {
        // After a formation change, the fight panel is refilled by calling SetData(null), but only
        // when it is active.
        GameObject mercenWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow, true);
        MercenGoFight fightWin = mercenWindow.GetComponent<HKMercenWindowManager>().fightWin;

        if (fightWin != null && fightWin.gameObject.activeInHierarchy)
        {
            fightWin.SetData(null);
        }      
    }

    /// <summary>
    /// 刷新佣兵展示面板
    /// </summary>
    /// <param name="_obj"></param>
    public void RefreshMercenUpdateLayer(object _obj)
    {        
        // Closes the waiting window first. OpenWindow brings up the mercenary window and returns
        // it, so the devour panel can be refreshed with the devour mercenary held by
        // HKMercenNetData.
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
        GameObject mercenWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MercenWindow);

        HKMercenWindowManager mercenWindowManager = mercenWindow.GetComponent<HKMercenWindowManager>();

        if (mercenWindowManager.tunshiWin.gameObject.activeInHierarchy)
        {
            mercenWindowManager.tunshiWin.Refresh(HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().tunshi_Mercen);
        }
    }

    /// <summary>
    /// 更新做布阵或者切换布阵，佣兵的显示状态
    /// </summary>
    /// <param name="_obj"></param>
    public void RefreshMercenInfo(object _obj)
    {
        // Payload is the list of slot indexes from the previous formation. For each index, the
        // model data stored under first argument 0 is removed, but only when data exists there, so
        // empty slots are skipped.
        List<int> indexs = _obj as List<int>;//原先布阵的下标

        for (int i = 0; i < indexs.Count; i++)//原先有的下标，清除原有显示
        {
            int index = indexs[i];
            HKDungeonModelBaseData lastModelData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseData(0, index);
            if(lastModelData != null)
            {
                HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.RemoveModelData(0, index);
            }
        }   
    }

    /// <summary>
    /// 佣兵站立坑禁止拖拽
    /// </summary>
    /// <param name="_obj"></param>
    public void SetMercenPitCollider(object _obj)
    {
        
    }
   

    /// <summary>
    /// 佣兵列表选中: 佣兵详细界面显示该佣兵
    /// </summary>
    public void MercenListSelect(object _obj)
    {
        // Only reacts while the mercenary window is open. The payload is cast to HKMercenBaseData
        // and shown in the detail panel.
        if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenWindow))
        {
            HKMercenWindowManager window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow, false).GetComponent<HKMercenWindowManager>();
            // 佣兵之魂界面中选中佣兵: 先离开魂界面, 再显示该佣兵
            if (window.detailInfo.IsShowMercenHun)
            {
                // Leaves the soul UI before SetData, so the selected mercenary appears in the
                // normal detail view.
                window.ShowMercenHunUI(false);
            }
            window.detailInfo.SetData(_obj as HKMercenBaseData);
        }
    }

    /// <summary>
    /// 佣兵登记返回设置UI刷新
    /// </summary>
    /// <param name="_obj"></param>
    public void EnlistMercenDataBack(object _obj)
    {
        // Refreshes the mercenary list when it is active after an enlist reply. The payload is not
        // read.
        GameObject listWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenListWindow, true);
        if (listWindow != null && listWindow.activeInHierarchy)
        {
            HKMercenListWindow mercenListWindow = listWindow.GetComponent<HKMercenListWindow>();
            mercenListWindow.Refresh();
        }
    }

    #region 模块功能
    //任务发布页
    public void OpenTaskList(object _obj)
    {
        // The guide-task button closes every window and opens the guide task window. Any other
        // string is broadcast as event 1109 with the same string.
        string str = _obj as string;

        if (str == "Button_TaskGuide")
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GuideTaskWindow);
        }
        else
        {
            // The tween flag is set before the broadcast, so the task list window sees it when the
            // event opens or refreshes it.
            HKTaskListWindow.showTweenEffect = true;
            getInstance().broadcastEvent(1109, str);
        }
    }

    /// <summary>
    /// 第一次生成数据后，自动更新数据完成，客户端改变UI状态
    /// </summary>
    /// <param name="_obj"></param>
    public void LoginState(object _obj)
    {
        if (_obj == null)
            return;
    }

    //跳转到指定竞技场窗口
    public void openPvpJingJiChang(object _obj)
    {
        // Payload is a mode string compared case-sensitively. A string that matches none of the
        // four modes does nothing.
        string str = _obj as string;
        if (str.Equals("1v1"))//1V1
        {
			// 1v1 is gated by the hero's level. For example, if SystemOpenLevel is 20 and the hero
			// is level 18, a dialog names level 20 and the match window does not open.
			if(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level < HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().SystemOpenLevel)
            {
				HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openoOneButtonDialogWindow(null, "您的等级不足" + HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().SystemOpenLevel + "级,无法参与1V1竞技场!");
				return;
			}
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JingJiChang1V1MathWindow);
        }
        else if (str.Equals("Ladder"))//天梯
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.LadderWindow);
        }
        else if (str.Equals("leitai"))//擂台
        {
			HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openoOneButtonDialogWindow(null, "暂未开放,敬请期待!");
        }
        else if (str.Equals("liesha"))//猎杀
        {
            // The hunt mode sends a world boss scene request instead of opening a window.
            HKRequestManager.getInstance().EnterWorldBossScene();
        }
    }

    //秘境探险的点击功能
    public void MiJingTanXianElementClick(object _obj)
    {
        // The payload is unboxed as an int and then cast to the module enum. Task_daily and any
        // enum value without a case do nothing.
        HKModuleDefine.moduleType type = (HKModuleDefine.moduleType)(int)_obj;
        switch(type)
        {            
            case HKModuleDefine.moduleType.Task_daily:   //每日任务
                break;

            case HKModuleDefine.moduleType.ShiLian:  //试炼之地                
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ShiLianZhiDiWindow);                 
                break;

            case HKModuleDefine.moduleType.MiShi:    //梅罗密室
                HKDebug.Log("FunctionClick:梅罗密室");
                // The secret room sends an info request instead of opening a window directly.
                HKRequestManager.getInstance().reqQueRomitCityInfo();
                break;

            case HKModuleDefine.moduleType.WorldBoss: //世界BOSS
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.WorldBossWindow);
                break;         
       }
    }

    //佣兵技能加点的回包
    public void MercenSpellAndHaloDataBack(object _obj)
    {
        // Payload is an object array whose first entry selects the reply type. Types 1 and 2 need
        // five entries: id, skill tree index, upgrade count and data. Type 3 needs the mercenary
        // data at index 1.
        object[] param = _obj as object[];
        if (param.Length < 2)
            return;

        // Uses GetWindow(..., true) and stops if no mercenary window is returned.
        GameObject mercenWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow, true);
        if (mercenWindow == null)
            return;

        HKMercenWindowManager mercenWindowManager = mercenWindow.GetComponent<HKMercenWindowManager>();
        HKMercenDetailInfo transform = mercenWindowManager.detailInfo;

        int type = (int)param[0];
        if (type == 1 || type == 2)  // === 显示技能相关界面
        {
            if (param.Length < 5)
                return;

            int id = (int)param[1];
            int skillIndex = (int)param[2];  // === 当坐的技能树长度
            int updateCount = (int)param[3];  // === 升级次数
            HKMercenBaseData baseData = param[4] as HKMercenBaseData;

            // Skill replies only pass the id, skill tree index and upgrade count to the detail
            // panel.
            transform.SkillUpGrade(id, skillIndex, updateCount);
        }
        else if (type == 3)  // === 升级光环界面
        {
            // The halo panel is turned on and the attributes refreshed before the upgraded data is
            // applied.
            transform.SetHalo(true);
            transform.SetAttr();
            HKMercenBaseData data = param[1] as HKMercenBaseData;

            transform.UpgradeHaloBack(data);
        }
    }

    /// <summary>
    /// Closes the waiting window, then passes a four-value preview to the devour panel. A list of
    /// any other length is ignored.
    /// </summary>
    public void MercenUpdatePreview(object _obj)
    {
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();

        // A direct cast, so a payload that is not a List<int> throws here, unlike the 'as' casts
        // elsewhere.
        List<int> previewList = (List<int>)_obj;

		GameObject mercenWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow);
        HKMercenTunShi _mercenTunshi = mercenWindow.GetComponent<HKMercenWindowManager>().tunshiWin;

        if (_mercenTunshi != null && _mercenTunshi.gameObject.activeSelf && previewList.Count == 4)
        {
            _mercenTunshi.SetPreviewData(previewList[0], previewList[1], previewList[2],previewList[3]);
        }
    }

    /// <summary>
    /// 刷新自动升星界面
    /// </summary>
    /// <param name="_obj"></param>
    public void RefreshMercenQualityPit(object _obj)
    {
        // upStarWin is null when the mercenary window is missing. The condition tests mercenWindow
        // first, so it never reads upStarWin in that case.
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
        
        GameObject mercenWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow);

        var upStarWin = mercenWindow != null ? mercenWindow.GetComponent<HKMercenWindowManager>().upStarWin : null;
        if (mercenWindow != null && upStarWin.gameObject.activeInHierarchy)
        {
            upStarWin.Refresh();
        }

        // The followMercenL UI is re-initialized with its own mercenary, so the follower reflects
        // the new star quality even when the mercenary window is closed.
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.followMercenL != null)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.followMercenL.UI.Init(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.followMercenL);
        }
    }

    //刷新技能条的加点
    public void RefreshMercenSpellPoint(object _obj)
    {
        // Payload is the mercenary whose skill points changed. Nothing happens unless the
        // mercenary window is active.
        HKMercenBaseData mercenData = (HKMercenBaseData)_obj;

        GameObject mercenWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow);
        if (mercenWindow == null || !mercenWindow.activeInHierarchy)
            return;


        HKMercenDetailInfo detailMercen = mercenWindow.GetComponent<HKMercenWindowManager>().detailInfo;
        if (detailMercen != null && detailMercen.gameObject.activeInHierarchy)
        {
            // Passes 0 for both the skill tree index and the upgrade count, while
            // MercenSpellAndHaloDataBack passes real values from its reply.
            detailMercen.SkillUpGrade(mercenData.id, 0, 0);
        }

        HKMercenSkill mercenSkill = detailMercen.m_mercenSkill;
        if (mercenSkill != null && mercenSkill.gameObject.activeInHierarchy)
        { 
            // The skill panel is refreshed separately with the full data.
            mercenSkill.SetSkillLevel(mercenData);
        }
    }

    //开启地牢并传送
    public void DungeonWindowLayer(object _obj)
    {    
        // Clears m_attackDungeon before leaving, so the dungeon scene loads as the player's own
        // dungeon. The leave request is sent before the scene load starts.
        HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_attackDungeon = false;
        HKRequestManager.getInstance().MainCityLeave();
        HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene("HKScene_Dungeon", null);
    }

    //播放获取钻石激动特效
    public void DunongeDiamondSurprise(object _obj)
    {
        // Plays the diamond surprise only when the dungeon window is active and its deploy object
        // has an active HKDragObjectManager.
        GameObject dungeonWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.DungeonWindow);
        if (dungeonWindow == null || !dungeonWindow.activeSelf)
        {
            return;
        }
        
        HKDungeonWindowManager dungeonWindowManager = dungeonWindow.GetComponent<HKDungeonWindowManager>();
        GameObject sceneObj = dungeonWindowManager.m_modelDeployObject;
        HKDragObjectManager dragObjectManager = sceneObj.GetComponent<HKDragObjectManager>();
        if (dragObjectManager == null || !dragObjectManager.gameObject.activeSelf)
        {
        return;
        }
        dragObjectManager.RefreshDiamondSurpriseData();

    }

    /// <summary>
    /// 刷新地牢积分榜回调
    /// </summary>
    /// <param name="_obj"></param>
    public void DungeonScoreRankList(object _obj)
    {
        // The score list is rebuilt only if the dungeon window exists and its score list object is
        // active.
        GameObject dungeonWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.DungeonWindow);
        if (dungeonWindow != null)
        {
            HKDungeonWindowManager dungeonWindowManager = dungeonWindow.GetComponent<HKDungeonWindowManager>();
            if (dungeonWindowManager != null && dungeonWindowManager.m_scoreListObject.activeSelf)
            {
                HKDungeonScoreLayer layer = dungeonWindowManager.m_scoreListObject.GetComponent<HKDungeonScoreLayer>();
                layer.InitWitySortList();
            }
        }
    }

    /// <summary>
    /// 刷新地牢产出数据
    /// </summary>
    public void RefreshDungeonMapOutput(object _obj)
    {
        // Payload is null for a plain refresh, or a list whose first entry gives the kind of
        // output before the shared refresh steps run.
        GameObject dungeonWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.DungeonWindow);
        if (dungeonWindow == null || !dungeonWindow.activeSelf)
        {
            return;
        }
        HKDungeonWindowManager dungeonWindowManager = dungeonWindow.GetComponent<HKDungeonWindowManager>();
        GameObject sceneObj = dungeonWindowManager.m_modelDeployObject;
        HKDragObjectManager dragObjectManager = sceneObj.GetComponent<HKDragObjectManager>();

        //播放产出动画
        if(_obj!=null)
        {
            List<int> info = _obj as List<int>;
            int type = info[0];
            // For room output, the remaining entries are room ids. For example, {0, 3, 5} plays
            // the gather effect for rooms 3 and 5.
            if(type == 0)//房间产出
            {
                List<int> roomIdList = new List<int>();
                for (int i = 1; i < info.Count; i++)
                {
                    roomIdList.Add(info[i]);
                }
                
                dragObjectManager.PlayRoomGatherEffect(roomIdList);
            }
            else//布阵产出
            {
                // Any other first value means formation output, which needs exactly three entries.
                // For example, {1, 7, 2} calls PlayModelGatherEffect(7, 2). Other lengths skip the
                // effect but still run the refresh below.
                if (info.Count == 3)
                {
                    dragObjectManager.PlayModelGatherEffect(info[1], info[2]);
                }
            }
        }

        // Output data and red points are refreshed after the effects start. The main city's
        // dungeon red point is refreshed only when that manager exists.
        dungeonWindowManager.RefreshOutputData();
        dungeonWindowManager.UpdateRedPoint();

        if (HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance() != null)
        {
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().UpdateDungeonRedPoint();
        }
        
        
        //刷新toggle收取按钮
        dragObjectManager.RefreshGatherOfRoomButtons();
        dragObjectManager.RefreshGatherOfModelButtons();

        //收取产出
        int[] coinOutput = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().GetCoinBoxOutputPer();
        int[] mercenOutput = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().GetMercenOutputPer();
        // Fill ratio: the sums of index 1 over the sums of index 2 of both output arrays. For
        // example, (40 + 60) / (100 + 100) = 0.5 adds no tip, and (120 + 90) / 200 = 1.05 adds the
        // collect tip. A zero denominator gives Infinity when anything is stored, which adds the
        // tip, or NaN when nothing is, which does not.
        float per = (coinOutput[1] + mercenOutput[1])*1.0f / (coinOutput[2] + mercenOutput[2]);
        if (per >= 1.0f)
        {
            HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().AddTipsByType(HKModuleDefine.moduleType.Dungeon, "快来收取海量金币吧");
        }                   
    }

    /// <summary>
    /// 通过入口收取产出
    /// </summary>
    /// <param name="_obj"></param>
    public void DungeonOutput(object _obj)
    {
        // Payload is a room id. The coin box in that room has its local m_gold set to 0 before the
        // gather animation plays, so the display shows the room as collected.
        int roomId = (int)_obj;
        GameObject dungeonWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.DungeonWindow);
        if (dungeonWindow != null)
        {
            HKDungeonWindowManager dungeonWindowManager = dungeonWindow.GetComponent<HKDungeonWindowManager>();

            HKDungeonModelBaseData checkCoinBoxModelData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseDataByTrapType(roomId, HKDungeonNetData.TrapType.Coin);

            if (checkCoinBoxModelData != null)
            {
                checkCoinBoxModelData.m_gold = 0;
            }
            
            GameObject sceneObj = dungeonWindowManager.m_modelDeployObject;
            HKDragObjectManager dragObjectManager = sceneObj.GetComponent<HKDragObjectManager>();
            dragObjectManager.ShowGatherAnimation();
        }
    }

    /// <summary>
    /// 打开佣兵详情
    /// </summary>
    /// <param name="_obj"></param>
    public void OpenMercenListByRoomId(object _obj)
    {
        // Counts the models in this room under first argument 0. If there are none, a message is
        // shown and no list opens.
        int roomId = (int)_obj;
        int mercenCount = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().
                m_dungeonDataMyself.m_HKDungeonModelData.GetModelNum(0, roomId);

        if (mercenCount == 0)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("此房间没有布置佣兵", true);
            return;
        }

        GameObject dungeonWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.DungeonWindow);
        HKDungeonWindowManager dungeonWindowManager = dungeonWindow.GetComponent<HKDungeonWindowManager>();
        GameObject listObj = dungeonWindowManager.m_mercenListInfoObject;
        // The list object is activated before InitWithList fills it for the room.
        listObj.SetActive(true);
        HKDungeonMercenListInfo dungeonMercenListInfo = listObj.GetComponent<HKDungeonMercenListInfo>();
        dungeonMercenListInfo.InitWithList(roomId);
        
    }

    /// <summary>
    /// 子UI删除当前的布置的model
    /// </summary>
    /// <param name="_obj"></param>
    public void DungeonRemoveModel(object _obj)
    {
        // Payload is the removed model. The deploy scene removes it and the output data is
        // refreshed afterwards, so totals no longer count it.
        HKDungeonModelBaseData modelData = (HKDungeonModelBaseData)_obj;

        GameObject dungeonWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.DungeonWindow);        
        HKDungeonWindowManager dungeonWindowManager = dungeonWindow.GetComponent<HKDungeonWindowManager>();

        HKDragObjectManager dragObject = dungeonWindowManager.m_modelDeployObject.GetComponent<HKDragObjectManager>();
        dragObject.RemoveModelInDungeonBack(modelData);
        dungeonWindowManager.RefreshOutputData();
    }

    /// <summary>
    /// 点开佣兵列表界面
    /// </summary>
    /// <param name="_obj"></param>
    public void OpenMercenLayer(object _obj)
    {
        // Acts only when both windows exist. It disables the main camera's Camera component, plays
        // the select sound, shows the mercenary window and hides the dungeon window.
        GameObject mercenWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow);
        GameObject dungeonListWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.DungeonWindow); 
        if (mercenWindow != null && dungeonListWindow != null)
        {
            var mainCamera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera();
            ((Camera) mainCamera.GetComponent(typeof (Camera))).enabled = false; 
            HKAudioCommon.playSelected();
            mercenWindow.SetActive(true);
            dungeonListWindow.SetActive(false);
        }
    }

    /// <summary>
    /// 检测布阵信息
    /// </summary>
    /// <param name="_obj"></param>
    public void CheckDungeonModelInfo(object _obj)
    {
        // m_modelType 0 is looked up as a mercenary by m_modelId and shown in the mercenary detail
        // panel. Every other type is treated as a trap and passes the model data straight to the
        // trap info panel.
        HKDungeonModelBaseData modelData = _obj as HKDungeonModelBaseData;
        if (modelData.m_modelType == 0)
        {
            HKMercenBaseData mercenData = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(modelData.m_modelId);
            GameObject dungeonWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.DungeonWindow);
            HKDungeonWindowManager dungeonWindowManager = dungeonWindow.GetComponent<HKDungeonWindowManager>();
            HKDungeonMercenDetailInfo dungeonMercenDetailInfo = dungeonWindowManager.m_mercenInfoObject.GetComponent<HKDungeonMercenDetailInfo>();
            // The mercenary panel is activated before SetData. The trap branch below also
            // activates its panel before SetTrapInfo.
            dungeonWindowManager.m_mercenInfoObject.SetActive(true);
            dungeonMercenDetailInfo.SetData(mercenData);            
        }
        else
        {
           
            GameObject dungeonWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.DungeonWindow);
            HKDungeonWindowManager dungeonWindowManager = dungeonWindow.GetComponent<HKDungeonWindowManager>();
            dungeonWindowManager.m_trapInfoObject.SetActive(true);
            HKDungeonTrapInfo dungeonTrapInfo = dungeonWindowManager.m_trapInfoObject.GetComponent<HKDungeonTrapInfo>();
            dungeonTrapInfo.SetTrapInfo(modelData);
        }
           
    }

    /// <summary>
    /// 查看指定地牢的排名
    /// </summary>
    /// <param name="_obj"></param>
    public void DungeonOutputSort(object _obj)
    {
        // Payload is a 1-based dungeon level index. 0 shows a no-data message. Otherwise the menu
        // button at index levelIndex - 1 is used, so 2 selects the second button.
        int levelIndex = (int)_obj;

        GameObject dungeonWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.DungeonWindow);
        if (dungeonWindow != null)
        {
            HKDungeonWindowManager dungeonWindowManager = dungeonWindow.GetComponent<HKDungeonWindowManager>();
            if (dungeonWindowManager != null && dungeonWindowManager.m_rankListObject.activeSelf)
            {
                HKDungeonSortLayer layer = dungeonWindowManager.m_rankListObject.GetComponent<HKDungeonSortLayer>();

                if (levelIndex == 0)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("此等级地牢暂无数据");
                }
                else
                {
                    layer.InitWitySortList(layer.m_menuButtonList[levelIndex - 1]);
                }
            }
        }
    }    

    //地牢升级成功
    public void DungeonUpgradeSuccess(object _obj)
    {
        // After an upgrade, the dungeon window's red point is refreshed first. The upgrade layer
        // redraws only if it is active in the hierarchy, and the main city red point only if that
        // manager exists.
        GameObject dungeonWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.DungeonWindow);
        HKDungeonWindowManager dungeonWindowManager = dungeonWindow.GetComponent<HKDungeonWindowManager>();
        dungeonWindowManager.UpdateRedPoint();

        GameObject dungeonListObj = dungeonWindowManager.m_upgradeObject;
        HKDungeonUpgradeLayer dungeonUpgradeLayer = dungeonListObj.GetComponent<HKDungeonUpgradeLayer>();
        if (dungeonUpgradeLayer.gameObject.activeInHierarchy)
        {
            dungeonUpgradeLayer.UpgradeLayer();
        }

        if (HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance() != null)
        {
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().UpdateDungeonRedPoint();
        }
    }
    #endregion

    //玩家升级事件处理
    public void PlayerLevelUpgrade(object _obj)
    {
        // Outside the city, the level-up is only recorded in UpgradeLevelInBattle. Inside the
        // city, that flag is cleared and the level-up screen is shown.
        bool inCity = HKApplicationEvent.InCity();

        if (inCity)
        {
            HKApplicationDefine.UpgradeLevelInBattle = false;

            // If the task award window is active, the level-up is postponed: UpgradeLevelInTask is
            // set and the method returns. The next in-city call finds the flag set, clears it and
            // shows the screen, so the screen is postponed only once.
            if (HKApplicationDefine.UpgradeLevelInTask)
            {
                HKApplicationDefine.UpgradeLevelInTask = false;
            }
            else
            {
                GameObject taskAwardWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.TaskAwardWindow);
                if (taskAwardWindow != null && taskAwardWindow.activeInHierarchy)
                {
                    HKApplicationDefine.UpgradeLevelInTask = true;
                    return;
                }
            }
            // All windows except these six are closed, so the level-up screen opens over the main
            // HUD.
            List<HKUIDefine.WindowType> ignoreClipWindowList = new List<HKUIDefine.WindowType>();
            ignoreClipWindowList.Add(HKUIDefine.WindowType.TaskProgressWindow);
            ignoreClipWindowList.Add(HKUIDefine.WindowType.MainCity);
            ignoreClipWindowList.Add(HKUIDefine.WindowType.MainHeroInfo);
            ignoreClipWindowList.Add(HKUIDefine.WindowType.JoyPanel);
            ignoreClipWindowList.Add(HKUIDefine.WindowType.MenuWindow);
            ignoreClipWindowList.Add(HKUIDefine.WindowType.BathHolyLightWindow);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow(ignoreClipWindowList);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.PlayerLevelUpgrade);

            // 打开顶部 头像信息和主界面
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainCity);
            
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskProgressWindow);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MenuWindow);
        }
        else
        {
            // 战斗中
            HKApplicationDefine.UpgradeLevelInTask = false;
            // The task flag is cleared here so that a postponement recorded earlier in the city
            // does not carry into battle.
            HKApplicationDefine.UpgradeLevelInBattle = true;
            return;
        }
    }
}
