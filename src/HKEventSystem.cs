/*
 * Routes integer event numbers to handler methods through one lazily created instance. init fills
 * a dictionary from event number to handler, and broadcastEvent looks the number up and calls that
 * handler with a single object argument, doing nothing when no entry exists. The handlers shown
 * here mostly open, close or fill windows through the HKUIManager singleton: item and property
 * tips, the bag, the mercenary soul list, NPC dialogue and the menu's module windows. Some
 * handlers broadcast through the same dispatcher again: the Rift menu button leads to
 * NavToTargetNPC, which stores a global navigation type that OpenNpcDialogueWindow reads when it
 * later runs for that NPC. Each handler reads its argument as the type it expects, so the sender
 * must pass that type.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Text.RegularExpressions;


public partial class HKEventSystem
{
    #region 事件号与分发

    //公会战3D模型显示(参数 1 显示, 2 隐藏): 弹窗打开时隐藏, 关闭时恢复
    public const int CMD_CLOSE_UI = 1117;
    //公会战打开队伍列表
    public const int CMD_GUILD_TEAM_GO_LIST = 1228;
    //钻石不足, 弹出充值对话框
    public const int CMD_CLOSE_CZ_DIALOG = 1229;

    /// <summary>
    /// Where init registers a member of these public enums it casts it to int, so the member can
    /// also be broadcast directly through the System.Enum overload of broadcastEvent and reach the
    /// same entry.
    /// </summary>
    public enum HKEventID
    {
        OpenMenu = 1019,                //菜单按钮(参数 HKModuleDefine.moduleType)
        UPGRADELEVELINBATTLE = 1059,    //战斗中升级, 回城后弹出升级界面
        GUIDEDIALOGTYPE = 1089,         //强制引导检测(参数 bool)
        QueDongOrMiLuoShengLi = 1062,   //结算界面显示消息窗口
        AfterGradeWindowClose = 1123,   //结算界面关闭返回主城(参数 重开的窗口)
        HudeActiveSelf = 1220,          //结算界面打开
    }

    /// <summary>
    /// HKTaskQuickSpritePath has the value 1093, the same as panelBaseEventType.NavToTargetNPC, so
    /// both names select the one dictionary entry that init fills with NavToTargetNPC.
    /// </summary>
    public enum HotFixKeyType
    {
        HKTaskQuickSpritePath = 1093,           //任务寻路到npc(参数 { npcId, NavToNpcType })
        HKTaskQuickAutoWayFinding = 1221,       //连续性任务寻路(参数 任务id)
        PopUpWindowsWithChapterChange = 1222,   //章节切换弹窗(参数 副本id)
    }

    public enum EventKeyWord
    {
        UpdateAlertSH = 1223,   //刷新任务红点(参数 任务类型)
    }

    public enum EventMaskWord
    {
        /// <summary>
        /// EventMaskWord_mercencombo is registered by name in init, with MercenListSelect as its
        /// handler.
        /// </summary>
        EventMaskWord_mercencombo = 1224,           //佣兵列表选中(参数 佣兵数据)
        EventMaskWord_returnMercenList = 1225,      //佣兵列表确定(参数 来源)
        EventMaskWord_backToMercenWindow = 1226,    //佣兵列表返回(参数 来源)
    }

    public enum EVENT_ENUM
    {
        /// <summary>
        /// init routes this value and HKEventDefine.MercenSub_HunNum to ShowMercenHunList, so both
        /// events open the same soul list window.
        /// </summary>
        mercenGuildShowAll = 1227,  //公会佣兵捐献显示全部
    }

    //本类内部广播用的事件号
    private enum panelBaseEventType
    {
        /// <summary>
        /// OnMenuBtnClick and NavToTargetNPC broadcast these values through getInstance(), and
        /// reach the handlers that init registered under the same numbers.
        /// </summary>
        ClosePlayPanel = 1017,      //关闭npc对话(参数 HKNpcL)
        DungeonEnterResult = 1048,  //开启地牢并传送
        NavToTargetNPC = 1093,      //寻路到npc(参数 { npcId, NavToNpcType })
    }

    //物品增删改时需要刷新的窗口(组件为 HKItemUpdateOrDelWindow)
    private HKUIDefine.WindowType[] needUpdateWindow =
    {
        HKUIDefine.WindowType.BagWindow,
        HKUIDefine.WindowType.EquipWindow,
        HKUIDefine.WindowType.FashionEquipWindow,
        HKUIDefine.WindowType.ForgeWindow,
        HKUIDefine.WindowType.ShopWindow,
        HKUIDefine.WindowType.DungeonWindow,
        HKUIDefine.WindowType.EquIpItemTipsWindow,
        HKUIDefine.WindowType.CommonItemTipsWindow,
    };

    //当前提示窗口显示的物品
    private HKItemDataL currTipData;

    //当前锁定的其他玩家
    private HKSpriteL lastLockTarget;

    /// <summary>
    /// Created on the first getInstance call and kept afterwards. Because the constructor is
    /// private, getInstance is the only way to obtain the dispatcher.
    /// </summary>
    private static HKEventSystem instance;

    /// <summary>
    /// Each event number holds at most one handler, so when init assigns a number twice only the
    /// last assignment remains. One handler may sit under several numbers.
    /// </summary>
    private readonly Dictionary<int, System.Action<object>> handlers = new Dictionary<int, System.Action<object>>();

    /// <summary>
    /// Creates the instance lazily. The constructor runs init, so the handler table is already
    /// filled when the caller receives the instance.
    /// </summary>
    public static HKEventSystem getInstance()
    {
        if (instance == null)
        {
            instance = new HKEventSystem();
        }
        return instance;
    }

    private HKEventSystem()
    {
        init();
    }

    /// <summary>
    /// 注册事件号对应的处理方法
    /// </summary>
    public void init()
    {
        // Clearing first means a second call to init rebuilds the table from scratch and keeps no
        // entries from the previous call.
        handlers.Clear();
        // Keys are written as decimal literals, hex literals, named constants and enum casts, but
        // all become plain ints. Two different spellings of the same number therefore share one
        // entry, and the later line replaces the earlier handler.
        handlers[0x3ff] = LiveNesGetReward;
        handlers[0x406] = RefreshMercenIndexs;
        handlers[0x407] = RefreshMercenUpdateLayer;
        handlers[0x408] = RefreshMercenInfo;
        handlers[0x40a] = EnlistMercenDataBack;
        handlers[(int)EventMaskWord.EventMaskWord_mercencombo] = MercenListSelect;
        handlers[0x40b] = MercenSpellAndHaloDataBack;
        handlers[0x410] = MercenUpdatePreview;
        handlers[0x411] = RefreshMercenQualityPit;
        handlers[0x413] = RefreshMercenSpellPoint;
        handlers[HKEventCodeDefine.CODE_1001] = ShowItemTips;
        handlers[HKEventCodeDefine.CODE_1006] = CloseItemTips;
        handlers[HKEventCodeDefine.CODE_1002] = ShowPropertyInfo;
        handlers[HKEventCodeDefine.CODE_1003] = ClosePropertyInfo;
        handlers[1016] = OpenNpcDialogueWindow;
        handlers[(int)panelBaseEventType.ClosePlayPanel] = closeNpcDialogueWindow;
        handlers[(int)HKEventID.OpenMenu] = OnMenuBtnClick;
        handlers[1020] = RefreshPlayerTreaSure;
        handlers[1021] = autoEquipOver;
        handlers[1027] = CheckDungeonModelInfo;
        handlers[HKGlobleEventDefine.ENTER_SCENE] = ShowInstanceDes;
        handlers[1036] = LoginState;
        handlers[1038] = OpenTaskList;
        handlers[1039] = QuickAttackOfMoRi;
        handlers[1044] = deleteItem;
        handlers[1045] = updateItemInfo;
        handlers[1046] = updateItemNum;
        handlers[1047] = exchangeItem;
        handlers[(int)panelBaseEventType.DungeonEnterResult] = DungeonWindowLayer;
        handlers[1050] = OpenMercenListByRoomId;
        handlers[(int)HKEventID.UPGRADELEVELINBATTLE] = PlayerLevelUpgrade;
        handlers[1060] = properytyChange;
        handlers[(int)HKEventID.QueDongOrMiLuoShengLi] = ShowDungeonMessage;
        handlers[1063] = heroShapeshift;
        handlers[1064] = OnPackItemClick;
        handlers[1065] = OnFunBtnClick;
        handlers[1066] = OpenPackWindow;
        handlers[1067] = OpenForgeWindow;
        handlers[(int)HKApplicationDefine.EventKey.E_SpellUpgradedIcomeIn] = SpellUpgradedIncomeIn;
        handlers[1082] = PlayerLevelUpgradeUIClose;
        handlers[1085] = StarBoxGetReward;
        handlers[1086] = StopNavigate;
        // StopNavigate is registered under two numbers, so either event runs the same handler.
        handlers[(int)HKEventSystemType.RUNNING_DESTROY_EVENT] = StopNavigate;
        handlers[HKGameEvent.OpenTaskRunButton] = OpenTaskAwardWindow;
        handlers[1087] = CloseTaskAwardWindow;
        handlers[(int)HKEventID.GUIDEDIALOGTYPE] = GuideOfConstraint;
        handlers[1090] = OnMoneyChange;
        handlers[1091] = TodoTaskList;
        handlers[1092] = ClosePathFindWinClearData;
        // This is the same key as HotFixKeyType.HKTaskQuickSpritePath (1093), so a broadcast under
        // either name arrives here.
        handlers[(int)panelBaseEventType.NavToTargetNPC] = NavToTargetNPC;
        handlers[1094] = openChatWin;
        handlers[1096] = IphoneLoginVerify;
        handlers[1097] = TreaSureItenClick;
        handlers[1098] = TreaSureBGClick;
        handlers[1099] = CloseSomeWindow;
        handlers[1102] = OpenWorldMapByInstanceId;
        handlers[1106] = EnterDungeon;
        handlers[1107] = InstanceQunickAttackResultBack;
        handlers[1108] = OpenEquipMagicWindow;
        handlers[1109] = SetTaskListDefaultButton;
        handlers[1111] = TodoTaskGuide;
        handlers[1112] = CancleGuide;
        handlers[1115] = showTeamListWindow;
        handlers[CMD_CLOSE_UI] = ChangeGuildTeam3dModel;
        handlers[HKGlobleEventDefine.DUNGEON_OPEN_LAYER] = DungeonOpenLayer;
        handlers[(int)HKEventID.AfterGradeWindowClose] = reqinstanceGoCity;
        handlers[1125] = CloseTeamListWindow;
        handlers[1126] = AddZoneGuide;
        handlers[1127] = RemoveZoneGuide;
        handlers[1128] = CloseModelOpen;
        handlers[1132] = OpenPathFindWin;
        handlers[1133] = MiJingTanXianElementClick;
        handlers[1135] = ChangeShiLianFightMercen;
        handlers[HKEventCodeDefine.CODE_1140] = OpenItemMergeWindow;
        handlers[(int)EventDefine.BEGIN_ACTIVE] = JoinActive;
        handlers[(int)HKMessageIndex.GAME_HUD_CLICK] = OnOtherPlayerClick;
        handlers[1144] = ShowTitleByChapterId;
        handlers[1145] = RefreshInstanceBestPass;
        handlers[CMD_GUILD_TEAM_GO_LIST] = ShowGuildTeamListWin;
        handlers[CMD_CLOSE_CZ_DIALOG] = DiamondMissing;
        handlers[(int)EVENT_ENUM.mercenGuildShowAll] = ShowMercenHunList;
        handlers[HKEventDefine.MercenSub_HunNum] = ShowMercenHunList;
        handlers[HKEventDefine.MercenWindow_TabType] = CloseMercenHunList;
        handlers[(int)HotFixKeyType.HKTaskQuickAutoWayFinding] = QuickTask;
        handlers[(int)EventKeyWord.UpdateAlertSH] = RefreshQuickTaskDes;
        handlers[HKGlobleEventDefine.sprite_bloodchange] = InjuredDam;
        // DiamondMissing also answers CMD_CLOSE_CZ_DIALOG above, so both events run one handler.
        handlers[HKEvent.SHOW_VIP_CHONGZHI] = DiamondMissing;
        handlers[HKEvent.EVENT_ID.TASK_TARGET_UPDATE] = RefreshTaskTargetWindow;
        handlers[HKEvent.EVENT_ID.TASK_TARGET_GET_REWARD] = ShowTaskTargetRewards;
        handlers[HKEvent.EVENT_ID.TASKNOVICE_GUIDE_IS_RESUME_UI] = RefreshTaskGuideLayer;
        handlers[(int)HkEvents.ReceiveRoleList] = roleListBack;
        handlers[(int)HkEvents.CreatRoleSucess] = createroleDataBack;
        handlers[(int)HkEvents.DelRoleSucess] = deleteRoleDataBack;
        handlers[HKEventDefine.NoviceTarget] = TodoTaskGuide;
        handlers[(int)HKEventDefine.InstanceEvent.eEvntNetRequestAttackforJuqing] = EnterInstance;
        handlers[(int)HKEventDefine.InstanceEvent.eEventCloseRightDescWindow] = HideInstanceDiscribe;
    }

    /// <summary>
    /// 广播事件: 交给该事件号注册的处理方法, 没有注册的事件号不处理
    /// </summary>
    public void broadcastEvent(int id, object param = null)
    {
        // TryGetValue turns an unregistered number into a silent no-op. There is no fallback and
        // no logging, so an event number with no entry is dropped without notice.
        System.Action<object> handler;
        if (handlers.TryGetValue(id, out handler))
        {
            // The handler runs synchronously inside this call. Any window it opens or state it
            // changes is in place when broadcastEvent returns, and a handler that broadcasts again
            // nests another dispatch on the same stack.
            handler(param);
        }
    }

    /// <summary>
    /// 多个参数时按顺序打包成 object[] 传给处理方法
    /// </summary>
    public void broadcastEvent(int id, object param1, object param2, params object[] others)
    {
        // Packs the arguments in order. For example, broadcastEvent(5, a, b, c) builds an array of
        // length 2 + 1 = 3 holding {a, b, c}, and the handler receives that array as its single
        // object. With no extra arguments the array has length 2.
        object[] param = new object[2 + others.Length];
        param[0] = param1;
        param[1] = param2;
        others.CopyTo(param, 2);
        broadcastEvent(id, (object)param);
    }

    public void broadcastEvent(System.Enum id, object param = null)
    {
        // Convert.ToInt32 yields the enum member's numeric value. So
        // broadcastEvent(HKEventID.OpenMenu, x) dispatches to key 1019, the same entry as
        // broadcastEvent(1019, x).
        broadcastEvent(System.Convert.ToInt32(id), param);
    }

    //佣兵之魂界面、公会佣兵捐献: 列出拥有的佣兵魂, 点选一项即显示该魂或请求捐献
    private void ShowMercenHunList(object obj)
    {
        // Only opens the window and ignores the argument, so both registered events show the same
        // list.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MercenHunListWindow);
    }

    //佣兵界面回到佣兵标签(参数 { MercenTabType, RefreshMode }): 关闭佣兵之魂列表, 要求刷新时详情重新显示当前佣兵
    private void CloseMercenHunList(object obj)
    {
        // The soul list is closed in every case, even when the early return below skips the
        // refresh.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MercenHunListWindow);
        object[] args = obj as object[];
        // Expects an object[] with the refresh mode at index 1. It stops after closing when the
        // argument is not an object[], when the mode converts to RefreshMode.None, or when the
        // mercenary window is closed. For example, { tab, RefreshMode.None } only closes the list.
        if (args == null || System.Convert.ToInt32(args[1]) == (int)HKEventDefine.RefreshMode.None
            || !HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenWindow))
        {
            return;
        }
        // The mercenary window is fetched only after IsOpen has confirmed it, and its detail panel
        // is taken from HKMercenWindowManager.
        HKMercenDetailInfo detail = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow, false).GetComponent<HKMercenWindowManager>().detailInfo;
        // Passing the panel's own currData back into SetData redraws the current mercenary. This
        // is skipped when no mercenary is shown or when the panel is hidden in the hierarchy.
        if (detail.currData != null && detail.gameObject.activeInHierarchy)
        {
            detail.SetData(detail.currData);
        }
    }

    //物品提示窗口关闭动画结束
    private void CloseTipTweenFinished()
    {
        // Clearing currTipData before closing keeps it null while no tip is shown. ShowItemTips
        // sets it again for the next tip.
        currTipData = null;
        // Both tip windows are closed because nothing records which kind is open.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.EquIpItemTipsWindow, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.CommonItemTipsWindow, true);
    }

    //物品点击(参数 HKItemDataL): 装备打开装备提示, 其他打开道具提示
    private void ShowItemTips(object obj)
    {
        // Anything other than an HKItemDataL, including null, is ignored, and currTipData keeps
        // its old value.
        HKItemDataL item = obj as HKItemDataL;
        if (item == null)
        {
            return;
        }
        currTipData = item;
        // Only one tip window is visible at a time. Each branch closes the other kind before
        // opening its own window and handing it the item.
        if (item.itemModel.IsEquip())
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.CommonItemTipsWindow, true);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKEquipItemTipsWindow>(HKUIDefine.WindowType.EquIpItemTipsWindow).setItemData(item);
        }
        else
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.EquIpItemTipsWindow, true);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<CommonItemTipsWindow>(HKUIDefine.WindowType.CommonItemTipsWindow).setItemData(item);
        }
    }

    //关闭物品提示
    private void CloseItemTips(object obj)
    {
        // The argument is unused. Closing goes straight to CloseTipTweenFinished, which also
        // clears currTipData.
        CloseTipTweenFinished();
    }

    //打开角色属性窗口
    private void ShowPropertyInfo(object obj)
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.PropertyInfoWindow);
    }

    //关闭角色属性窗口
    private void ClosePropertyInfo(object obj)
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.PropertyInfoWindow, true);
    }

    //打开背包(参数 HKPackDefine.Style 界面模式)
    private void OpenPackWindow(object obj)
    {
        // The mode is written to the static HKPackWindow.mode before OpenWindow runs, so it is
        // already set when the bag opens. obj must be a boxed HKPackDefine.Style; unboxing null or
        // any other type throws before the window opens.
        HKPackWindow.mode = (HKPackDefine.Style)obj;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BagWindow);
    }

    #endregion

    /// <summary>
    /// Picks an NPC function by the text of obj.ToString(), so a boxed int 5 and the string "5"
    /// take the same branch. Ids 1 to 4 only log, 101 and 102 start task dialogue, 5 to 13 open
    /// guild windows, and 14 and 15 open the arena shop. Null and unknown ids do nothing.
    /// </summary>
    public void clickNpcJobsButton(object obj)
    {
        if (obj == null)
            return;

        string str = obj.ToString();

        if (str == "1") //宝石镶嵌
        {
            HKDebug.Log("宝石镶嵌");
        }
        else if (str == "2")//宝石合成
        {
            HKDebug.Log("宝石合成");
        }
        else if (str == "3")//装备强化
        {
            HKDebug.Log("装备强化");
        }
        else if (str == "4")//暗影地牢入口
        {
            HKDebug.Log("暗影地牢入口");
        }
        else if (str == "101")//任务对话1
        {
            // The dialogue window is closed first. m_currentTaskId is then set from this NPC's
            // TaskBegin objective, and only after that is NpcDialogue(1) called.
            HKNpcDialogueWindow npcDialogWin =   HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKNpcDialogueWindow>(HKUIDefine.WindowType.NpcDialogueWindow, true);
			npcDialogWin.close();
			HKNpcL npc =  HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().npcL;
			// Without a selected NPC, m_currentTaskId is left unchanged, but NpcDialogue still
			// runs.
			if(npc != null)
			{
				HKTaskObjective taskid = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetTaskObjectiveByNpcId(npc.Data.id,HKTaskTypeDefine.NpcTaskType.TaskBegin);
				HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().m_currentTaskId = taskid.m_taskJsonData.id;
			}
            HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().NpcDialogue(1);


        }
        else if (str == "102")//任务对话2
        {
			// Same steps as id 101, but using the objective in progress (TaskIng), and NpcDialogue
			// is called with -1 instead of 1.
			HKNpcDialogueWindow npcDialogWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKNpcDialogueWindow>(HKUIDefine.WindowType.NpcDialogueWindow, true);
			npcDialogWin.close();
			HKNpcL npc =  HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().npcL;
			if(npc != null)
			{
				HKTaskObjective taskid = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetTaskObjectiveByNpcId(npc.Data.id,HKTaskTypeDefine.NpcTaskType.TaskIng);
				HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().m_currentTaskId = taskid.m_taskJsonData.id;
			}
            HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().NpcDialogue(-1);
        }
        else if (str == "5")//创建公会
        {
            HKGuildManage.OpenGuildWindow(HKUIDefine.WindowType.GuildGetWindow, 0);
        }
        else if (str == "6")//加入公会
        {
            // With a guildId above 0, the join branch returns without opening anything.
            if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildId > 0)
            {
                return;
            }
            HKGuildManage.OpenGuildWindow(HKUIDefine.WindowType.GuildGetWindow, 1);
        }
        else if (str == "7")//公会管理
        {
            // NpcDialogueWindow is recorded in openFirstLevelGuildWinForWin before the guild
            // window opens; branches 10, 12 and 13 write openTwoLevelGuildWinForWin instead.
            // Management opens GuildManageWindow when guildId is above 0, and GuildGetWindow
            // otherwise.
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().openFirstLevelGuildWinForWin = HKUIDefine.WindowType.NpcDialogueWindow;
            if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildId > 0)
            {
                HKGuildManage.OpenGuildWindow(HKUIDefine.WindowType.GuildManageWindow);
            }
            else
            {
                HKGuildManage.OpenGuildWindow(HKUIDefine.WindowType.GuildGetWindow);
            }
        }
        else if (str == "8")//公会祭坛
        {
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().openFirstLevelGuildWinForWin = HKUIDefine.WindowType.NpcDialogueWindow;
            HKGuildManage.OpenGuildWindow(HKUIDefine.WindowType.GuildAltarWindow);
        }
        else if (str == "9")//公会商店
        {
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().openFirstLevelGuildWinForWin = HKUIDefine.WindowType.NpcDialogueWindow;
            HKGuildManage.OpenGuildWindow(HKUIDefine.WindowType.GuildShopWindow);
        }
        else if (str == "12")//公会福利站
        {
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().openTwoLevelGuildWinForWin = HKUIDefine.WindowType.NpcDialogueWindow;
            HKGuildManage.OpenGuildWindow(HKUIDefine.WindowType.GuildOfflineRewardsWindow);
        }
        else if (str == "10")//公会福利
        {
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().openTwoLevelGuildWinForWin = HKUIDefine.WindowType.NpcDialogueWindow;
            HKGuildManage.OpenGuildWindow(HKUIDefine.WindowType.GuildWelfareWindow);
        }
        else if (str == "11")//公会战队
        {
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().openFirstLevelGuildWinForWin = HKUIDefine.WindowType.NpcDialogueWindow;
            HKGuildManage.OpenGuildWindow(HKUIDefine.WindowType.GuildTeamWindow);
        }
        else if (str == "13")//公会大厅
        {
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().openTwoLevelGuildWinForWin = HKUIDefine.WindowType.NpcDialogueWindow;
            HKGuildManage.OpenGuildWindow(HKUIDefine.WindowType.GuildHallWindow);
        }
        else if (str == "14")//个人竞技场
        {
            // PvpShop_PayType 3 is the individual arena shop; branch 15 sets 4. A reopen entry for
            // JingJiChangShopWindow, listing NpcDialogueWindow, is added before the shop opens
            // through HKGuildManage.
            HKSingletonMonoBehaviour<HKShopManager>.GetInstance().PvpShop_PayType = 3;
            List<HKUIDefine.WindowType> topBarHideList = new List<HKUIDefine.WindowType>();
            topBarHideList.Add(HKUIDefine.WindowType.NpcDialogueWindow);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.JingJiChangShopWindow, topBarHideList, false);
            HKGuildManage.OpenGuildWindow(HKUIDefine.WindowType.JingJiChangShopWindow);
        }
        else if (str == "15")//团队竞技场
        {
            // Unlike branch 14, this one closes the NPC dialogue first and opens the shop directly
            // through HKUIManager.
            HKSingletonMonoBehaviour<HKShopManager>.GetInstance().PvpShop_PayType = 4;
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.NpcDialogueWindow, true);
            List<HKUIDefine.WindowType> topBarHideList = new List<HKUIDefine.WindowType>();
            topBarHideList.Add(HKUIDefine.WindowType.NpcDialogueWindow);

            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.JingJiChangShopWindow, topBarHideList, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JingJiChangShopWindow);

        }

    }

    /// <summary>
    /// Records the NPC as current, then acts on the global HKApplicationDefine.m_navToNpcType.
    /// Task, Task_Daily, ItemFrom, LiveNess and MoreStrong all return from their branch. Nav, a
    /// matching FindNpc and any type without a case (such as Run) continue to the shared window and
    /// hub icon steps below.
    /// </summary>
    public void OpenNpcDialogueWindow(object obj)
    {
        HKDebug.Log("视图打开对话窗口");

        HKNpcL tempNpcL = obj as HKNpcL;
        // The NPC is stored before the switch, so npcL points at this NPC even when a branch
        // returns early.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().npcL = tempNpcL;
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        // All NPC enter states are reset, with the new current NPC passed in.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().ResetAllNpclEnterState(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().npcL);

        switch (HKApplicationDefine.m_navToNpcType)
        {
            case HKApplicationDefine.NavToNpcType.Task:
			{
				// A call for a task other than the current one returns without touching
				// m_navToNpcType, so Task mode stays set for the NPC that does match.
				int currentTaskId = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().m_currentTaskId;
				int tempTaskId = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().TaskIdWithNpc(tempNpcL.Data.id);
				if(currentTaskId != tempTaskId)
				{
					return;
				}
				// Once the type is Run, a later call for any NPC skips these branches and takes
				// the shared path.
				HKApplicationDefine.m_navToNpcType = HKApplicationDefine.NavToNpcType.Run;
				int taskId = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().CurrentTaskWithNpc(tempNpcL.Data.id);
				// When CurrentTaskWithNpc gives 0 or less, nothing is shown, although the type has
				// already become Run.
				if(taskId > 0)
				{
					HKDebug.Log("带着任务寻路找到的npc，显示任务对话");
					HKTaskObjective taskObjective = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetTaskObjectiveByNpcId(tempNpcL.Data.id,HKTaskTypeDefine.NpcTaskType.TaskBegin);
					// Navigation stops, and m_currentTaskId is taken from the TaskBegin
					// objective's m_taskId, before NpcDialogue(1) starts the task dialogue.
					HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().m_currentTaskId = taskObjective.m_taskId;
					HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.StopNavTarget();
					HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().NpcDialogue(1);
				}
			}
			return;
            case HKApplicationDefine.NavToNpcType.Task_Daily:
			{
				HKApplicationDefine.m_navToNpcType = HKApplicationDefine.NavToNpcType.Run;
				// The type is reset either way, but only an NPC tied to a daily task (an id above
				// 0) gets a dialogue.
				int taskId = HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().TaskDailyWithNpc(tempNpcL.Data.id);
				if(taskId > 0)
				{
					GameObject dialWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.NpcDialogueWindow, true);
					// The window opens only when it exists but is inactive, so a dialogue already
					// on screen is not reopened or reset. The branches below repeat this check.
					if (dialWin != null && !dialWin.activeSelf)
					{
						HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.StopNavTarget();
						dialWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.NpcDialogueWindow, false);
						if (dialWin != null)
						{
							HKNpcDialogueWindow dialogWin = dialWin.GetComponent<HKNpcDialogueWindow>();
							dialogWin.setNpcData(tempNpcL);
							HKAudioCommon.playSelected();
							dialogWin.showDialogue();
						}
					}
				}
			}
			return;
            case HKApplicationDefine.NavToNpcType.ItemFrom:
			{
				// ItemFrom reacts only to the NPC stored in HKUIItemFromWindow.m_navToNpcId. Any
				// other NPC returns and leaves the mode set.
				if (tempNpcL.Data.id != HKUIItemFromWindow.m_navToNpcId)
				{
					return;
				}

				HKApplicationDefine.m_navToNpcType = HKApplicationDefine.NavToNpcType.Run;

				GameObject dialWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.NpcDialogueWindow, true);
				if (dialWin != null && !dialWin.activeSelf)
				{
					HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.StopNavTarget();
					dialWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.NpcDialogueWindow, false);
					if (dialWin != null)
					{
						HKNpcDialogueWindow dialogWin = dialWin.GetComponent<HKNpcDialogueWindow>();
						dialogWin.setNpcData(tempNpcL);
						HKAudioCommon.playSelected();
						dialogWin.showDialogue();
					}
				}
			}
			return;
            case HKApplicationDefine.NavToNpcType.LiveNess:
			{
				HKApplicationDefine.m_navToNpcType = HKApplicationDefine.NavToNpcType.Run;
				// Without a current liveness entry, the branch returns after resetting the type
				// and shows nothing.
				LiveNessModel data = HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().m_currentJoinLiveNessModel;
				if(data == null){
					return;
				}
				GameObject dialWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.NpcDialogueWindow, true);
				if (dialWin != null && !dialWin.activeSelf)
				{
					HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.StopNavTarget();
					dialWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.NpcDialogueWindow, false);
					if (dialWin != null)
					{
						HKNpcDialogueWindow dialogWin = dialWin.GetComponent<HKNpcDialogueWindow>();
						dialogWin.setNpcData(tempNpcL);
						HKAudioCommon.playSelected();
						dialogWin.showDialogue();
					}
				}
			}
			return;
		    case HKApplicationDefine.NavToNpcType.MoreStrong:
			{
				HKApplicationDefine.m_navToNpcType = HKApplicationDefine.NavToNpcType.Run;

				GameObject dialWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.NpcDialogueWindow, true);
				if (dialWin != null && !dialWin.activeSelf)
				{
					HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.StopNavTarget();
					dialWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.NpcDialogueWindow, false);
					if (dialWin != null)
					{
						HKNpcDialogueWindow dialogWin = dialWin.GetComponent<HKNpcDialogueWindow>();
						dialogWin.setNpcData(tempNpcL);
						HKAudioCommon.playSelected();
						dialogWin.showDialogue();
					}
				}
			}
			return;
            case HKApplicationDefine.NavToNpcType.Nav:
			{
				HKApplicationDefine.m_navToNpcType = HKApplicationDefine.NavToNpcType.Run;

				GameObject dialWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.NpcDialogueWindow, true);
				if (dialWin != null && !dialWin.activeSelf)
				{
					HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.StopNavTarget();
					dialWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.NpcDialogueWindow, false);
					if (dialWin != null)
					{
						HKNpcDialogueWindow dialogWin = dialWin.GetComponent<HKNpcDialogueWindow>();
						dialogWin.setNpcData(tempNpcL);
						HKAudioCommon.playSelected();
						dialogWin.showDialogue();
					}
				}
			}
			// Nav opens the dialogue like the branches above but then breaks instead of returning.
			// The shared steps below therefore also run and set up the NPC's hub icon.
			break;
            case HKApplicationDefine.NavToNpcType.FindNpc:
			{
				// FindNpc reacts only to the NPC whose id is OpenRiftWinForNPCId, and opens the
				// rift window instead of a dialogue. The Rift menu button sends exactly this id
				// and type through NavToTargetNPC. Any other NPC returns with the mode still set.
				if(tempNpcL != null && tempNpcL.Data.id == HKApplicationDefine.OpenRiftWinForNPCId)
				{ //Open Rift Win For Npc.
					HKApplicationDefine.m_navToNpcType = HKApplicationDefine.NavToNpcType.Run;
					HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.StopNavTarget();
					HKAudioCommon.playSelected();
					HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.RiftWindow, false);
				}
				else
				{
					return;	
				}
			}
			break;
        }

        // Shared path: make sure a dialogue window exists. Navigation stops only when the window
        // has to be created here.
        GameObject win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.NpcDialogueWindow, true);
        if (win == null)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.StopNavTarget();
            win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.NpcDialogueWindow, false);
        }

        // NPC data is set only while the window is inactive in the hierarchy, so a visible
        // dialogue keeps its current NPC. showDialogue is not called on this path.
        if (!win.activeInHierarchy)
        {
            HKNpcDialogueWindow dialogWin = win.GetComponent<HKNpcDialogueWindow>();
            dialogWin.setNpcData(tempNpcL);
        }

        // The hub icon steps need the main city window. Outside it, the method ends here.
        HKCityMainWindowLayer mainCityWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKCityMainWindowLayer>(HKUIDefine.WindowType.MainCity, false);
        if (mainCityWin == null)
        {
            return;
        }
        HKDebug.Log("打开NPC对话框:" + tempNpcL.Data.m_name_i18n);
        // The NPC's hub icon is enlarged to 1.5 and given a click action. closeNpcDialogueWindow
        // undoes both with ToNormal and RemoveEvent.
        tempNpcL.ui.HubIcon.ToLarge(1.5f);
        tempNpcL.ui.HubIcon.AddEvent(() =>
        {

            // The rift NPC opens the rift window only when HKModuleOpenDataManager reports the
            // Rift module as open.
            if(tempNpcL.Data.id == HKApplicationDefine.OpenRiftWinForNPCId)
            { //Open Rift Win For Npc.
                if(HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Rift, true))
                {
                    HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.StopNavTarget();
                    HKAudioCommon.playSelected();
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.RiftWindow, false);
                }
            }
            else
            {
                // For other NPCs, the dialogue is opened and shown with this NPC's data, unless it
                // is already active.
                GameObject dialWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.NpcDialogueWindow, true);
                if (!dialWin.activeSelf)
                {
                    HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.StopNavTarget();
                    dialWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.NpcDialogueWindow, false);
                    HKNpcDialogueWindow dialogWin = dialWin.GetComponent<HKNpcDialogueWindow>();
                    dialogWin.setNpcData(tempNpcL);
                    HKAudioCommon.playSelected();
                    dialogWin.showDialogue();
                }
            }

        });
    }

    /// <summary>
    /// Reverses the hub icon changes made by OpenNpcDialogueWindow and clears the task data held
    /// for the NPC. The argument is the NPC as HKNpcL; NavToTargetNPC sends the current NPC this
    /// way.
    /// </summary>
    public void closeNpcDialogueWindow(object obj)
    {
        HKNpcL tempNpcL = obj as HKNpcL;
        tempNpcL.ui.HubIcon.ToNormal();
        tempNpcL.ui.HubIcon.RemoveEvent();

        //关闭对话框的时候去清除本地任务的数据
        HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().ClearTaskDataWithNpc();

        // The selection sound plays only when the main city window exists.
        GameObject win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainCity, false);
        if (win == null)
        {
            return;
        }
        HKCityMainWindowLayer mainCityWin = win.GetComponent<HKCityMainWindowLayer>();

        HKAudioCommon.playSelected();
    }

    /// <summary>
    /// 菜单按钮点击
    /// </summary>
    /// <param name="obj">模块类型</param>
    public void OnMenuBtnClick(object obj)
    {
        //在过渡场景不让打开窗口.
        if (HKCityMainManager.safeLocl)
            return;
        // A null argument is ignored before any sound plays.
        if (obj == null)
            return;

        HKAudioCommon.playSelected();

        // (int)obj unboxes, so obj must be a boxed int; the number is then read as a moduleType.
        HKModuleDefine.moduleType mid = (HKModuleDefine.moduleType)(int)obj;
        HKDebug.Log(mid);
        bool canOpenWin = true;
        // Each branch either queues window types in canOpenWins for the loop after the switch or
        // does its own work. Branches that return skip the loop. Branches that open a window
        // themselves and break reach the loop with nothing queued.
        List<HKUIDefine.WindowType> canOpenWins = new List<HKUIDefine.WindowType>() { };
        List<HKUIDefine.WindowType> needGCWin = new List<HKUIDefine.WindowType>();

        switch (mid)
        {
            //公共部分
            case HKModuleDefine.moduleType.None:
                {
                    
                }
                break;
            case HKModuleDefine.moduleType.Bag:
                HKDebug.Log("FunctionClick:背包");
                // Outside the main city, the bag button opens nothing. In the city it queues
                // HeroDetailedInfoWindow and, when the menu window exists, calls ChangeShowTip for
                // Bag with false.
                if(CommonTools.IsInMainCity())
                {
                    canOpenWins.Add(HKUIDefine.WindowType.HeroDetailedInfoWindow);
                    HKMenuWindow menu = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKMenuWindow>(HKUIDefine.WindowType.MenuWindow, false);
                    if(menu != null)
                        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ChangeShowTip(HKModuleDefine.moduleType.Bag, false);   
                }
                break;
            case HKModuleDefine.moduleType.Skill:
                HKDebug.Log("FunctionClick:技能");
                canOpenWins.Add(HKUIDefine.WindowType.SkillWindow);
                break;
            case HKModuleDefine.moduleType.Group:
                HKDebug.Log("FunctionClick:公会");
                Table_ModuleOpenModel moduleTableGroup = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(HKModuleDefine.moduleType.Group);
                // Group, JingJiChang and TanXian all use JingJiChangWindow, each with its own
                // GroupStyle, a title from the module open table, and its own shop window. They
                // return, so the queue loop is skipped.
                JingJiChangWindow winGroup = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow);
                winGroup.ShowGroup(JingJiChangWindow.GroupStyle.Guild,moduleTableGroup.model_name_i18n);
                winGroup.SetShop(HKUIDefine.WindowType.GuildShopWindow);
                return;
            case HKModuleDefine.moduleType.Achieve:
                HKDebug.Log("FunctionClick:成就");
                break;
            case HKModuleDefine.moduleType.Mercen:
                HKDebug.Log("FunctionClick:佣兵");
                // With no mercenaries, a message is shown and nothing is queued.
                if (HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_mercenNetData.Count == 0)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您没有拥有佣兵，请先招募佣兵", false);
                }
                else
                {
                    canOpenWins.Add(HKUIDefine.WindowType.MercenWindow);
                }
                break;
            case HKModuleDefine.moduleType.ShuangSheng:
                HKDebug.Log("FunctionClick:双生");
                // An UnLockColumn of 0 shows a message instead of queuing the window.
                if (HKSingletonMonoBehaviour<HKTurnManager>.GetInstance().data.UnLockColumn == 0)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("灵魂双生暂未开启", false);
                }
                else
                {
                    canOpenWins.Add(HKUIDefine.WindowType.TrunedWindow);
                }
                    
                break;
            case HKModuleDefine.moduleType.Mall:
                HKDebug.Log("FunctionClick:商城");
                canOpenWins.Add(HKUIDefine.WindowType.ShopWindow);
                break;
            case HKModuleDefine.moduleType.JiTan:
                HKDebug.Log("FunctionClick:佣兵祭坛");
				//不在主城时不允许打开招募窗口
				if( !CommonTools.IsInMainCity() ) {
					HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("当前场景不允许操作", false);
					return;
				}
                canOpenWins.Add(HKUIDefine.WindowType.MercenRecruitWindow);
                break;
            case HKModuleDefine.moduleType.PaiMai:
                HKDebug.Log("FunctionClick:拍卖行");
                break;
            case HKModuleDefine.moduleType.JingJiChang:
                HKDebug.Log("FunctionClick:竞技场");
                HKSingletonMonoBehaviour<HKShopManager>.GetInstance().PvpShop_PayType = 3;//个人竞技场商店类型
				Table_ModuleOpenModel moduleTable = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(HKModuleDefine.moduleType.JingJiChang);
				JingJiChangWindow win;
				win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow);
				win.ShowGroup(JingJiChangWindow.GroupStyle.Pvp,moduleTable.model_name_i18n);
                win.SetShop(HKUIDefine.WindowType.JingJiChangShopWindow);
                return;
            case HKModuleDefine.moduleType.LeiTai:
                HKDebug.Log("FunctionClick:擂台赛");
                break;
            case HKModuleDefine.moduleType.HuntKill:
                HKDebug.Log("FunctionClick:猎杀战场");
                break;
            case HKModuleDefine.moduleType.RankingList:
                HKDebug.Log("FunctionClick:排行榜");
                canOpenWins.Add(HKUIDefine.WindowType.RankingListWindow);
                break;
            case HKModuleDefine.moduleType.Signin:
                HKDebug.Log("FunctionClick:签到");
                HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().recommendWinInit = true;
                canOpenWins.Add(HKUIDefine.WindowType.SignInWindow);
                break;
            case HKModuleDefine.moduleType.TanXian:
                HKDebug.Log("FunctionClick:秘境探险");
                Table_ModuleOpenModel moduleTableTanXian = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(HKModuleDefine.moduleType.TanXian);
                JingJiChangWindow winTanXian = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow);
                winTanXian.ShowGroup(JingJiChangWindow.GroupStyle.Pve,moduleTableTanXian.model_name_i18n);
                winTanXian.SetShop(HKUIDefine.WindowType.ShopWindow);
                return;
            case HKModuleDefine.moduleType.MiShi:
                HKDebug.Log("FunctionClick:梅罗密室");
                HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().OnOpenCityWindow();
                break;
            case HKModuleDefine.moduleType.ShiLian:
                HKDebug.Log("FunctionClick:试炼之地");
                canOpenWins.Add(HKUIDefine.WindowType.ShiLianZhiDiWindow);
                break;
            case HKModuleDefine.moduleType.Dungeon:
                HKDebug.Log("FunctionClick:暗影地牢 ");
                HKDungeonData data = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself;
                if(data != null && data.m_HKDungeonBaseData.m_dungeonLevel > 0 )
                {   //已经开启暗影地牢了
                    // A dungeon level above 0 re-broadcasts DungeonEnterResult through the
                    // dispatcher, which reaches DungeonWindowLayer. With no data or a level of 0,
                    // the click does nothing.
                    getInstance().broadcastEvent((int)panelBaseEventType.DungeonEnterResult, null);
                }
                break;
            case HKModuleDefine.moduleType.Rift:
                HKDebug.Log("FunctionClick:时空裂隙 ");
                // Builds the pair NavToTargetNPC expects: index 0 is the rift NPC id and index 1
                // is FindNpc as an int. NavToTargetNPC stores FindNpc, and OpenNpcDialogueWindow
                // then opens the rift window when it runs for that NPC.
                int[] riftStaticData = {HKApplicationDefine.OpenRiftWinForNPCId,(int)HKApplicationDefine.NavToNpcType.FindNpc };
                getInstance().broadcastEvent((int)panelBaseEventType.NavToTargetNPC, riftStaticData);
                break;
            case HKModuleDefine.moduleType.WorldBoss:
                HKDebug.Log("FunctionClick:世界boss ");
                canOpenWins.Add(HKUIDefine.WindowType.WorldBossWindow);
                break;
            case HKModuleDefine.moduleType.Active:
                HKDebug.Log("FunctionClick:活动 ");
                // Active and Welfare both queue ActivityWindow. The static winStyle is set first:
                // 2 here, 1 for Welfare.
                HKActivityWindow.winStyle = 2;
                canOpenWins.Add(HKUIDefine.WindowType.ActivityWindow);
                break;
            case HKModuleDefine.moduleType.Carnival:
                HKDebug.Log("FunctionClick:开服狂欢");
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.CarnivalWindow);
                break;
            case HKModuleDefine.moduleType.Rebate:
                HKDebug.Log("FunctionClick:特惠 ");
                // A YhlbState of 2 returns without opening anything. Any other state queues the
                // offer window.
                if (HKSingletonMonoBehaviour<HKRechargeManager>.GetInstance().mYhlbData.YhlbState != 2)
                {
                    canOpenWins.Add(HKUIDefine.WindowType.YhlbWindow);
                }
                else
                {
                    return;
                }
                break;
            case HKModuleDefine.moduleType.Recharge:
                HKDebug.Log("FunctionClick:充值 ");
                // Only requests recharge info and returns; nothing is opened here.
                HKRequestManager.getInstance().reqRechargeInfo();
                return;
            case HKModuleDefine.moduleType.Welfare:
                HKDebug.Log("FunctionClick:福利 ");
                HKActivityWindow.winStyle = 1;
                canOpenWins.Add(HKUIDefine.WindowType.ActivityWindow);
                break;
            case HKModuleDefine.moduleType.LimitTimeShop:
                HKDebug.Log("FunctionClick:限时商城 ");
                canOpenWins.Add(HKUIDefine.WindowType.LimitTimeShopWindow);
                break;
            case HKModuleDefine.moduleType.DownloadResource:
                HKDebug.Log("FunctionClick:下载资源 ");
                canOpenWins.Add(HKUIDefine.WindowType.DownloadResourceWindow);
                break;
			case HKModuleDefine.moduleType.worldMap:
				//点击打开世界地图．
				GameObject worldMapWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.WorldMap);
				HKWorldWindowManager winMngr = worldMapWin.GetComponent<HKWorldWindowManager>();
				winMngr.ShowChapterInfo(HKApplicationDefine.CurrentChapterId, 0);
			break;

            case HKModuleDefine.moduleType.sceneName:
                // In the main city, all windows are closed and the settings window is queued.
                // Elsewhere, the pause window is queued instead.
                if (CommonTools.IsInMainCity())
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
                    canOpenWins.Add(HKUIDefine.WindowType.GameSettingWindow);
                }
                else
                {
                    canOpenWins.Add(HKUIDefine.WindowType.PauseWindow);
                }
                break;
            case HKModuleDefine.moduleType.FaceBook:
                HKDebug.Log("Facebook 活动");
                HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ShowFBActivity();

                return;
            case HKModuleDefine.moduleType.cityHeadIco:
                //打开官职界面
			if(CommonTools.IsInMainCity()) {
				canOpenWins.Add(HKUIDefine.WindowType.PeerageWindow);
			}
                break;
            case HKModuleDefine.moduleType.LiveNess:
                canOpenWins.Add(HKUIDefine.WindowType.LiveNessWindow);
                break;
            case HKModuleDefine.moduleType.TaskTarget:
                canOpenWins.Add(HKUIDefine.WindowType.Task_TargetWindow);
                break;
            default:
                break;
        }
        if (canOpenWin)
        {
            // Each queued window is opened and then passed to WindowInit, in the order the switch
            // added them.
            for (int i = 0; i < canOpenWins.Count; i++)
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(canOpenWins[i]);
                WindowInit(canOpenWins[i]);
            }
        }
    }

    private void WindowInit(HKUIDefine.WindowType type)
    {
        switch (type)
        {
            case HKUIDefine.WindowType.JingJiChangWindow:
            {
                               
                break;
            }
                
        }
    }

    /// <summary>
    ///	导航寻路到目的NPC. 
    /// </summary>
    /// <param name="obj">npcId 和寻路类型</param>
    public void NavToTargetNPC(object obj)
    {
        // obj must be an int[] of at least two items: [0] is the NPC id and [1] the navigation
        // type as an int. An example is {OpenRiftWinForNPCId, (int)NavToNpcType.FindNpc} from the
        // Rift menu button.
        int[] staticData = obj as int[];
        int npcId = staticData[0];
        int navtype = staticData[1];
        Table_NpcModel npcModel = HKSingletonMonoBehaviour<HKNpcDataManager>.GetInstance().GetNpcDataById(npcId);
        // An unknown NPC id is logged and stops here, before m_navToNpcType changes.
        if (npcModel == null)
        {
            HKDebug.LogOrange("找不到寻路npcid " + npcId);
            return;
        }
        HKNpcL curNPCL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().npcL;
        // The type is stored globally before any movement, so OpenNpcDialogueWindow acts on it
        // whichever path follows.
        HKApplicationDefine.m_navToNpcType = (HKApplicationDefine.NavToNpcType)navtype;
        bool isNavToTarget = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.m_navToTarget;

        // When the NPC's around point is already the hero's target, no new path is set. While
        // navigation is still running the method returns; otherwise the current NPC's panel is
        // closed.
        if (npcModel.local_around_point == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.m_targetPosition)
        {
            if (isNavToTarget)
            {   //如果浏览器回收至后台正在寻路中．不会主动进行人物行走．设置导航目标点会无效．
                return;

            }
            getInstance().broadcastEvent((int)panelBaseEventType.ClosePlayPanel, curNPCL);
            return;
        }

        // If the current NPC is already the target, its panel is closed instead of walking.
        // Otherwise the hero walks to the NPC's around point, with 8 passed as the second
        // argument.
        if (curNPCL != null && curNPCL.Data.id == npcModel.id)
        {
            getInstance().broadcastEvent((int)panelBaseEventType.ClosePlayPanel, curNPCL);
        }
        else
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.NavToTargetPosition(npcModel.local_around_point, 8f);
 
        }
    }

}
