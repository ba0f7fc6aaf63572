/*
 * Runs the main-city HUD and three small windows it opens, all built on NGUI widgets.
 * HKCityMainWindowLayer slides its left and right columns in when opened and keeps click_mask and
 * isTweening set until the right column's tween ends. It also lays out the branch, daily and guide
 * task shortcuts, and its buttons open chat, friends, stronger and task windows or broadcast
 * events. HKHeroDetailedInfoWindow hosts the equip window and places the hero's name and level
 * labels. HKLockTargetMenuWindow shows a per-player action menu near the pointer, built from
 * HKLockTargetItem children that report clicks back to it, while HKMenuButtonTipsLayer pops a tip
 * beside a button and shrinks it away after two seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Main-city HUD window. It is a guide component, so the guide system can query it through
/// GuideShowMask and the interface methods at the bottom.
/// </summary>
public class HKCityMainWindowLayer : HKUIWindowBase, HKGuideCommpant
{
    /// <summary>
    /// Set in Awake and read only by the static GuideShowMask, so the guide code can reach the
    /// last-awakened layer without holding a reference to it.
    /// </summary>
    private static HKCityMainWindowLayer _instance;

    #region 编辑器关联

    public Transform LockTargetMenuContainer;
    public GameObject m_bottomObject;               ///底部移动的界面
    public UIButton m_chatButton;                   //聊天按钮
    public HKMenuButtonControl m_friendsListBtn;    //好友按钮
    public HKSocialTipManager tipManager;           // 聊天提示管理器
    public GameObject m_worldMapButton;             //世界地图按钮
    public HKMenuButtonControl m_moreStrongButton;  //更强按钮
    public GameObject m_leftObjects;                //左侧一整排移动的物品   
    public GameObject m_rightObjects;               //右侧一整排移动的物品
    public GameObject m_openMainTaskListButton;     //支线任务列表打开按钮
    public GameObject m_quickTaskOfBranchObject;    //引导入口 - 支线
    public GameObject m_quickTaskOfGuideObject;     //引导入口 - 新手引导
    public GameObject m_quickTaskOfDailyObject;     //引导入口 - 每日副本
    public UISprite m_taskBranchRedPoint;           //支线任务提示
    public UISprite m_taskDailyRedPoint;            //每日副本提示
    public UISprite m_taskGuideRedPoint;            //引导任务提示

    public ParticleSystem m_roundEffect;            //城镇特效

    public UIGrid m_activeBar;                      //活动按钮条

    public GameObject click_mask;                       //触发遮罩
    #endregion

    /// <summary>
    /// True from the start of the slide-in in OnOpen until the right column's tween finishes. While
    /// it is true, GuideShowMask reports false.
    /// </summary>
    public bool isTweening;

    #region 初始化

    /// <summary>
    /// Wires every button before the window is first shown. The SetMenuState call made right after
    /// each menu button's Init is followed by a Check call that sets the state again. That second
    /// call also counts modules still waiting in waitShowEffectList, so the Check result is the one
    /// that stands.
    /// </summary>
    private void Awake()
    {
        isTweening = false;
        _instance = this;

        // The mask starts hidden and is shown only during the OnOpen slide-in.
        click_mask.SetActive(false);

        EventDelegate.Add(m_chatButton.onClick, OpenChatWindow);

        m_friendsListBtn.Init();
        m_friendsListBtn.onMenuBtnClick = OpenFriendListWindow;
        m_friendsListBtn.SetMenuState(HKModuleOpenDataManager.GetInstance().IsOpen(HKModuleDefine.moduleType.FriendsLists));
        CheckFriendBtnState();

        m_moreStrongButton.Init();
        m_moreStrongButton.onMenuBtnClick = OpenMoreStrongWindow;
        m_moreStrongButton.SetMenuState(HKModuleOpenDataManager.GetInstance().IsOpen(HKModuleDefine.moduleType.MoreStrong));
        CheckMoreStrongBtnState();

        UIEventListener.Get(m_openMainTaskListButton.gameObject).onClick += OpenTaskList;
        UIEventListener.Get(m_worldMapButton).onClick += OpenWorldMap;

        // The tip manager's object is shown or hidden by whether the Chat module is open, so a
        // locked chat leaves no tip visible.
        tipManager.CheckMsgTipData();

        tipManager.gameObject.SetActive(HKModuleOpenDataManager.GetInstance().IsOpen(HKModuleDefine.moduleType.Chat));

        CheckFriendTip();
    }

    /// <summary>
    /// Registers with the guide manager under the type's full name, which is the same string
    /// GetInstanceName returns. It also hands the town particle effect to the city manager.
    /// </summary>
    public void Start()
    {
        HKGuideManager.GetInstance().Register(this, gameObject, GetType().FullName);
        HKCityMainManager.GetInstance().AddCityMainPar(m_roundEffect);
    }

    #endregion

    #region 引导需要
    /// <summary>
    /// Lets guide steps show their mask only once this layer exists, is active in the hierarchy and
    /// has finished sliding in. A destroyed or never-awakened instance yields false.
    /// </summary>
    public static bool GuideShowMask()
    {
        if (_instance != null && _instance.gameObject.activeInHierarchy && !_instance.isTweening)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region 主界面中任务相关

    /// <summary>
    /// 更新支线任务，每日副本，引导任务按钮状态
    /// </summary>
    public void UpdateTaskButtonsState()
    {
        // Each shortcut is driven by whether its manager returns a first task. A null result hides
        // that shortcut.
        HKTaskViewData _branchTaskData = HKTaskManager.GetInstance().GetFirstBranchTaskData();
        HKTaskViewData _dailyTaskData = HKTaskDailyDataManager.GetInstance().GetFirstTaskDailyData(true);

        bool _showBranch = true;
        bool _showDaily = true;
        // The two layout slots are fixed local positions. The top slot goes to the branch button,
        // and to the daily button when there is no branch task.
        Vector3 _topSlot = new Vector3(511, 83, 0);
        Vector3 _secondSlot = new Vector3(514, -31, 0);
        Vector3 _hiddenPos = new Vector3(2000, 0, 0);   //不展示时，x坐标设为2000，以避免经过y轴折射时看到
        Vector3 _branchPos = _topSlot;
        Vector3 _dailyPos = _secondSlot;

        // With no branch task, the daily button moves up into the branch slot (_topSlot), so the column
        // never leaves a gap at the top.
        if (_branchTaskData == null)
        {
            _branchPos = _hiddenPos;
            _dailyPos = _topSlot;
            _showBranch = false;
        }

        // Setting _secondSlot before copying it into _dailyPos means a missing daily task always parks the daily
        // button off-screen, even if the branch step had moved it to _topSlot.
        if (_dailyTaskData == null)
        {
            _secondSlot = _hiddenPos;
            _dailyPos = _secondSlot;
            _showDaily = false;
        }

        // Worked cases: with both tasks, branch sits at (511,83) and daily at (514,-31). With no
        // branch task, branch goes to 2000 and daily to (511,83). With neither, both sit at x 2000
        // and are also deactivated.
        m_quickTaskOfBranchObject.transform.localPosition = _branchPos;
        m_quickTaskOfDailyObject.transform.localPosition = _dailyPos;

        m_quickTaskOfBranchObject.gameObject.SetActive(_showBranch);
        m_quickTaskOfDailyObject.gameObject.SetActive(_showDaily);

        // Guide shortcut rule: it shows while the novice guide is unfinished. After that it shows
        // only below level 50, so level 49 keeps it and level 50 hides it.
        int _level = (int)HKSpriteManager.GetInstance().Hero.Data.level;
        if (!HKTaskNoviceDataManager.GetInstance().m_finishAllGuide)
        {
            m_quickTaskOfGuideObject.gameObject.SetActive(true);
        }
        else
        {
            if (_level >= 50)
            {
                m_quickTaskOfGuideObject.gameObject.SetActive(false);
            }
            else
            {
                m_quickTaskOfGuideObject.gameObject.SetActive(true);
            }
        }

        // Other listeners re-read the city buttons after this event, so it is sent only after all
        // three shortcuts have their final position and visibility.
        HKEventSystem.getInstance().broadcastEvent(HKEventEnumerator.type.CityButtonsStateChanged, null);
    }

    #endregion

    #region 界面开关

    /// <summary>
    /// Each open raises the mask, sets isTweening, and tweens the left column to x 520 and the
    /// right column to x -566 from the origin. Both tweens use the same duration. The task
    /// shortcuts are laid out again at the end.
    /// </summary>
    public override void OnOpen()
    {
        base.OnOpen();

        // The mask-image event carries the integer 4 as its argument.
        HKEventSystem.getInstance().broadcastEvent(HKEventEnumerator.type.ShowMaskImage, 4);

        tipManager.ShowDotTip();

        isTweening = true;
        click_mask.SetActive(true);

        TweenPosition tween1 = TweenPosition.Begin(m_leftObjects, HKUIDefine.tweenDuration_CityMain, new Vector3(520, 0, 0));
        tween1.from = Vector3.zero;

        TweenPosition tween2 = TweenPosition.Begin(m_rightObjects, HKUIDefine.tweenDuration_CityMain, new Vector3(-566, 0, 0));
        tween2.from = Vector3.zero;
        // Only the right column's tween has a finish handler, so the end of that tween alone
        // clears the mask. The final true makes the handler one-shot, so repeated opens never
        // stack copies of it on the tween.
        EventDelegate.Add(tween2.onFinished, OnTweenShowFinished, true);

        // After the same duration as the tweens, the nearest parent UIPanel is refreshed. When no
        // parent panel is found, nothing happens.
        vp_Timer.In(HKUIDefine.tweenDuration_CityMain, () =>
        {
            var _p = NGUITools.FindInParents<UIPanel>(gameObject);
            if (_p != null)
            {
                _p.Refresh();
            }

        });
        UpdateTaskButtonsState();
    }

    /// <summary>
    /// Ends the slide-in: GuideShowMask can return true again, this window's own panel is
    /// invalidated so its widgets redraw at their new positions, and clicks are no longer covered
    /// by the mask.
    /// </summary>
    private void OnTweenShowFinished()
    {
        isTweening = false;
        GetComponent<UIPanel>().Invalidate(true);
        click_mask.SetActive(false);
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    #endregion

    #region 界面按钮功能

    /// <summary>
    /// The button counts as available when the module is open or when it is still queued in
    /// waitShowEffectList for its unlock effect. Either condition is enough.
    /// </summary>
    public void CheckFriendBtnState()
    {
        m_friendsListBtn.SetMenuState(HKModuleOpenDataManager.GetInstance().IsOpen(HKModuleDefine.moduleType.FriendsLists) || HKModuleOpenDataManager.GetInstance().waitShowEffectList.Contains(HKModuleDefine.moduleType.FriendsLists));
    }
    public void CheckMoreStrongBtnState()
    {
        m_moreStrongButton.SetMenuState(HKModuleOpenDataManager.GetInstance().IsOpen(HKModuleDefine.moduleType.MoreStrong) || HKModuleOpenDataManager.GetInstance().waitShowEffectList.Contains(HKModuleDefine.moduleType.MoreStrong));
    }

    /// <summary>
    /// 打开世界地图
    /// </summary>
    private void OpenWorldMap(GameObject _object)
    {

        // The world map window is fetched first so that its chapter manager can be set up before
        // the To_Next_Vs event is broadcast.
        GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.WorldMap, true);
        HKChapterWindowManager _chapterWindowManager = go.GetComponent<HKWorldWindowManager>().m_chapterWindowManager;
        HKApplicationDefine.OpenWorldMapByButton = true;

        // A positive LastTimeDifficulty restores the previous session: a value of 2 selects the
        // difficulty flagged true, any other positive value selects false, and the last chapter id
        // is reused. A value of zero or below falls back to false and the newest unlocked default
        // chapter.
        if (HKApplicationDefine.LastTimeDifficulty > 0)
        {
            bool _isF2 = HKApplicationDefine.LastTimeDifficulty == 2;

            _chapterWindowManager.SelectDifficulty(_isF2);
            //打開地图战役界面的时候设定进入战斗时的战役Id和过关卡Id
            HKApplicationDefine.CurrentChapterId = HKApplicationDefine.LastTimeChapterId;
        }
        else
        {
            _chapterWindowManager.SelectDifficulty(false);
            HKApplicationDefine.CurrentChapterId = HKChapterDataManager.GetInstance().NewestUnlockDefaultChapterId();
        }

        HKEventSystem.getInstance().broadcastEvent(HKEventEnumerator.type.To_Next_Vs, HKModuleDefine.moduleType.worldMap);
    }

    /// <summary>
    /// Broadcasts the same To_Next_Vs event as the world map button, but with the MoreStrong module
    /// as its argument.
    /// </summary>
    private void OpenMoreStrong(GameObject _object)
    {
        HKEventSystem.getInstance().broadcastEvent(HKEventEnumerator.type.To_Next_Vs, HKModuleDefine.moduleType.MoreStrong);
    }

    /// <summary>
    /// 开起聊天界面
    /// </summary>
    private void OpenChatWindow()
    {
        // Every open handler below returns at once while HKCityMainManager.safeLocl is set, and
        // then also returns if its module is not open.
        if (HKCityMainManager.safeLocl)
        {
            return;
        }
        if (!HKModuleOpenDataManager.GetInstance().IsOpen(HKModuleDefine.moduleType.Chat, true))
        {
            return;
        }
        // The returned window is not used further.
        HKChatWindow _chatWindow = HKUIManager.GetInstance().OpenWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow);
    }

    /// <summary>
    /// 开起好友列表界面
    /// </summary>
    /// <param name="menuBtn"></param>
    private void OpenFriendListWindow(HKMenuButtonControl menuBtn)
    {
        if (HKCityMainManager.safeLocl)
        {
            return;
        }
        if (!HKModuleOpenDataManager.GetInstance().IsOpen(HKModuleDefine.moduleType.FriendsLists, true))
        {
            return;
        }
        HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.FriendsListsWindow);
    }

    /// <summary>
    /// The friend button's tip shows only when makingFriendTipList has at least one entry.
    /// </summary>
    public void CheckFriendTip()
    {
        m_friendsListBtn.ShowTip(HKFriendsListDataManager.GetInstance().makingFriendTipList.Count > 0);
    }

    /// <summary>
    /// 开起更强界面
    /// </summary>
    /// <param name="menuBtn"></param>
    private void OpenMoreStrongWindow(HKMenuButtonControl menuBtn)
    {
        if (HKCityMainManager.safeLocl)
        {
            return;
        }
        if (!HKModuleOpenDataManager.GetInstance().IsOpen(HKModuleDefine.moduleType.MoreStrong, true))
        {
            return;
        }

        HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.MoreStrong);
    }

    /// <summary>
    /// 打开任务列表
    /// </summary>
    /// <param name="_buttonObject"></param>
    private void OpenTaskList(GameObject _buttonObject)
    {
        if (HKCityMainManager.safeLocl)
        {
            return;
        }
        // The clicked object's name is passed on with the event, so listeners can tell which
        // button asked for the list.
        HKEventSystem.getInstance().broadcastEvent(HKEventEnumerator.type.OpenTaskListWindow, _buttonObject.transform.name);
    }

    #endregion

    /// <summary>
    /// 关闭聊天界面
    /// </summary>
    public void CloseChatWindow()
    {
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.ChatWindow);
    }

    /// <summary>
    /// 进入群英座
    /// </summary>
    public void EnterQueRomit()
    {
        HKRequestManager.getInstance().reqQueRomitCityInfo();
    }

    /// <summary>
    /// 进出主城播放任务条动画的时候，显示或者隐藏
    /// </summary>
    public void ShowCityFunctionUI(bool isSlow)
    {
        if (isSlow)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TaskProgressWindow);
            HKAudio.Play("Sound_UI_Window_Open", 1f);
        }
        else
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskProgressWindow);
            HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().OpenTaskProgressWindow();
            HKAudio.Play("Sound_UI_Button_Cancel", 1f);
        }
    }


    #region 接口

    /// <summary>
    /// Left empty: this layer takes no action on guide progress.
    /// </summary>
    public void GuideProgress(HKGuideBaseData _baseData)
    {
    }

    public void GuideClear()
    {
        HKDebug.Log("引导完毕，处理后续事件");
    }

    public string GetInstanceName()
    {
        return GetType().FullName;
    }
    #endregion
}



/// <summary>
/// Character detail window. Opening it docks the equip window on its right side and lays out the
/// hero name and level labels. close() puts those labels back where Awake found them.
/// </summary>
public class HKHeroDetailedInfoWindow : HKUIWindowBase, HKGuideCommpant
{
    public GameObject left;         //左边
    public GameObject right;        //右边

    /// <summary>
    /// 角色头像那里的名字，公会还有团队等级Label
    /// </summary>
    public Vector3 hero_namePostion;
    public Vector3 hero_levelPostion;
    public UILabel hero_name;
    public UILabel hero_level;
    public UILabel titleLabel;              //称谓，修行，包括真爱哥哥等

    private void Awake()
    {
        // The label positions are cached once, because OnOpen moves the level label and close()
        // needs the original spots to restore.
        hero_namePostion = hero_name.transform.localPosition;
        hero_levelPostion = hero_level.transform.localPosition;
    }

    public override void OnOpen()
    {
        // Item tip windows are closed before the equip window opens. The equip event is also
        // broadcast before that window is opened.
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.EquIpItemTipsWindow);
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.CommonItemTipsWindow);
        HKEventSystem.getInstance().broadcastEvent(HKEventEnumerator.type.OpenEquipWindow, HKPackDefine.Style.Equip);
        HKEquipWindow _window = HKUIManager.GetInstance().OpenWindow<HKEquipWindow>(HKUIDefine.WindowType.EquipWindow);
        _window.ShowNormalUI();
        // The equip window is re-parented under the right-hand container and placed at its origin,
        // so it shows inside this window.
        _window.transform.parent = right.transform;
        _window.transform.localPosition = Vector3.zero;

        hero_name.text = HKSpriteManager.GetInstance().Hero.Data.m_name_i18n;
        hero_level.text = "Lv." + HKSpriteManager.GetInstance().Hero.Data.level;

        // The level label's x is the name label's x plus half the name width plus 10. For example,
        // a name at x 0 with width 120 puts the level at x 70. Its y is unchanged.
        float _x = hero_name.transform.localPosition.x + (hero_name.width * 0.5f) + 10;
        hero_level.transform.localPosition = new Vector3(_x, hero_level.transform.localPosition.y, 0);
    }

    private void Start()
    {
        HKGuideManager.GetInstance().Register(this, gameObject, GetType().FullName);
    }

    /// <summary>
    /// The label is optional; when it is unassigned, the call does nothing.
    /// </summary>
    public void ChangeTitleLabel(string _title)
    {
        if (titleLabel != null)
        {
            titleLabel.text = _title;
        }
    }

    /// <summary>
    /// Labels are reset before the windows close. Then the wing call is made on the hero's
    /// transform with -1 and false, and the hero's equipment effects are refreshed with two null
    /// arguments.
    /// </summary>
    public void close()
    {
        hero_name.gameObject.transform.localPosition = hero_namePostion;
        hero_level.gameObject.transform.localPosition = hero_levelPostion;

        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.FashionEquipWindow);
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.HeroDetailedInfoWindow);

        HKPlayerL.WingShowOrHide(HKSpriteManager.GetInstance().Hero.transform, -1, false);

        HKSpriteManager.GetInstance().Hero.RefershEquipmentFX(null, null);
    }


    #region 接口

    /// <summary>
    /// Only the first guide step (sequence 1) is logged; a null step or any other step does
    /// nothing.
    /// </summary>
    public void GuideProgress(HKGuideBaseData _baseData)
    {
        if (_baseData != null && _baseData.sequence == 1)
        {
            HKDebug.LogOrange("引导第一步。。。。");
        }
    }

    public void GuideClear()
    {
        HKDebug.Log("引导完毕，处理后续事件");
    }

    public string GetInstanceName()
    {
        return GetType().FullName;
    }
    #endregion
}


/// <summary>
/// One entry in the lock-target menu. Its actionType decides which action the menu performs when it
/// is clicked.
/// </summary>
public class HKLockTargetItem :MonoBehaviour
{
    /// <summary>
    /// The owning menu assigns this callback in its Awake. The item passes itself, so a single
    /// handler can serve every item.
    /// </summary>
    public delegate void OnItemClickDelegate(HKLockTargetItem _item);
    public OnItemClickDelegate onItemClick;
    public LockTargetMenuAction actionType;
    public UILabel lookLabel;


    #region Public

    void Awake()
    {
    }

    /// <summary>
    /// Only the label of the look action changes: Assassin targets get the feminine pronoun and
    /// every other job gets the masculine one.
    /// </summary>
    public void SetJob(HKSpriteDefine.HKPlayerState _state)
    {
        if (_state == HKSpriteDefine.HKPlayerState.Assassin)
        {
            lookLabel.text = "研究她";
        }
        else
        {
            lookLabel.text = "研究他";
        }
    }

    #endregion



    #region Private And Protected

    /// <summary>
    /// NGUI calls OnClick on the object whose collider was clicked. When no callback is assigned,
    /// the click is ignored.
    /// </summary>
    void OnClick()
    {
        if (onItemClick != null)
            onItemClick(this);
    }

    #endregion
}

/// <summary>
/// Context menu for another player. SetData filters the allowed actions, shows the matching items
/// and places the menu near the pointer. OnItemClick then closes the menu and runs the chosen
/// action.
/// </summary>
public class HKLockTargetMenuWindow : HKUIWindowBase
{

    public Transform offset;
    public GameObject maskBg;
    public UIGrid item_grid;
    public UISprite contentBg;
    public List<UISprite> lineSpList;

    /// <summary>
    /// Built once in Awake from the children, so items added later are never wired.
    /// </summary>
    private List<HKLockTargetItem> itemList;
    private List<LockTargetMenuAction> actList;
    private HKFriendVo playerVo;
    private Vector3 targetPos;
    /// <summary>
    /// The windows the menu was opened from. A private chat closes them and asks the UI manager to
    /// reopen them along with the chat window.
    /// </summary>
    private List<HKUIDefine.WindowType> sourceWin;

    #region 初始化

    private void Awake()
    {
        // Every item found under this object, including inactive ones that SetData may show later,
        // gets the same click handler.
        itemList = NGUITools.FindInChildren<HKLockTargetItem>(gameObject);
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].onItemClick = OnItemClick;
        }

        // A click on the backdrop closes the menu without running any action.
        UIEventListener.Get(maskBg).onClick = OnMaskClick;
    }

    #endregion

    #region 界面开关
    public override void OnOpen()
    {
        base.OnOpen();

    }

    public override void OnClose()
    {
        base.OnClose();
    }

    #endregion

    #region 初始化界面信息

    /// <summary>
    /// 初始化信息
    /// </summary>
    public void SetData(Transform _parent, HKFriendVo _vo, List<LockTargetMenuAction> _actList , List<HKUIDefine.WindowType> _sourceWin)
    {
        // A locked LockTarget module closes the menu straight away, so no data is stored.
        if (!HKModuleOpenDataManager.GetInstance().IsOpen(HKModuleDefine.moduleType.LockTarget))
        {
            HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.LockTargetMenuWindow);
            return;
        }
        playerVo = _vo;
        actList = _actList;

        // For a blocked player, only the look and add-friend actions stay. The list passed in is
        // edited in place. After RemoveAt, i steps back so that the next entry is not skipped. For
        // example, [LookTarget, SendMsg, Duel] ends as [LookTarget].
        if (HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().Exist_Forbidden(_vo.player_id))
        {
            for (int i = 0; i < actList.Count; i++)
            {
                if (actList[i] == LockTargetMenuAction.LookTarget || actList[i] == LockTargetMenuAction.MakingFriend)
                {
                    continue;
                }
                actList.RemoveAt(i);
                i--;
            }
        }

        // With no action left, the menu closes instead of showing an empty frame.
        if (actList.Count == 0)
        {
            HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.LockTargetMenuWindow);
            return;
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            HKLockTargetItem _item = itemList[i];
            if (_item.actionType == LockTargetMenuAction.LookTarget)
            {
                _item.SetJob(playerVo.player_job);
            }
            // An item is shown only when its action is in the list. Items are laid out in
            // hierarchy order, not in list order.
            _item.gameObject.SetActive(actList.Contains(_item.actionType));
        }

        UnityEngine.Camera _camera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraByLayer("UI");
        // The anchor point is the current pointer position, converted through the UI camera, so
        // the menu opens where the click happened.
        Vector3 _point = _camera.camera.ScreenToWorldPoint(Input.mousePosition);

        sourceWin = _sourceWin;

        // The menu is re-parented and centred before Realign, which then moves only the inner
        // offset transform.
        this.transform.parent = _parent;
        gameObject.transform.localPosition = Vector3.zero;

        targetPos = _point;
        Realign();
    }

    /// <summary>
    /// 根据button的数量，对按键重新排序
    /// </summary>
    private void Realign()
    {
        // The background height is the cell height times the number of actions, plus 30, rounded
        // up. For example, a cell height of 60 with 3 actions gives 210.
        contentBg.height = Mathf.CeilToInt(item_grid.cellHeight * actList.Count + 30);

        // Separators go between items, so there is one fewer separator than there are actions.
        // Each one sits half a cell below the top of its row, so with a cell height of 60 the
        // lines fall at y -30 and y -90. Any spare separators are disabled.
        int _count = actList.Count - 1;
        float _lineY = item_grid.cellHeight * 0.5f;
        for (int i = 0; i < lineSpList.Count; i++)
        {
            if (i < _count)
            {
                lineSpList[i].enabled = true;
                lineSpList[i].transform.localPosition = new Vector3(0, (i * item_grid.cellHeight + _lineY) * -1, 0);
            }
            else
            {
                lineSpList[i].enabled = false;
            }
        }

        item_grid.repositionNow = true;

        // The world position is set first and then read back as a local position, so the edge
        // checks below work in this window's local units.
        offset.transform.position = new Vector3(targetPos.x, targetPos.y, 0);
        Vector3 _localPos = offset.transform.localPosition;

        float _botY = Screen.height * 0.5f;
        float _leftX = Screen.width * 0.5f;

        float _y = _localPos.y;
        float _x = _localPos.x;

        // A menu below the centre whose bottom would pass half the screen height is pulled up. For
        // example, with a screen height of 720, a local y of -300 and a height of 210, the bottom
        // reaches 510, which is more than 360, so y becomes -150.
        if (Mathf.Abs(_localPos.y) + contentBg.height > _botY && _localPos.y < 0)
        {
            _y = (_botY - contentBg.height) * -1;
        }

        // In the same way, a menu right of the centre whose width would pass half the screen width
        // is shifted left, so that its right edge meets that bound.
        if (Mathf.Abs(_localPos.x) + contentBg.width > _leftX && _localPos.x > 0)
        {
            _x = _leftX - contentBg.width;
        }
        offset.transform.localPosition = new Vector3(_x, _y, 0);
    }

    #endregion

    #region 按钮功能实现
    /// <summary>
    /// The menu closes before any action runs, so any dialog or window opened below appears without
    /// the menu. Each request that takes a list gets this single-id list.
    /// </summary>
    private void OnItemClick(HKLockTargetItem _item)
    {
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.LockTargetMenuWindow);

        List<int> ids = new List<int>();
        ids.Add(playerVo.player_id);

        switch (_item.actionType)
        {
            case LockTargetMenuAction.LookTarget:
                HKRequestManager.getInstance().reqOtherHeroInfoData(playerVo.player_id, 0);
                break;
            case LockTargetMenuAction.MakingFriend:
                // Adding a friend is refused once the friend count reaches social_friend_limit.
                if (HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().friendsDict.Count >= HKGameParam.social_friend_limit)
                {
                    HKMsgTipsTools.GetInstance().sendRoleMsg("您的好友数量已达上限，无法继续添加");
                    return;
                }

                if (HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().Exist_Forbidden(playerVo.player_id))
                {
                    // For a blocked player, a confirmation dialog is shown first. Only after a yes
                    // is the block removed and the friend request sent.
                    HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(delegate(bool result, object obj)
                    {
                        if (result)
                        {
                            HKRequestManager.getInstance().ReqDeleteForbiddenById(playerVo.player_id);
                            HKRequestManager.getInstance().ReqMakingFriendByID(ids);
                        }
                    }, "该玩家已存在于您的屏蔽列表中，是否取消屏蔽并发送好友申请？");
                    return;
                }
                HKRequestManager.getInstance().ReqMakingFriendByID(ids);
                break;
            case LockTargetMenuAction.DeleteFriend:
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(DeleteConfirm, "是否将该玩家从彼此的好友列表中删除?");
                break;
            case LockTargetMenuAction.SendMsg:
                if (HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().Exist_Forbidden(playerVo.player_id))
                {
                    HKMsgTipsTools.GetInstance().sendRoleMsg("该玩家已存在于您的屏蔽列表中，无法私聊。");
                    return;
                }

                HKContactsData _vo;
                // An existing private-chat contact opens the chat anchored on that player. For any
                // other player, a contact is added on the server instead.
                if (HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().privateChatData.TryGetValue(playerVo.player_id, out _vo))
                {
                    if (sourceWin != null && sourceWin.Count > 0)
                    {
                        // Every source window except the chat window itself is closed and then
                        // registered to reopen with the chat window.
                        for (int i = 0; i < sourceWin.Count; i++)
                        {
                            if (sourceWin[i] != HKUIDefine.WindowType.ChatWindow)
                            {
                                HKUIManager.GetInstance().CloseWindow(sourceWin[i]);

                            }
                        }
                        HKUIManager.GetInstance().AddReopenWindow(HKUIDefine.WindowType.ChatWindow, sourceWin);
                    }

                    HKChatWindow _window = HKUIManager.GetInstance().OpenWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow);
                    if (_window != null)
                    {
                        _window.contactsUI.AnchorPlayer(playerVo.player_id);
                    }
                }
                else
                {
                    HKRequestManager.getInstance().AddLinkMan(playerVo.player_id);
                }
                break;
            case LockTargetMenuAction.GuildInvite:
                Table_ModuleOpenModel _module = HKModuleOpenManager.GetInstance().GetModuleOpenDataByModuleId(HKModuleDefine.moduleType.Group);
                // The level check runs only when the guild module has unlock data. Without that
                // data, the invite is sent with no check.
                if (_module != null)
                {
                    if (playerVo.player_level < _module.unlock_level)
                    {
                        HKMsgTipsTools.GetInstance().sendRoleMsg(string.Format("该玩家未达到{0}级，无法加入公会。", _module.unlock_level));
                        return;
                    }
                }
                HKRequestManager.getInstance().GuildInvite(playerVo.player_id);
                break;
            case LockTargetMenuAction.Duel:
                HKJingJiChang1V1Manager.GetInstance().InvitaionOtherPlayer(playerVo.player_id);
                break;
            case LockTargetMenuAction.Forbidden:
                // Blocking is refused for a player who is already blocked or once forbiddenDict
                // reaches social_blacklist_limit. Only after both checks pass is the confirmation
                // dialog shown.
                if (HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().Exist_Forbidden(playerVo.player_id))
                {
                    HKMsgTipsTools.GetInstance().sendRoleMsg("该玩家已存在于您的屏蔽列表中，无需重复屏蔽。");
                    return;
                }

                if (HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().forbiddenDict.Count >= HKGameParam.social_blacklist_limit)
                {
                    HKMsgTipsTools.GetInstance().sendRoleMsg("屏蔽数量已达上限，无法继续屏蔽");
                    return;
                }

                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(ForbiddenConfirm, "是否将该玩家加入屏蔽列表?");
                break;
            case LockTargetMenuAction.DeleteContact:
                HKRequestManager.getInstance().DeleteLinkMan(playerVo.player_id);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Confirmation callbacks act only on a yes result, and they read playerVo at the moment the
    /// dialog is answered.
    /// </summary>
    private void DeleteConfirm(bool _result, object _obj)
    {
        if (_result)
        {
            List<int> ids = new List<int>();
            ids.Add(playerVo.player_id);
            HKRequestManager.getInstance().ReqDeleteFriendById(ids);
        }
    }

    private void ForbiddenConfirm(bool _result, object _obj)
    {
        if (_result)
        {
            List<int> ids = new List<int>();
            ids.Add(playerVo.player_id);
            HKRequestManager.getInstance().ReqForbiddenById(ids);
        }
    }

    private void OnMaskClick(GameObject go)
    {
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.LockTargetMenuWindow);
     }
    #endregion

}


/// <summary>
/// Tip bubble for city menu buttons. It pops out from a button with a scale tween, points its arrow
/// toward that button and shrinks back after two seconds.
/// </summary>
public class HKMenuButtonTipsLayer : MonoBehaviour
{
    /// <summary>提示的标题描述</summary>
    public UILabel m_desLabel;
    /// <summary>从左往右提示的标记</summary>
    public UISprite m_arrow_left;
    /// <summary>从右往左提示的标记</summary>
    public UISprite m_arrow_right;
    /// <summary>从下往上提示的标记</summary>
    public UISprite m_arrow_bottom;
    /// <summary>从上往下提示的标记</summary>
    public UISprite m_arrow_top;
    /// <summary>提示的背景</summary>
    public UISprite m_backGroundSprite;
    /// <summary>提示的前置（标记）</summary>
    public UISprite m_markSprite;

    /// <summary>
    /// Handle of the pending auto-hide timer. A new tip cancels the old timer so that an earlier
    /// hide cannot close the newer tip.
    /// </summary>
    private vp_Timer.Handle hideObjTimeHandle = null;
    /// <summary>动画播放的持续时间</summary>
    private float m_actionTime = 0.5f;

    /// <summary>
    /// 显示TIPS层
    /// </summary>
    public void ShowTips(GameObject tempParentGameObject, GameObject tempGameObject, HKMenuButtonTipsManager.TipsDirection tipsDirection, string _des)
    {
        // With a null target, nothing happens and the layer keeps its current state.
        if (tempGameObject != null)
        {
            gameObject.SetActive(true);
            //保持层的父GameObject为城镇按钮和游戏任务的父类
            this.transform.parent = tempParentGameObject.transform;

            this.transform.localScale = Vector3.one;
            this.transform.position = tempGameObject.transform.position;
            //设置提示的标题
            m_desLabel.text = _des;

            int _width = m_desLabel.width;
            // The background is 70 wider than the text, so a 100-wide label gives a 170-wide
            // bubble.
            m_backGroundSprite.width = _width + 70;
            // All arrows and the mark are hidden first, so only the arrow chosen in SetShowState
            // shows. The mark is turned back on after the direction is set.
            m_arrow_bottom.gameObject.SetActive(false);
            m_arrow_top.gameObject.SetActive(false);
            m_arrow_left.gameObject.SetActive(false);
            m_arrow_right.gameObject.SetActive(false);
            m_markSprite.gameObject.SetActive(false);
            //根据显示方向，设置提示层的显示状态
            SetShowState(tempGameObject, tipsDirection);
            m_markSprite.gameObject.SetActive(true);
            m_markSprite.UpdateAnchors();
        }
    }

    /// <summary>
    /// 根据显示方向，设置提示层的显示状态
    /// </summary>
    /// <param name="_gameObject"></param>
    /// <param name="tipsDirection">Tips 的角标方向</param>
    private void SetShowState(GameObject _gameObject, HKMenuButtonTipsManager.TipsDirection tipsDirection)
    {
        // Top and bottom tips whose button row is neither "R-Row1" nor "R-Row3" keep this default
        // offset of one unit on each axis.
        Vector3 _offset = Vector3.one;

        if (tipsDirection == HKMenuButtonTipsManager.TipsDirection.Left)
        {
            m_arrow_left.gameObject.SetActive(true);
            m_arrow_left.UpdateAnchors();
            // The horizontal offset is half the background width plus 70. A 170-wide background
            // gives 155, to the right for Left and to the left for Right.
            int _x = (m_backGroundSprite.width / 2) + 70;
            _offset = new Vector3(_x, 0, 0);
        }
        else if (tipsDirection == HKMenuButtonTipsManager.TipsDirection.Right)
        {
            m_arrow_right.gameObject.SetActive(true);
            m_arrow_right.UpdateAnchors();
            int _x = -(m_backGroundSprite.width / 2) - 70;
            _offset = new Vector3(_x, 0, 0);
        }
        else
        {
            if (_gameObject.transform.parent.name == "R-Row1")
            {
                m_arrow_bottom.gameObject.SetActive(true);
                m_arrow_bottom.UpdateAnchors();
                _offset = new Vector3(0, 110, 0);
            }
            else if (_gameObject.transform.parent.name == "R-Row3")
            {
                m_arrow_top.gameObject.SetActive(true);
                m_arrow_top.UpdateAnchors();
                _offset = new Vector3(0, -90, 0);
            }
        }

        //把提示层显示在图标正中间
        Vector3 tempOriginalVector3 = _gameObject.transform.position;
        // The button is moved by the offset in its own local space, its world position is read,
        // and then the button is restored. The result is a world target that follows the button's
        // scale and rotation.
        _gameObject.transform.localPosition += _offset;
        Vector3 tempVector3 = _gameObject.transform.position;
        _gameObject.transform.position = tempOriginalVector3;

        // The tip grows from 0.01 scale while it moves to the target, so it appears to spring out
        // of the button.
        TweenPosition.Begin(this.gameObject, m_actionTime, tempVector3, true);
        Vector3 tempScale = new Vector3(0.01f, 0.01f, 0.01f);
        this.transform.localScale = tempScale;
        TweenScale.Begin(gameObject, m_actionTime, Vector3.one);

        //设置提示TIPS层 N秒后消失,如果有上一个提示 消失计时没结束
        //则取消计时，让TIPS立即消失，新的TIPS重新开始计时
        if (hideObjTimeHandle != null)
        {
            hideObjTimeHandle.Cancel();
            if (null != HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().m_menuButtonTipsLayer)
            {
                gameObject.GetComponent<TweenPosition>().ResetToBeginning();
            }
        }

        hideObjTimeHandle = new vp_Timer.Handle();
        // After 2 seconds, the tip tweens back to the button's position and shrinks to 0.01 scale.
        // It does nothing when the manager no longer holds a tips layer.
        vp_Timer.In(2, () =>
        {
            if (null == HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().m_menuButtonTipsLayer)
            {
                return;
            }
            TweenPosition.Begin(this.gameObject, m_actionTime, tempOriginalVector3, true);
            TweenScale.Begin(this.gameObject, m_actionTime, tempScale);
        }, hideObjTimeHandle);
    }

}
