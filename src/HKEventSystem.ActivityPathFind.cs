/*
 * Event handlers for the partial HKEventSystem. Each takes one untyped object argument and casts
 * it to the shape it expects: an object array, a boxed int, a Vector3, a string or an int array.
 * Most handlers fetch a window through the HKUIManager singleton, return early when the window or
 * its component is missing or inactive, and then push fresh data into that component. The
 * path-find handlers share the find point stored on the PathFindWindow. SetFindPoint stores it,
 * ChangeFindPointWinActive and ClosePathFindWinClearData clear it, and OpenPathFindWin reopens the
 * window only while the point is non-zero. Reward handlers play an effect at once and open the
 * item window 0.5 seconds later. JoinActive routes an activity-join request to its target window,
 * with checks that depend on the window.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class HKEventSystem

{
    /// <summary>
    /// 刷新地牢攻打进度显示条
    /// </summary>
    public void DungeonAttackProgress(object _obj)
    {
        // The progress bar belongs only to the dungeon scene. In any other scene the handler logs
        // and returns without touching the UI.
        string tempCurrentActiveSceneName = HKToolsUtil.GetCurrentSceneNameByRuntime();

        if (tempCurrentActiveSceneName != "HKScene_Dungeon")
        {
            HKDebug.LogMagenta("不在地牢场景中，试图刷新地牢攻打进度显示条，跟陈浩报bug", "HKDEBUG");
            return;
        }

        // The fetched window object is reused below. If it is inactive, it is opened through the
        // manager first, so RefreshProgress runs on a shown window.
        GameObject tempWindowGameObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.DungeonAttackProgressWindow, true);

        if (tempWindowGameObject != null)
        {
            if (!tempWindowGameObject.activeSelf)
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.DungeonAttackProgressWindow, false);

            }

            //获得脚本组件
            HKDungeonAttackProgressWindow tempDungeonAttackProgressWindowScprit = tempWindowGameObject.GetComponent<HKDungeonAttackProgressWindow>();
            // RefreshProgress runs both when the window was already active and when it was just
            // opened.
            tempDungeonAttackProgressWindowScprit.RefreshProgress();
        }


    }
    public void InjuredDam(object _obj)
    {

        // _obj must be an object array of at least two entries: the hit sprite's data and a boxed
        // int damage. A wrong shape throws on the casts.
        object[] tempPam = (object[])_obj;

        var tempJuredSprite = tempPam[0] as HKSpriteData;
        int damage = (int)tempPam[1];

        // Only sprite id 10000 reacts. The drop-blood request is sent only while its hp is above
        // zero, but the warning message is shown on every hit, including at zero hp.
        if (tempJuredSprite.id == 10000)
        {
            //封印石
            if ((int)tempJuredSprite.hp > 0)
                HKRequestManager.getInstance().sendShenfuDropBlood();
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("封印石被攻击，速度召回佣兵守卫", false);
        }

    }
     //  机器人受伤 为了适配家园 直接修改为使用HKSpriteL 的事件
    public void RobotInJureDam(object _obj)
    {

        // Expected payload is [HKSpriteL sprite, boxed int damage, boxed int parentId]. The sprite
        // is null-checked before Data is read, because a sprite already gone would throw on the id
        // lookup.
        object[] tempPam = (object[])_obj;
        HKSpriteL tempJuredSprite = (HKSpriteL)tempPam[0];
        if (null == tempJuredSprite)
        {
            //boss葡萄查死亡时候 比死亡事件先调用 这里就是空了 翻车了
            return;
        }
        // robotId starts as the sprite's own id and is replaced only in the HKMonster_1450 branch.
        int robotId = tempJuredSprite.Data.id;

        int damage = (int)tempPam[1];
        int parentId = (int)tempPam[2];
        //是否为打机器人的模式
        if (HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().IsHuntKillHostRole())
        {

            // There are three cases. HKRobotJuredDam must itself be a hunt-kill robot.
            // HKMonster_1450 is checked through its parentId field instead of its own id. Any
            // other sprite type returns at once.
            if (tempJuredSprite is HKRobotJuredDam)
            {
                bool _isRobot = HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().IsHuntKillRobotById(tempJuredSprite.Data.id);
                if (!_isRobot)
                {
                    return;
                }
            }
            else if (tempJuredSprite is HKMonster_1450)
            {  // 当怪为1450 时默认替换伤害为3012 id为宝箱怪的ID
                damage = 3012;
                robotId = ((HKMonster_1450)tempJuredSprite).parentId;
                bool _isRobot = HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().IsHuntKillRobotById(robotId);
                if (!_isRobot)
                {
                    return;
                }

            }
            else
            {
                return;
            }

            // After the sprite passes, the parentId from the event payload must also be a
            // hunt-kill robot, or the method returns.
            bool _parentIsRobot = HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().IsHuntKillRobotById(parentId);

            if (!_parentIsRobot)
            {
                return;
            }

        }

    }
    /// <summary>
    /// 启用 Hero碰撞面板
    /// </summary>
    /// <param name="obj">Obj.</param>
    public void OpenHeroTrigger(object obj)
    {

        // The log is written before the null check, so a null argument still logs. The payload is
        // [dead sprite, reviving sprite].
        HKDebug.Log("打开hero碰撞面板", "g");
        if (obj == null)
            return;

        object[] tempObject = (object[])obj;
        //这个是显示碰撞面板的方法
        var deadSprite = tempObject[0] as HKSpriteL;

        var reviveSpritel = tempObject[1] as HKSpriteL;
        //如果是自己的short Id 返回
        if (deadSprite.Data.id == HKSpriteManager.heroId)
            return;


        //判断是否可添加佣兵，如果为0不可添加

        if (HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GetTeamRebornNum(deadSprite.Data.id) <= 0)
        {
            return;
        }

        // Reached only when the team still has revives for this sprite; a count of zero or less
        // returned above. The hub icon is enlarged by 1.5 to signal it can be clicked.
        deadSprite.ui.HubIcon.ToLarge(1.5f);

        // The delegate captures both sprites. Each click registers the pair with the guild boss
        // manager and plays the select sound. closeHeroTrigger removes this event again.
        deadSprite.ui.HubIcon.AddEvent(delegate()
        {
            HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().AddRevieSprite(deadSprite, reviveSpritel);

            HKAudioCommon.playSelected();
        });
    }

    /// <summary>
    /// 关闭Hero碰撞面板
    /// </summary>
    /// <param name="obj">Obj.</param>
    public void closeHeroTrigger(object obj)
    {
        // Undoes OpenHeroTrigger for the same payload: it resets the icon size, removes the click
        // event, clears the revive entry keyed by the dead sprite and plays the select sound.
        // Unlike the open path, it does not skip the hero or check the revive count.
        HKDebug.Log("关闭hero碰撞面板", "g");
        if (obj == null)
            return;
        object[] tempObject = (object[])obj;
        //这个是显示碰撞面板的方法
        var deadSprite = tempObject[0] as HKSpriteL;

        var reviveSpritel = tempObject[1] as HKSpriteL;
        //关闭这个碰撞面板
        deadSprite.ui.HubIcon.ToNormal();
        deadSprite.ui.HubIcon.RemoveEvent();
        //删除这个reviveSprite
        HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().ClearRevieSprite(deadSprite);

        HKAudioCommon.playSelected();
    }

    /// <summary>
    /// /申请副本中打开城镇
    /// </summary>
    /// <param name="_obj">Window identifier.</param>
    public void reqinstanceGoCity(object _obj)
    {
        HKDebug.Log("申请返回城市", "y");
        // A null argument becomes window type -1. Otherwise _obj must be a boxed int, which is
        // cast to the WindowType enum and sent along with the position recorded on entering the
        // instance.
        HKUIDefine.WindowType tempReopenWindowType = (HKUIDefine.WindowType)(_obj == null ? -1 : (int)_obj);
        HKRequestManager.getInstance().reqinstanceGoCity(HKHeroL.enterInstancePos, tempReopenWindowType);

    }


    /// <summary>
    /// 添加方向箭头地图组件
    /// </summary>
    /// <param name="_obj">Object.</param>
    public void AddZoneGuide(object _obj)
    {
        // Payload is [HKSpriteL, boxed int arrow type]; the int is cast to RadarArrowType. The
        // sprite's LocalId is the key that RemoveZoneGuide later passes back.
        object[] tempObjs = (object[])_obj;
        var script = tempObjs[0] as HKSpriteL;
        HKUIZoneGuideWindow.RadarArrowType type = (HKUIZoneGuideWindow.RadarArrowType)(int)tempObjs[1];


        // Arrows are added only when the zone guide window already exists and has its component.
        // Otherwise the request is dropped silently.
        GameObject winGo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ZoneGuideWindow, false);
        if (winGo != null)
        {
            HKUIZoneGuideWindow win = winGo.GetComponent<HKUIZoneGuideWindow>();

            if (win != null)
            {
                win.Add(script.LocalId, script.HKTransform, type);
            }
        }
    }


    /// <summary>
    /// 删除方向箭头组件
    /// </summary>
    /// <param name="_obj">Object.</param>
    public void RemoveZoneGuide(object _obj)
    {
        // _obj is the LocalId string that AddZoneGuide used as the key. A non-string argument
        // throws on the cast.
        string localId = (string)_obj;
        GameObject winGo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ZoneGuideWindow, false);

        if (winGo != null)
        {
            HKUIZoneGuideWindow win = winGo.GetComponent<HKUIZoneGuideWindow>();

            if (win != null)
            {
                win.Remove(localId);
            }
        }
    }

    /// <summary>
    /// 玩家血量变化
    /// </summary>
    /// <param name="obj">Object.</param>
    public void PlayerHpChange(object obj)
    {




    }

    /// <summary>
    /// 用于更新首页任务按钮显示状态 如果当前窗口是首页 则执行(玩家战力变化 世界等级变化 当前任务状态变化)
    /// </summary>
    /// <param name="obj">Object.</param>
    public void UpdateTaskButtonState(object obj)
    {
        // The update runs only when the main city window exists and is active in the hierarchy.
        // The generic GetWindow then fetches its layer component, which is null-checked before
        // use.
        GameObject cityMainWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainCity, false);
        if (cityMainWindow != null && cityMainWindow.activeInHierarchy)
        {
            HKCityMainWindowLayer cityMainWindowLayer = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKCityMainWindowLayer>(HKUIDefine.WindowType.MainCity, false);
            if (cityMainWindowLayer != null)
                cityMainWindowLayer.UpdateTaskButtonsState();
        }
    }



    /// <summary>
    /// 设置寻路目标点
    /// </summary>
    public void SetFindPoint(object obj)
    {
        // obj must be a boxed Vector3. Unboxing a null or any other type throws.
        Vector3 findPoint = (Vector3)obj;
        GameObject winGo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.PathFindWindow, false);
        // A missing or hidden window is opened, and the object returned by OpenWindow replaces
        // winGo, so the point is set on the opened instance.
        if (winGo == null || !winGo.activeInHierarchy)
        {
            winGo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.PathFindWindow, false);
        }

        winGo.GetComponent<HKPathFindWindow>().SetFindPoint(findPoint);
    }

    /// <summary>
    /// 改变寻路窗口显示状态
    /// </summary>
    public void ChangeFindPointWinActive(object obj)
    {
        // Does nothing if the window was never created. The point is cleared before the hero
        // check, so it is cleared even when no hero exists.
        GameObject winGo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.PathFindWindow, false);
        if (winGo == null)
            return;

        winGo.GetComponent<HKPathFindWindow>().ClearPoint();
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        if (hero == null)
            return;
        // Each handler is removed before it is added, so repeated calls replace the registration
        // rather than adding a second one. Entering a fight hides the window, and leaving a fight
        // calls ShowPathFindWindow.
        hero.Behavior.Hatred.RemoveEnterFightEvent(HidePathFindWindow);
        hero.Behavior.Hatred.RemoveExsitFightEvent(ShowPathFindWindow);

        hero.Behavior.Hatred.AddEnterFightEvent(HidePathFindWindow);
        hero.Behavior.Hatred.AddExsitFightEvent(ShowPathFindWindow);
    }

    /// <summary>
    /// 显示寻路窗口
    /// </summary>
    private void ShowPathFindWindow()
    {
        // Does not open the window directly; it broadcasts event 1132 with a null payload through
        // the event system.
        getInstance().broadcastEvent(1132, null);
    }

    /// <summary>
    /// 隐藏寻路窗口
    /// </summary>
    private void HidePathFindWindow()
    {
        // Only closes the window. The stored find point stays, so it can be shown again after the
        // fight.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.PathFindWindow);
    }

    /// <summary>
    /// 关闭寻路窗口并清除寻路坐标
    /// </summary>
    public void ClosePathFindWinClearData(object obj)
    {
        // Returns if the window was never created. Otherwise the point is cleared first and the
        // window is then closed.
        GameObject winGo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.PathFindWindow, false);
        if (winGo == null)
            return;

        winGo.GetComponent<HKPathFindWindow>().ClearPoint();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.PathFindWindow);
    }

    /// <summary>
    /// 显示寻路窗口
    /// </summary>
    public void OpenPathFindWin(object obj)
    {
        string sceneName = HKToolsUtil.GetCurrentSceneNameByRuntime();
        // Reopening is allowed only in scenes whose runtime name contains "HKInstance".
        if (!sceneName.Contains("HKInstance"))
        {
            return;
        }

        GameObject winGo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.PathFindWindow, false);
        if (winGo == null)
            return;

        HKPathFindWindow window = winGo.GetComponent<HKPathFindWindow>();
        // Vector3.zero serves as the "no target" value. A window with that point stays closed.
        if (window.findPoint == Vector3.zero)
            return;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.PathFindWindow, false);
    }

    /// <summary>
    /// 直播特权弹出领取奖励
    /// </summary>
    public void LiveNesGetReward(object _object)
    {
        // _obj is a boxed int box-reward id. The window must exist and be active, or nothing
        // happens.
        int tempBoxRewardId = (int)_object;
        GameObject tempGameObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.LiveNessWindow, false);
        if (tempGameObject == null || !tempGameObject.activeSelf)
        {
            return;
        }
        HKLiveNessWindow tempWindow = tempGameObject.GetComponent<HKLiveNessWindow>();
        if (tempWindow == null)
        {
            return;
        }
        HKBoxRewardItem tempHKBoxRewardItem;
        // A missing entry in the reward-item dictionary only skips the effect; the delayed popup
        // is still scheduled.
        if (tempWindow.m_liveNessRewardItemDic.TryGetValue(tempBoxRewardId, out tempHKBoxRewardItem))
        {
            tempHKBoxRewardItem.ShowRewardEffect();
        }
        //延时 弹出奖励
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, delegate()
        {
            // The callback runs 0.5 seconds later and checks the captured window again. If the
            // window was hidden in the meantime, no popup appears.
            if (tempGameObject.activeSelf)
            {
                LiveNessBoxModel tempLiveNessBoxModel = HKSingletonMonoBehaviour<HKLiveNessBoxDataManager>.GetInstance().GetLiveNessBoxModel(tempBoxRewardId);
                List<KeyValuePair<int, int>> clientRewards = tempLiveNessBoxModel.rewardItemList;
                List<HKItemDataL> clientRewardsList = new List<HKItemDataL>();
                // Each config pair is (item id, count). Ids missing from the item data manager are
                // logged and skipped, so the list can be shorter than the config.
                for (int i = 0; i < clientRewards.Count; i++)
                {
                    HKItemDataL itemCount = new HKItemDataL();
                    KeyValuePair<int, int> item = clientRewards[i];
                    HKItemDataBase itemBase = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(item.Key);
                    if (itemBase == null)
                    {
                        // 物品数据配置找不到对应的物品
                        HKDebug.Error("礼包下发了找不到的物品：" + item.Key, "HKDEBUG");
                        continue;
                    }
                    itemCount.itemModel = itemBase;
                    itemCount.itemModelId = item.Key;
                    // The count is cast to short. In an unchecked context, a configured 40000
                    // becomes -25536.
                    itemCount.num = (short)item.Value;
                    clientRewardsList.Add(itemCount);
                }
                //客户端现在只弹一次奖励窗口
                HKGetItemWindow getItemWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKGetItemWindow>(HKUIDefine.WindowType.GetItemWindow, false);
                getItemWin.SetItems(clientRewardsList);
            }
        });
    }
    //星宝箱领奖
    public void StarBoxGetReward(object _object)
    {
        // Same flow as LiveNesGetReward, but on the WorldMap window. The effect item comes from
        // the chapter window manager by id, and the rewards come from the star box config.
        int tempBoxRewardId = (int)_object;
        GameObject tempGameObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.WorldMap, false);
        if (tempGameObject == null || !tempGameObject.activeSelf)
        {
            return;
        }
        HKWorldWindowManager tempWindow = tempGameObject.GetComponent<HKWorldWindowManager>();
        if (tempWindow == null)
        {
            return;
        }
        HKChapterWindowManager tempWindowManager = tempWindow.m_chapterWindowManager;
        // A null item only skips the effect. The delayed reward popup below is still scheduled.
        HKBoxRewardItem tempHKBoxRewardItem = tempWindowManager.GetRewardItemById(tempBoxRewardId);
        if (tempHKBoxRewardItem != null)
        {
            tempHKBoxRewardItem.ShowRewardEffect();
        }
        //延时 弹出奖励
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, delegate()
        {
            // Rechecked after 0.5 seconds. The popup opens only if the world map is still active.
            if (tempGameObject.activeSelf)
            {
                InstanceStarsBox tempInstanceStarsBox = HKSingletonMonoBehaviour<HKInstanceStarBoxDataManager>.GetInstance().GetStarsBoxById(tempBoxRewardId);
                List<KeyValuePair<int, int>> clientRewards = tempInstanceStarsBox.rewardItemList;
                List<HKItemDataL> clientRewardsList = new List<HKItemDataL>();
                // Unknown item ids are logged and skipped. Counts are narrowed to short exactly as
                // in the live-ness reward handler.
                for (int i = 0; i < clientRewards.Count; i++)
                {
                    HKItemDataL itemCount = new HKItemDataL();
                    KeyValuePair<int, int> item = clientRewards[i];
                    HKItemDataBase itemBase = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(item.Key);
                    if (itemBase == null)
                    {
                        // 物品数据配置找不到对应的物品
                        HKDebug.Error("礼包下发了找不到的物品：" + item.Key, "HKDEBUG");
                        continue;
                    }
                    itemCount.itemModel = itemBase;
                    itemCount.itemModelId = item.Key;
                    itemCount.num = (short)item.Value;
                    clientRewardsList.Add(itemCount);
                }
                //客户端现在只弹一次奖励窗口
                HKGetItemWindow getItemWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKGetItemWindow>(HKUIDefine.WindowType.GetItemWindow, false);
                getItemWin.SetItems(clientRewardsList);
            }
        });
    }


    /// <summary>
    /// 刷新试炼场窗口上出战佣兵槽位上的信息
    /// </summary>
    /// <param name="obj">Object.</param>
    public void ChangeShiLianFightMercen(object obj)
    {
        // Returns unless the manager reports the mercenary go-fight window as open.
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenSetGoFight))
        {
            return;
        }

        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenSetGoFight, true);
        if (window != null || window.activeInHierarchy)
        {
            // SetData on the window script refreshes the slot contents.
            HKMercenSetGoFightWindow winScript = window.GetComponent<HKMercenSetGoFightWindow>();
            winScript.SetData();
        }
    }

    /// <summary>
    ///钻石不足
    /// </summary>
    /// <param name="obj">Object.</param>
    public void DiamondMissing(object obj)
    {
        // Opens a confirm dialog whose callback is the private DiamondMissing(bool, object)
        // overload, with a null param and cancel/confirm button labels.
        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(DiamondMissing, "钻石不足,是否充值?", null, "取   消", "确   认");
    }
    /// <summary>
    /// 选中玩法后刷新详情一级界面
    /// </summary>
    /// <param name="obj">Object.</param>
    public void ShowFunctionDetailsItem(object obj)
    {
        // The MoreStrong window must be active. obj is the clicked HKMoreStrongMenuItem.
        GameObject win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MoreStrong, true);
        if (!win.activeSelf)
        {
            return;
        }
        HKMoreStrongWindow moreStrongWin = win.GetComponent<HKMoreStrongWindow>();
        HKMoreStrongMenuDetailsLayer detailsLayer = moreStrongWin.m_rightLayer.GetComponent<HKMoreStrongMenuDetailsLayer>();
        HKMoreStrongMenuItem menuItem = obj as HKMoreStrongMenuItem;
        HKMoreStrongChildMenuItem childMeunItem = menuItem.GetSelectChildMenuItem();
        // The details layer uses the selected child menu item's guide type, or the parent item's
        // type when no child is selected.
        if (childMeunItem == null)
        {
            detailsLayer.InitWithLayer(menuItem.m_guideFunctionModel.type);
        }
        else
        {
            detailsLayer.InitWithLayer(childMeunItem.m_guideFunctionModel.type);
        }
        // 检查选中菜单底下是否有子菜单，有的话显示
        HKMoreStrongMenuLayer leftMeun = moreStrongWin.m_leftLayer.GetComponent<HKMoreStrongMenuLayer>();
        // When the item is flagged selected, the left menu's single shared flag sprite is moved
        // under this item with unit scale and zero offset. The item's child grid is then shown and
        // the other items are reset. Otherwise only the grid is hidden.
        if (menuItem.m_selectFalg)
        {
            UISprite flagSprite = leftMeun.m_selectFlagSprite;
            flagSprite.gameObject.SetActive(true);
            flagSprite.transform.parent = menuItem.transform;
            flagSprite.transform.localScale = Vector3.one;
            flagSprite.transform.localPosition = Vector3.zero;
            menuItem.m_grid.gameObject.SetActive(true);
            leftMeun.ResetSelectState(menuItem);
        }
        else
        {
            menuItem.m_grid.gameObject.SetActive(false);
        }
        // The table is repositioned after every change to grid visibility, so the menu layout
        // follows the shown or hidden child grids.
        leftMeun.m_table.Reposition();
    }

    /// <summary>
    /// 活动参加和优品推荐参加
    /// </summary>
    /// <param name="obj">Object.</param>
    public void JoinActive(object obj)
    {
        // obj must be an int[] of at least four entries: [reverseType, openWindowType, flag,
        // activeId].
        int[] reverseFlag = obj as int[];
        int reverseType = reverseFlag[0];
        int openWindowType = reverseFlag[1];
        //紧要位: 0-文本描述(推荐)  1-活动id
        int flag = reverseFlag[2];
        //活动id
        int activeId = reverseFlag[3];
        //当前界面需要重开的界面
        HKUIDefine.WindowType openWin = (HKUIDefine.WindowType)openWindowType;
        List<HKUIDefine.WindowType> reWindowsType = new List<HKUIDefine.WindowType>();
        //优品推荐界面1 活动中心界面2
        HKUIDefine.WindowType reWinType = reverseType == 1 ? HKUIDefine.WindowType.JoinActiveRecommend : HKUIDefine.WindowType.JoinActiveCenter;
        GuideFunctionDetailsModel guideFunctionDetailsModel = null;
        // For reverseType -1, activeId is a guide function detail id. A detail with a non-empty
        // position either shows "not open" or closes the return window and navigates the hero to
        // that position. Either way the rest is skipped.
        if (reverseType == -1)
        {
            guideFunctionDetailsModel = HKSingletonMonoBehaviour<HKGuideFunctionDetailsDataManager>.GetInstance().GetGuideFunctionDetailById(activeId);
            if (guideFunctionDetailsModel != null && !string.IsNullOrEmpty(guideFunctionDetailsModel.position))
            {
                if (!HKApplicationEvent.bathHolyLightActivity)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("活动尚未开启", false);
                    return;
                }
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(reWinType);
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.NavToTargetPosition(guideFunctionDetailsModel.positionVector3, 8f);
                return;
            }
        }
        else
        {
            // For other reverseTypes, activeId is a live-ness id. Id 12 only shows a hint and
            // returns.
            LiveNessModel liveNessModel = HKSingletonMonoBehaviour<HKLiveNessDataManager>.GetInstance().GetLiveNessModelById(activeId);
            if (liveNessModel != null && liveNessModel.id == 12)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("请在主城或其他界面中点击玩家发起切磋", false);
                return;
            }
        }
        // Any positive window type means the target window is opened below. addReWindow starts
        // true and is cleared for targets that should not return to the activity window.
        bool reverse = openWindowType > 0;
        bool addReWindow = true;
        // The dungeon target needs its module open. It broadcasts the enter result only when the
        // player's dungeon level is above zero, and it always returns without opening a window.
        if (openWin == HKUIDefine.WindowType.DungeonWindow)
        {
            bool isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Dungeon);
            if (!isOpen)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(HKI18NDefine.ModelOpenTip("地牢"), false);
                return;
            }
            HKDungeonData tempDungeonData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself;
            if (tempDungeonData != null && tempDungeonData.m_HKDungeonBaseData.m_dungeonLevel > 0)
            {
                getInstance().broadcastEvent((int)panelBaseEventType.DungeonEnterResult, null);
            }
            return;
        }
        else if (openWin == HKUIDefine.WindowType.BranchInstanceWindow)
        {
            // Branch instance, ladder, 1v1, hunt-kill and task list targets still open below, but
            // they register no return window.
            addReWindow = false;
        }
        else if (openWin == HKUIDefine.WindowType.QueromitCityWindow)
        {
            // The QueromitCity and recharge targets only send a request, close the return window
            // and return. Their windows are not opened here.
            HKRequestManager.getInstance().reqQueRomitCityInfo();
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(reWinType, false);
            return;
        }
        else if (openWin == HKUIDefine.WindowType.RechargeMenuWindow)
        {
            HKRequestManager.getInstance().reqRechargeInfo();
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(reWinType, false);
            return;
        }
        else if (openWin == HKUIDefine.WindowType.LadderWindow)
        {
            addReWindow = false;
        }
        else if (openWin == HKUIDefine.WindowType.JingJiChang1V1MathWindow)
        {
            addReWindow = false;
        }
        else if (openWin == HKUIDefine.WindowType.HuntKillWindow)
        {
            addReWindow = false;
        }
        else if (openWin == HKUIDefine.WindowType.WorldMap)
        {
            // The world map target needs the elite module open and at least one unlocked elite
            // chapter. It then sets the current chapter to the newest unlocked difficult one and
            // switches the existing map to elite before the reopen step below shows that chapter.
            bool isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.InstacenHard_Open);
            if (!isOpen)
            {
                Table_ModuleOpenModel tableData = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(HKModuleDefine.moduleType.InstacenHard_Open);
                if (tableData != null)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("等级不足，{0}级时开启精英模式", tableData.unlock_level), false);
                }
                return;
            }
            bool _haveUnlockHard = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().HaveUnlockHard();
            if (!_haveUnlockHard)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("尚无精英关卡解锁", false);
                return;
            }
            HKApplicationDefine.CurrentChapterId = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().NewestUnlockDifficultChapterId();
            GameObject tempGameObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.WorldMap, true);
            if (tempGameObject != null)
            {
                HKChapterWindowManager tempWindowManager = tempGameObject.GetComponent<HKWorldWindowManager>().m_chapterWindowManager;
                if (tempWindowManager != null)
                {
                    tempWindowManager.SelectDifficulty(true);
                }
            }
        }
        else if (openWin == HKUIDefine.WindowType.TaskListWindow)
        {
            addReWindow = false;
        }
        else if (openWin == HKUIDefine.WindowType.GuildTeamWindow)
        {
            // The three guild targets require guildId above zero. Each sets the guild first-level
            // window to JingJiChangWindow and registers no return window.
            int tempGuildId = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildId;
            if (tempGuildId <= 0)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您还没有拥有公会", false);
                return;
            }
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().openFirstLevelGuildWinForWin = HKUIDefine.WindowType.JingJiChangWindow;
            addReWindow = false;
        }
        else if (openWin == HKUIDefine.WindowType.GuildAltarWindow)
        {
            int tempGuildId = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildId;
            if (tempGuildId <= 0)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您还没有拥有公会", false);
                return;
            }
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().openFirstLevelGuildWinForWin = HKUIDefine.WindowType.JingJiChangWindow;
            addReWindow = false;
        }
        else if (openWin == HKUIDefine.WindowType.GuildShopWindow)
        {
            int tempGuildId = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildId;
            if (tempGuildId <= 0)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您还没有拥有公会", false);
                return;
            }
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().openFirstLevelGuildWinForWin = HKUIDefine.WindowType.JingJiChangWindow;
            addReWindow = false;
        }

        if (addReWindow)
        {
            reWindowsType.Add(reWinType);
        }

        // The return window is closed before the target opens. The switch then adjusts only the
        // world map and task list targets.
        if (reverse)
        {
            //重开窗口
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(reWinType, false);
            GameObject mainWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow((HKUIDefine.WindowType)openWindowType, false);
            switch ((HKUIDefine.WindowType)openWindowType)
            {
                case HKUIDefine.WindowType.WorldMap:
                    {
                        HKWorldWindowManager winScript = mainWin.GetComponent<HKWorldWindowManager>();
                        // Shows the chapter chosen in the WorldMap branch above, with a 0 second
                        // argument.
                        winScript.ShowChapterInfo(HKApplicationDefine.CurrentChapterId, 0f);
                    }
                    break;
                case HKUIDefine.WindowType.TaskListWindow:
                    {
                        HKTaskListWindow winScript = mainWin.GetComponent<HKTaskListWindow>();
                        GameObject btnGo = null;
                        // Tab selection needs the guide detail, which is set only on the
                        // reverseType -1 path. layer_menu_id 1, 2 and 3 pick the main, branch and
                        // daily tab buttons.
                        if (guideFunctionDetailsModel != null)
                        {
                            if (guideFunctionDetailsModel.layer_menu_id == 1)
                            {
                                btnGo = winScript.mainTaskBtn;
                            }
                            else if (guideFunctionDetailsModel.layer_menu_id == 2)
                            {
                                btnGo = winScript.branchTaskBtn;
                            }
                            else if (guideFunctionDetailsModel.layer_menu_id == 3)
                            {
                                btnGo = winScript.everyDayTaskBtn;
                            }
                            winScript.OnTabClick(btnGo);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        // Registers the activity window so that it reopens after the target window, unless a
        // branch above cleared addReWindow.
        if (reWindowsType.Count > 0)
        {
            //重复打开窗口 显示参与活动界面
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(openWin, reWindowsType, false);
        }

        // A positive flag closes the return window and broadcasts NavToTargetNPC with [flag,
        // type]. The type is 4 for recommend and 5 otherwise; for example, reverseType 1 with flag
        // 7 sends [7, 4]. Only the recommend path stores the joined live-ness model.
        if (flag > 0)
        {
            //关闭优品推荐界面
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(reWinType);
            if (reverseType == 1)
            {
                HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().m_currentJoinLiveNessModel = HKSingletonMonoBehaviour<HKLiveNessDataManager>.GetInstance().GetLiveNessModelById(activeId);
            }
            int type1 = reverseType == 1 ? 4 : 5;
            int[] actives = new int[] { flag, type1 };
            //激活新手7日引导
            getInstance().broadcastEvent((int)panelBaseEventType.NavToTargetNPC, actives);
        }
    }

    /// <summary>
    /// 基础副本界面是否解锁精英副本的切换
    /// </summary>
    /// <param name="_object">Object.</param>
    public void ShowTitleByChapterId(object _object)
    {
        // Acts only while the world map is active. A null argument sets the title with 0;
        // otherwise _obj must be a boxed int instance id.
        GameObject tempGameObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.WorldMap, false);
        if (tempGameObject == null || !tempGameObject.activeSelf)
        {
            return;
        }
        HKWorldWindowManager tempWindow = tempGameObject.GetComponent<HKWorldWindowManager>();
        if (tempWindow == null)
        {
            return;
        }
        HKChapterWindowManager tempWindowManager = tempWindow.m_chapterWindowManager;
        HKTitleItemInstance tempHKTitleItemInstance = tempWindowManager.m_titleItemInstanceObject.GetComponent<HKTitleItemInstance>();
        if (_object == null)
        {
            tempHKTitleItemInstance.SetData(0);
        }
        else
        {
            int instanceId = (int)_object;
            tempHKTitleItemInstance.SetData(instanceId);
        }
    }

    /// <summary>
    /// 刷新副本详情界面的最好通关
    /// </summary>
    /// <param name="_object">Object.</param>
    public void RefreshInstanceBestPass(object _object)
    {
        // The instance describe window must be active. The world map is then updated even if it is
        // hidden, as long as it exists.
        GameObject tempGameObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.Instance_DefaultDiscribe, false);
        if (tempGameObject == null || !tempGameObject.activeSelf)
        {
            return;
        }
        HKIntanceDescribe tempWindow = tempGameObject.GetComponent<HKIntanceDescribe>();
        if (tempWindow == null)
        {
            return;
        }
        tempWindow.RefreshBestPass();
        // 更新副本进度界面是不是最佳通关了
        GameObject tempWorldWindowGameObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.WorldMap, false);
        if (tempWorldWindowGameObject == null)
        {
            return;
        }
        HKChapterWindowManager tempWindowManager = tempWorldWindowGameObject.GetComponent<HKWorldWindowManager>().m_chapterWindowManager;
        if (tempWindowManager == null)
        {
            return;
        }
        // Searches the chapter's instance items for the one whose id matches the stored best pass.
        // Only the first match updates its league icon.
        if (HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().m_InstanceBastPass != null)
        {
            foreach (HKInstanceItem item in tempWindowManager.m_instanceDic.Values)
            {
                if (item.m_instanceID == HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().m_InstanceBastPass.m_instanceId)
                {
                    item.UpdateLeagueIcon();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Callback for the diamond dialog. A true result re-enables the main camera, closes every
    /// window, opens the city UI and requests recharge info. A false result broadcasts event 1117
    /// with payload 1.
    /// </summary>
    private void DiamondMissing(bool result, object param)
    {
        if (result)
        {
            Camera camera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().GetComponent<Camera>();
            camera.enabled = true;
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenCityMainUI(0f);
            HKRequestManager.getInstance().reqRechargeInfo();
        }
        else
        {
            //显示钻石不足窗口 
            getInstance().broadcastEvent(1117, 1);
        }
    }

    /// <summary>
    /// 展示任务目标窗口奖励领取红点
    /// </summary>
    /// <param name="_object">Object.</param>
    private void ShowTaskTargetRewards(object _object)
    {
        // The task target window must exist but need not be active. _obj is a boxed int, and only
        // state 1 refreshes it.
        GameObject taskTargetWinvoid = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.Task_TargetWindow, false);
        if (taskTargetWinvoid == null)
        {
            return;
        }
        int state = (int)_object;
        if (state == 1)
        {
            HKTaskTargetWindow taskTargetWin = taskTargetWinvoid.GetComponent<HKTaskTargetWindow>();
            taskTargetWin.SetData();
        }
    }

    /// <summary>
    /// 刷新任务目标窗口
    /// </summary>
    /// <param name="_object">Object.</param>
    private void RefreshTaskTargetWindow(object _object)
    {
        // Two independent updates. First, an active menu window gets its function buttons and
        // task-target button text: Translate_76 when a reward can be claimed, else Translate_75,
        // plus the short target description.
        GameObject mainWindowGameObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MenuWindow, false);
        if (mainWindowGameObject != null && mainWindowGameObject.activeSelf)
        {
            HKMenuWindow tempWindow = mainWindowGameObject.GetComponent<HKMenuWindow>();
            tempWindow.ShowFunctionButton();
            HKMenuButtonControl tempMenuButtonControl = tempWindow.m_taskTargetBtn;
            tempMenuButtonControl.m_taskType.text = HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_canGetReward ? HKI18NDefine.Translate_76 : HKI18NDefine.Translate_75;
            tempMenuButtonControl.m_taskTargetLabel.text = HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_simplerTargetDes;
        }

        GameObject taskTargetWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.Task_TargetWindow, false);

        if (taskTargetWindow != null && taskTargetWindow.activeSelf)
        {

            // While task targets are to be shown, an active target window is refreshed; otherwise
            // it is closed.
            if (HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_showTaskTarget)
            {
                HKTaskTargetWindow hKTaskTargetWindow = taskTargetWindow.GetComponent<HKTaskTargetWindow>();
                hKTaskTargetWindow.SetData();
            }
            else
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.Task_TargetWindow);
            }
        }
    }



}
