/*
 * Keeps one process-wide table that maps negative integer message codes to HKHixFixPressHandler
 * delegates, and hands those delegates out by code. The only instance is built eagerly in a static
 * field and reached through getInstance. init fills the table once through InitCmmdMap and then
 * creates an HKHotFixItem bound to this instance under ScriptName. Callers then use isContain to
 * test a code, getMsgPress to fetch its handler and removeMsgPress to drop one. Because cmmdMap is
 * static, every lookup and removal acts on the same table whichever reference is used, and nothing
 * in this class fills it before init or InitCmmdMap runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKMsgPressDefine {
	/// <summary>
	/// Static and public, so the whole program shares one table and any code can change it
	/// directly, bypassing init and removeMsgPress. Keys are negated message codes, for example
	/// -100001 for the C100001_LoginBack handler. A Dictionary holds at most one handler per key.
	/// </summary>
	public static Dictionary<int, HKHixFixPressHandler> cmmdMap = new Dictionary<int,HKHixFixPressHandler>();
	
	/// <summary>
	/// An instance field, unlike the static cmmdMap. It guards only init, so a direct call to
	/// InitCmmdMap ignores it.
	/// </summary>
	private bool isInit = false;
	/// <summary>
	/// Stays null until init runs. init leaves a value that is already set alone, so assigning one
	/// before init keeps it and skips creating the default item.
	/// </summary>
	public HKHotFixItem hotFixItem;
	/// <summary>
	/// Name passed to the HKHotFixItem that init creates. If this is set to null before init, init
	/// creates no item at all.
	/// </summary>
	public string ScriptName = "L_HKMsgPressDefine";
	
	/// <summary>
	/// Only code inside this class can construct it, and the only such call is the static
	/// initializer of msgPressDefine.
	/// </summary>
	private HKMsgPressDefine() {
		
	}
	
	/// <summary>
	/// Created during type initialization. No code here reassigns it, so getInstance returns this
	/// same object on every call without any locking of its own.
	/// </summary>
	private static HKMsgPressDefine msgPressDefine = new HKMsgPressDefine();
	
	public static HKMsgPressDefine getInstance() {
		return msgPressDefine;
	}
	
	/// <summary>
	/// Use this before getMsgPress when a code may be unregistered, because getMsgPress throws on a
	/// missing key. Since it reads the static table, it reflects registrations and removals made
	/// from anywhere.
	/// </summary>
	public bool isContain(int msgCode) {
		return cmmdMap.ContainsKey(msgCode);
	}
	
	public HKHixFixPressHandler getMsgPress(int msgCode) {
		if(!cmmdMap.ContainsKey(msgCode)) {
			// The missing-key branch only logs an error naming the code and does not return.
			// Execution falls through to the indexer below.
			Debug.LogError("消息接口："+msgCode+"没有定义");
		}
		// For an absent key the Dictionary indexer throws KeyNotFoundException, so an unregistered
		// code produces both the log line and the exception. For example, after
		// removeMsgPress(-100001), getMsgPress(-100001) logs and then throws.
		return cmmdMap[msgCode];
	}
	
	/// <summary>
	/// Dictionary.Remove returns false and does not throw when the code is absent, so removing a
	/// code twice is allowed. The removal affects every caller because the table is static. A later
	/// init does not restore the handler, since isInit is already true, but a direct InitCmmdMap
	/// call runs that code's registration again.
	/// </summary>
	public void removeMsgPress(int msgCode) {
		cmmdMap.Remove(msgCode);
	}
	
	public void init() {
		// isInit is set before InitCmmdMap runs. If registration throws partway through, later
		// init calls return at once and leave the table partly filled.
		if(isInit) {
			return;
		}
		isInit = true;
		
		// Handlers are registered before the hot-fix item is built, so the table is already filled
		// when HKHotFixItem receives this instance.
		InitCmmdMap();
		
		// The null check keeps init from replacing an item assigned earlier. The ScriptName check
		// keeps a null name out of the HKHotFixItem constructor.
		if(hotFixItem == null && ScriptName != null)
		{
			hotFixItem = new HKHotFixItem(ScriptName, typeof(HKMsgPressDefine), this);
		}
	}
	
	/// <summary>
	/// Public and unguarded: each direct call logs again and runs every registration below against
	/// the static table. AddOrReplace is used instead of Dictionary.Add, which would throw
	/// ArgumentException on a second call because every key would already be present.
	/// </summary>
	public void InitCmmdMap() {
		HKDebug.Log("初始化协议处理。。。", "g", "HKDEBUG");
		
		// Each entry wraps a static parseData method group in a new HKHixFixPressHandler, stored
		// under the negated number from the handler's class name; -299999 here selects
		// C299999_NoMessage. Lookup is by exact integer, so the order of these lines has no effect
		// on which handler a given code returns.
		cmmdMap.AddOrReplace(-299999, new HKHixFixPressHandler(C299999_NoMessage.parseData));  //无消息 
		cmmdMap.AddOrReplace(-100001, new HKHixFixPressHandler(C100001_LoginBack.parseData));  //登录 
		cmmdMap.AddOrReplace(-100003, new HKHixFixPressHandler(C100003_RoleListBack.parseData));  //卡牌列表 
		cmmdMap.AddOrReplace(-100004, new HKHixFixPressHandler(C100004_JoinGameBack.parseData));  //创建卡牌 
		cmmdMap.AddOrReplace(-100005, new HKHixFixPressHandler(C100005_ReqSceneInfoBack.parseData));  //场景请求 
		cmmdMap.AddOrReplace(-100006, new HKHixFixPressHandler(C100006_EnterMainCity.parseData));  //进入收服场景 
		// Unlike its neighbours, this entry wraps a lambda with no parameters. On every invocation
		// it builds a new C100007_CheckCreateRoleBack object and calls its instance parseData with
		// null, so no object carries over between calls. The empty parameter list also shows that
		// an HKHixFixPressHandler is invoked with no arguments.
		cmmdMap.AddOrReplace(-100007, new HKHixFixPressHandler(() => new C100007_CheckCreateRoleBack().parseData(null)));  //检查能否创建角色 
		cmmdMap.AddOrReplace(-100008, new HKHixFixPressHandler(C100008_CreateRoleBack.parseData));  //角色创建 
		cmmdMap.AddOrReplace(-100009, new HKHixFixPressHandler(C100009_DeleteRoleBack.parseData));  //角色删除 
		// Neighbouring codes are independent entries. A code skipped in a run is handled only if
		// it is registered somewhere else in this method. -100104 is skipped here but registered
		// near the end, while -100105 appears nowhere, so getMsgPress(-100105) logs and throws.
		cmmdMap.AddOrReplace(-100101, new HKHixFixPressHandler(C100101_EnterEyeShot.parseData));  //进入视野 
		cmmdMap.AddOrReplace(-100102, new HKHixFixPressHandler(C100102_LeaveEyeShot.parseData));  //离开视野 
		cmmdMap.AddOrReplace(-100103, new HKHixFixPressHandler(C100103_PlayerChangeAvatar.parseData));  //玩家更换外观 
		cmmdMap.AddOrReplace(-100106, new HKHixFixPressHandler(C100106_ElementOtherPlayerRefresh.parseData));  //其他玩家刷新 
		// The -1002xx run covers -100201 to -100206 but not -100204, which has no handler anywhere
		// in this method.
		cmmdMap.AddOrReplace(-100201, new HKHixFixPressHandler(C100201_RoleMoveBack.parseData));  //角色移动 
		cmmdMap.AddOrReplace(-100202, new HKHixFixPressHandler(C100202_MainCityRoleMoveBack.parseData));  //角色移动 
		cmmdMap.AddOrReplace(-100203, new HKHixFixPressHandler(C100203_PostionCorrectBack.parseData));  //位置纠正 
		cmmdMap.AddOrReplace(-100205, new HKHixFixPressHandler(C100205_RoleMoveForSkillBack.parseData));  //技能触发移动 
		cmmdMap.AddOrReplace(-100206, new HKHixFixPressHandler(C100206_RobotMoveBack.parseData));  //怪物移动 
		// Codes are not registered in numeric order: -100401 and -100403 come first, then -100603,
		// -100606 and -100607, then the -1005xx codes. In a Dictionary this ordering changes
		// nothing about lookups.
		cmmdMap.AddOrReplace(-100401, new HKHixFixPressHandler(C100401_SpriteProperty.parseData));  //精灵属性 
		cmmdMap.AddOrReplace(-100403, new HKHixFixPressHandler(C100403_SpriteDie.parseData));  //死亡 
		cmmdMap.AddOrReplace(-100603, new HKHixFixPressHandler(C100603_RecoverSp_Time_Sync.parseData));  //体力恢复剩余时间同步 
		cmmdMap.AddOrReplace(-100606, new HKHixFixPressHandler(C100606_DiamondUpdate_Back.parseData));  //玩家钻石更新返回 
		cmmdMap.AddOrReplace(-100607, new HKHixFixPressHandler(C100607_ModuleOpen_Back.parseData));  //模块开放通知 
		cmmdMap.AddOrReplace(-100500, new HKHixFixPressHandler(C100500_BodyItem.parseData));  //身上装备列表 
		cmmdMap.AddOrReplace(-100501, new HKHixFixPressHandler(C100501ItemInit.parseData));  //道具配置 
		cmmdMap.AddOrReplace(-100513, new HKHixFixPressHandler(C100513_ItemBagCount.parseData));  //背包数量 
		
		// -100604 is placed among the -1005xx entries even though its numeric neighbours -100603
		// and -100606 were registered above. It is stored under -100604 regardless of position.
		cmmdMap.AddOrReplace(-100604, new HKHixFixPressHandler(C_100604_OtherData.parseData));  //其他数据 
        
		cmmdMap.AddOrReplace(-100505, new HKHixFixPressHandler(C100505_UpdateItemNum.parseData));  //更新物品数量 
		cmmdMap.AddOrReplace(-100502, new HKHixFixPressHandler(C100502_DeleteItem.parseData));  //删除物品 
		cmmdMap.AddOrReplace(-100506, new HKHixFixPressHandler(C100506_UpdateItemPostion.parseData));  //更新物品位置 
		cmmdMap.AddOrReplace(-100508, new HKHixFixPressHandler(C100508_OneItemBack.parseData));  //获取一张物品 
		cmmdMap.AddOrReplace(-100509, new HKHixFixPressHandler(C100509_AutoPutOnEquipOver.parseData));  //一键穿戴装备完成 
		// The -1011xx run spans -101101 to -101118 but leaves out -101105, -101111 and -101113, so
		// those three codes have no handler.
		cmmdMap.AddOrReplace(-101101, new HKHixFixPressHandler(C101101_InstanceEnter.parseData));  //副本-进入 
		cmmdMap.AddOrReplace(-101102, new HKHixFixPressHandler(C101102_InstanceLeave.parseData));  //副本-离开 
		cmmdMap.AddOrReplace(-101103, new HKHixFixPressHandler(C101103_InstanceInfoSync.parseData));  //数据同步 
		cmmdMap.AddOrReplace(-101104, new HKHixFixPressHandler(C101104_InstanceEnterNumClear.parseData));  //每日进入副本数量  
		cmmdMap.AddOrReplace(-101106, new HKHixFixPressHandler(C101106_InstanceUnlock.parseData));  //副本_解锁副本 
		cmmdMap.AddOrReplace(-101107, new HKHixFixPressHandler(C101107_InstanceState.parseData));  //副本_战斗状态改变 
		cmmdMap.AddOrReplace(-101108, new HKHixFixPressHandler(C101108_InstanceTryAgain.parseData));  //副本_重战斗 
		cmmdMap.AddOrReplace(-101109, new HKHixFixPressHandler(C101109_InstanceReborn.parseData));  //副本_复活 
		cmmdMap.AddOrReplace(-101110, new HKHixFixPressHandler(C101110_QuickAttack_Back.parseData));  //副本_扫荡 
		cmmdMap.AddOrReplace(-101112, new HKHixFixPressHandler(C101112_BuyInstanceTimes_Back.parseData));  //副本_购买战斗次数 
		cmmdMap.AddOrReplace(-101114, new HKHixFixPressHandler(C101114_QuickAttackOfMoRi_Back.parseData));  //副本_魔窟扫荡 
		cmmdMap.AddOrReplace(-101115, new HKHixFixPressHandler(C101115_InstanceStarBox_Back.parseData));  //副本_领取宝箱 
		cmmdMap.AddOrReplace(-101116, new HKHixFixPressHandler(C101116_HasGetInstanceStarBox_Back.parseData));  //已领取宝箱列表  
		cmmdMap.AddOrReplace(-101117, new HKHixFixPressHandler(C101117_InstanceOfLeague_Back.parseData));  //副本_魔窟联盟信息 
		cmmdMap.AddOrReplace(-101118, new HKHixFixPressHandler(C101118_InstanceBestPass_Back.parseData));  //副本_完美通关数据 
		// Two runs share this block: -100301, -100302, -100311 and -100313, then the contiguous
		// -101401 to -101404.
		cmmdMap.AddOrReplace(-100301, new HKHixFixPressHandler(C100301_AllSkill_BACK.parseData));  //全部技能 
		cmmdMap.AddOrReplace(-100302, new HKHixFixPressHandler(C100302_SkillData_BACK.parseData));  //技能数据 
		cmmdMap.AddOrReplace(-100311, new HKHixFixPressHandler(C100311_AllPassive_BACK.parseData));  //全被动技能 
		cmmdMap.AddOrReplace(-100313, new HKHixFixPressHandler(C100313_PassiveData_BACK.parseData));  //被动技能数据 
		cmmdMap.AddOrReplace(-101401, new HKHixFixPressHandler(C101401_AddBuff_BACK.parseData));  //添加Buff 
		cmmdMap.AddOrReplace(-101402, new HKHixFixPressHandler(C101402_RemoveBuff_BACK.parseData));  //清除Buff 
		cmmdMap.AddOrReplace(-101403, new HKHixFixPressHandler(C101403_BuffExec_BACK.parseData));  //Buff执行 
		cmmdMap.AddOrReplace(-101404, new HKHixFixPressHandler(C101404_AddBuffList_BACK.parseData));  //添加BuffList 
		// -100701 to -100704 are contiguous. The -1037xx codes that follow are registered in the
		// order 712, 711, 701, 707, 709, 708, which again has no effect on lookup.
		cmmdMap.AddOrReplace(-100701, new HKHixFixPressHandler(C100701_AllEmailData.parseData));  //返回所有邮件数据 
		cmmdMap.AddOrReplace(-100702, new HKHixFixPressHandler(C100702_EmailIndexData.parseData));  //返回单封邮件数据 
		cmmdMap.AddOrReplace(-100703, new HKHixFixPressHandler(C100703_NewEmailData.parseData));  //获得新邮件通知 
		cmmdMap.AddOrReplace(-100704, new HKHixFixPressHandler(C100704_EmailDelete_Back.parseData));  //邮件删除返回 
		cmmdMap.AddOrReplace(-103712, new HKHixFixPressHandler(C103712_FriendsList_OnLine_State_Change_Back.parseData));  //好友列表_在线状态改变返回 
		cmmdMap.AddOrReplace(-103711, new HKHixFixPressHandler(C103711_FriendsList_Data_Init.parseData));  //好友列表_好友列表初始化 
		cmmdMap.AddOrReplace(-103701, new HKHixFixPressHandler(C103701_FriendsList_Tab_Data_Back.parseData));  //好友列表_列表数据返回 
		cmmdMap.AddOrReplace(-103707, new HKHixFixPressHandler(C103707_FriendsList_Simple_Data_Back.parseData));  //好友列表_简略好友信息返回 
		cmmdMap.AddOrReplace(-103709, new HKHixFixPressHandler(C103709_FriendsList_AutoMakingFriend_Data_Back.parseData));  //好友列表_自动加好友数据返回 
		cmmdMap.AddOrReplace(-103708, new HKHixFixPressHandler(C103708_FriendsList_Single_List_Change_Back.parseData));  //好友列表_单人数据变化 
		// -1010xx codes registered here are -101001, -101004 to -101008 and -101011. -101002,
		// -101003, -101009 and -101010 have no handler.
		cmmdMap.AddOrReplace(-101001, new HKHixFixPressHandler(C101001_AlllLinkManData.parseData));  //返回所有联系人数据 
		cmmdMap.AddOrReplace(-101004, new HKHixFixPressHandler(C101004_DeleteLinkMan_Back.parseData));  //联系人_删除返回 
		cmmdMap.AddOrReplace(-101005, new HKHixFixPressHandler(C101005_LinkManOnLine_Back.parseData));  //联系人_在线状态改变返回 
		cmmdMap.AddOrReplace(-101006, new HKHixFixPressHandler(C101006_AddLinkMan_Back.parseData));  //联系人_添加返回 
		cmmdMap.AddOrReplace(-101007, new HKHixFixPressHandler(C101007_LinkManLevel_Back.parseData));  //联系人_等级返回 
		cmmdMap.AddOrReplace(-101008, new HKHixFixPressHandler(C101008_StartSendMessage_Back.parseData));  //联系人_开始发送消息返回 
		cmmdMap.AddOrReplace(-101011, new HKHixFixPressHandler(C101011_Chat_Back.parseData));  //聊天 
		// The long -1012xx run is also not sorted. -101250 and -101227 sit between -101218 and
		// -103801, and the -10122x and -10123x codes follow in mixed order.
		cmmdMap.AddOrReplace(-101201, new HKHixFixPressHandler(C101201_Enlist_Back.parseData));  //佣兵-下阵或上阵 
		cmmdMap.AddOrReplace(-101202, new HKHixFixPressHandler(C101202_Intensify_Back.parseData));  //佣兵-灵力强化 
		cmmdMap.AddOrReplace(-101203, new HKHixFixPressHandler(C101203_Quality_Back.parseData));  //佣兵-品质增幅 
		cmmdMap.AddOrReplace(-101204, new HKHixFixPressHandler(C101204_UpgradeSpell_Back.parseData));  //佣兵-技能进阶 
		cmmdMap.AddOrReplace(-101205, new HKHixFixPressHandler(C101205_UpgradeHalo_Back.parseData));  //佣兵-技能光环 
		cmmdMap.AddOrReplace(-101206, new HKHixFixPressHandler(C101206_JoinWar_Back.parseData));  //佣兵-上阵下阵 
		cmmdMap.AddOrReplace(-101207, new HKHixFixPressHandler(C101207_AllMercenData_Back.parseData));  //佣兵-列表数据 
		cmmdMap.AddOrReplace(-101209, new HKHixFixPressHandler(C101209_MercenDelete_Back.parseData));  //佣兵-解雇返回 
		cmmdMap.AddOrReplace(-101210, new HKHixFixPressHandler(C101210_MercenUpdatePreview_Back.parseData));  //佣兵-增幅预览 
		cmmdMap.AddOrReplace(-101211, new HKHixFixPressHandler(C101211_MercenStoneExchange_Back.parseData));  //佣兵-增幅石兑换 
		cmmdMap.AddOrReplace(-101212, new HKHixFixPressHandler(C101212_OpenMercenRecruitWin_Back.parseData));  //佣兵-打开招募窗口 
		cmmdMap.AddOrReplace(-101215, new HKHixFixPressHandler(C101215_MercenBuyPostion_Back.parseData));  //佣兵-购买位置返回 
		cmmdMap.AddOrReplace(-101218, new HKHixFixPressHandler(C101218_MercenLoyalty_Back.parseData));  //佣兵-忠诚度变化返回 
		cmmdMap.AddOrReplace(-101250, new HKHixFixPressHandler(C101250_MercenResonanceUpLevel_Back.parseData));  //佣兵-共鸣升级 
		cmmdMap.AddOrReplace(-101227, new HKHixFixPressHandler(C101227_DungeonKillModel_Back.parseData));  //佣兵-击杀魔物战报 
		// -103801 is the only -1038xx code in the table, placed inside the -1012xx run.
		cmmdMap.AddOrReplace(-103801, new HKHixFixPressHandler(C103801_MercenHunGetAll_Back.parseData));  //佣兵狩猎-获取返回 
		cmmdMap.AddOrReplace(-101221, new HKHixFixPressHandler(C101221_DungeonUnlock_Back.parseData));  //佣兵地牢-解锁房间 
		cmmdMap.AddOrReplace(-101222, new HKHixFixPressHandler(C101222_DungeonUpgrade_Back.parseData));  //佣兵地牢-升级房间 
		cmmdMap.AddOrReplace(-101223, new HKHixFixPressHandler(C101223_DungeonHarvest_Back.parseData));  //佣兵地牢-一键收获 
		cmmdMap.AddOrReplace(-101233, new HKHixFixPressHandler(C101233_DungeonTrapOutput_Back.parseData));  //佣兵地牢-陷阱产量 
		cmmdMap.AddOrReplace(-101234, new HKHixFixPressHandler(C101234_DungeonMercenOutput_Back.parseData));  //佣兵地牢-佣兵产量 
		cmmdMap.AddOrReplace(-101224, new HKHixFixPressHandler(C101224_DungeonTrapData_Back.parseData));  //佣兵地牢-陷阱数据返回 
		cmmdMap.AddOrReplace(-101225, new HKHixFixPressHandler(C101225_DungeonAttckData_Back.parseData));  //佣兵地牢-进攻数据返回 
		cmmdMap.AddOrReplace(-101232, new HKHixFixPressHandler(C101232_HKDungeonBaseData_Back.parseData));  //佣兵地牢-气血护盾数据返回 
		cmmdMap.AddOrReplace(-101230, new HKHixFixPressHandler(C101230_DungeonBattleData_Back.parseData));  //佣兵地牢-排名数据返回 
		cmmdMap.AddOrReplace(-101228, new HKHixFixPressHandler(C101228_DungeonMatchData_Back.parseData));  //佣兵地牢-对阵数据返回 
		cmmdMap.AddOrReplace(-101231, new HKHixFixPressHandler(C101231_DungeonOutputSort_Back.parseData));  //佣兵地牢-收益排序返回 
		cmmdMap.AddOrReplace(-101235, new HKHixFixPressHandler(C101235_DungeonSearch_Back.parseData));  //佣兵地牢-搜索返回 
		cmmdMap.AddOrReplace(-101237, new HKHixFixPressHandler(C101237_DungeonDeployModel_Back.parseData));  //佣兵地牢-布阵返回 
		cmmdMap.AddOrReplace(-101238, new HKHixFixPressHandler(C101238_DungeonRemoveModel_Back.parseData));  //佣兵地牢-撤阵返回 
		cmmdMap.AddOrReplace(-101229, new HKHixFixPressHandler(C101229_DungeonMoveModel_Back.parseData));  //佣兵地牢-移防模型 
		cmmdMap.AddOrReplace(-101226, new HKHixFixPressHandler(C101226_DungeonBattleAward_Back.parseData));  //佣兵地牢-战斗奖励逻辑 
		// -101240, -101241 and -101243 to -101247 finish the -1012xx run, with -101245 registered
		// after -101246. -101242 has no handler.
		cmmdMap.AddOrReplace(-101240, new HKHixFixPressHandler(C101240_DungeonGatherSigleRoom_Back.parseData));  //佣兵地牢1-支持佣兵集结 
		cmmdMap.AddOrReplace(-101241, new HKHixFixPressHandler(C101241_DungeonGatherAllRoom_Back.parseData));  //佣兵地牢2-全体佣兵集结 
		cmmdMap.AddOrReplace(-101243, new HKHixFixPressHandler(C101243_DungeonHotMessage_Back.parseData));  //佣兵地牢-地牢热点信息 
		cmmdMap.AddOrReplace(-101244, new HKHixFixPressHandler(C101244_DungeonScoreList_Back.parseData));  //佣兵地牢-地牢积分表 
		cmmdMap.AddOrReplace(-101246, new HKHixFixPressHandler(C101246_DungeonDiamondSurprise_Back.parseData));  //佣兵地牢-产出随机钻石 
		cmmdMap.AddOrReplace(-101245, new HKHixFixPressHandler(C101245_DungeonGetDiamondSurprise_Back.parseData));  //佣兵地牢-领取随机钻石 
		cmmdMap.AddOrReplace(-101247, new HKHixFixPressHandler(C101247_DungeonBattleNotice_Back.parseData));  //佣兵地牢-布阵战报通知 
		// -100608 is registered beside the -10084x codes rather than with -100601 to -100607.
		// -100601 itself is registered much later.
		cmmdMap.AddOrReplace(-100608, new HKHixFixPressHandler(C100608_LiveNessValue_Back.parseData));  //活跃度数值更新 
		cmmdMap.AddOrReplace(-100841, new HKHixFixPressHandler(C100841_LiveNessActiveSyc_Back.parseData));  //活跃数据同步 
		cmmdMap.AddOrReplace(-100842, new HKHixFixPressHandler(C100842_LiveNessActive_Back.parseData));  //活力操作 
		cmmdMap.AddOrReplace(-100843, new HKHixFixPressHandler(C100843_LiveNessGetReward_Back.parseData));  //领取奖励返回 
		// -105001 to -105007 are registered here except -105003, which has no handler.
		cmmdMap.AddOrReplace(-105001, new HKHixFixPressHandler(C105001_TurnedInfoBack.parseData));  //主角卡牌翻面返回 
		cmmdMap.AddOrReplace(-105002, new HKHixFixPressHandler(C105002_TurnedUpgrageback.parseData));  //卡牌升级返回 
		cmmdMap.AddOrReplace(-105004, new HKHixFixPressHandler(C105004_TurnedAddFormBack.parseData));  //卡牌加阵返回 
		cmmdMap.AddOrReplace(-105005, new HKHixFixPressHandler(C105005_TurnedSpellUpgradeBack.parseData));  //卡牌体术升级返回 
		cmmdMap.AddOrReplace(-105006, new HKHixFixPressHandler(C105006_TurnedConditionBack.parseData));  //卡牌阵容属性变化 
		cmmdMap.AddOrReplace(-105007, new HKHixFixPressHandler(C105007_TurnedColumnUpdate.parseData));  //卡牌列数解锁 
		
		// The -1008xx task codes are split into three groups: -100801, -100802 and -100806; the
		// -10082x and -10083x codes; and -100851 and -100852.
		cmmdMap.AddOrReplace(-100801, new HKHixFixPressHandler(C100801_TaskData_Back.parseData));  //领取任务数据 
		cmmdMap.AddOrReplace(-100802, new HKHixFixPressHandler(C100802_TaskState_Back.parseData));  //任务状态修改 
		
		// Stored under -100806, although its class name contains a doubled underscore. The key
		// comes from the literal, not the name.
		cmmdMap.AddOrReplace(-100806, new HKHixFixPressHandler(C100806__Movement_Back.parseData));  //任务状态修改 
		cmmdMap.AddOrReplace(-100821, new HKHixFixPressHandler(C100821_TaskDailyData_Back.parseData));  //每日任务数据（包括试炼和平时） 
		cmmdMap.AddOrReplace(-100822, new HKHixFixPressHandler(C100822_TaskDailyUpdate_Back.parseData));  //任务更新，更新单个任务 
		cmmdMap.AddOrReplace(-100831, new HKHixFixPressHandler(C100831_TaskGuideNoviceAllData_Back.parseData));  //新手引导任务 推送前三个激活的数据 
		cmmdMap.AddOrReplace(-100833, new HKHixFixPressHandler(C100833_TaskGuideNoviceData_Back.parseData));  //新手引导任务 推送更新数据 
		cmmdMap.AddOrReplace(-100851, new HKHixFixPressHandler(C100851_TaskTargetNew_Back.parseData));  //新任务目标系统可领奖 
		cmmdMap.AddOrReplace(-100852, new HKHixFixPressHandler(C100852_TaskTargetGetReward_Back.parseData));  //新任务目标系统领奖 
		
		// -40000 and -40001 have only five digits. Keys are plain integers, so shorter codes work
		// the same way: getMsgPress(-40001) returns the C40001_SessionClose handler.
		cmmdMap.AddOrReplace(-40000, new HKHixFixPressHandler(C40000_DATAERROR.parseData));  //数据错误 
		cmmdMap.AddOrReplace(-40001, new HKHixFixPressHandler(C40001_SessionClose.parseData));  //会话关闭 
		// Only -100901, -100902 and -100906 are registered in this block. The other -1009xx codes
		// -100908 to -100912 and -100920 come near the end.
		cmmdMap.AddOrReplace(-100901, new HKHixFixPressHandler(C100901_AttackHurtBack.parseData));  //角色挨打伤害 
		cmmdMap.AddOrReplace(-100902, new HKHixFixPressHandler(C100902_SpritePlaySkill.parseData));  //角色施放技能 
		cmmdMap.AddOrReplace(-100906, new HKHixFixPressHandler(C_100906_BianShen_Back.parseData));  //变身返回 
		// The -1013xx codes are split into several blocks: -101301 to -101311, -101321 to -101326,
		// -101361 to -101379 below, and -101331 to -101344 much later. -101326 is registered
		// before -101322.
		cmmdMap.AddOrReplace(-101301, new HKHixFixPressHandler(C_101301_StartMathTarget.parseData));  //竞技场-开始匹配 
		cmmdMap.AddOrReplace(-101302, new HKHixFixPressHandler(C_101302_EnterJingjiChang.parseData));  //竞技场-进入竞技场 
		cmmdMap.AddOrReplace(-101303, new HKHixFixPressHandler(C_101303_RedyFightCountDownTime.parseData));  //竞技场-准备战斗倒计时 
		cmmdMap.AddOrReplace(-101304, new HKHixFixPressHandler(C_101304_RewardJingJiChang.parseData));  //竞技场-奖励 
		cmmdMap.AddOrReplace(-101305, new HKHixFixPressHandler(C_101305_ShenFuShowOrHide.parseData));  //竞技场-神符显示或隐藏 
		cmmdMap.AddOrReplace(-101306, new HKHixFixPressHandler(C_101306_ShenFuResult.parseData));  //竞技场-神符结果 
		cmmdMap.AddOrReplace(-101307, new HKHixFixPressHandler(C_101307_CancelMatchingBack.parseData));  //竞技场-取消匹配返回 
		cmmdMap.AddOrReplace(-101308, new HKHixFixPressHandler(C_101308_SingleFightingDataBack.parseData));  //竞技场-单场战斗数据返回 
		cmmdMap.AddOrReplace(-101309, new HKHixFixPressHandler(C_101309_OtherPlayerInfoBack.parseData));  //竞技场-其他玩家信息返回 
		cmmdMap.AddOrReplace(-101310, new HKHixFixPressHandler(C_101310_1V1RankingListDataBack.parseData));  //竞技场-1V1排行榜数据返回 
		cmmdMap.AddOrReplace(-101311, new HKHixFixPressHandler(C_101311_JingJiChangInvitationAsk.parseData));  //竞技场-邀请 
		cmmdMap.AddOrReplace(-101321, new HKHixFixPressHandler(C_101321_LeiTaiSai_Open.parseData));  //擂台赛-开启 
		cmmdMap.AddOrReplace(-101326, new HKHixFixPressHandler(C_101326_LeiTaiSai_ApplyResult.parseData));  //擂台赛-报名结果 
		cmmdMap.AddOrReplace(-101322, new HKHixFixPressHandler(C_101322_LeiTaiSaiMatchIngRole.parseData));  //擂台赛-匹配中的角色 
		cmmdMap.AddOrReplace(-101323, new HKHixFixPressHandler(C_101323_LeiTaiSaiRedayFight_Back.parseData));  //擂台赛-准备战斗 
		// This is the only -10132x entry whose class name lacks the C_ prefix. The prefix is part
		// of the class name only; the key is still -101324.
		cmmdMap.AddOrReplace(-101324, new HKHixFixPressHandler(C101324_FightResult_Back.parseData));  //擂台赛-战斗结果 
		cmmdMap.AddOrReplace(-101325, new HKHixFixPressHandler(C_101325_LeiTaiSaiInfo.parseData));  //擂台赛-信息 
		// -101361 to -101379 leave out -101367, -101369 and -101375, so those codes have no
		// handler.
		cmmdMap.AddOrReplace(-101361, new HKHixFixPressHandler(C101361_HuntKillJoinMatch.parseData));  //猎杀-加入匹配 
		cmmdMap.AddOrReplace(-101362, new HKHixFixPressHandler(C101362_HuntKillCancelMatch.parseData));  //猎杀-取消匹配 
		cmmdMap.AddOrReplace(-101363, new HKHixFixPressHandler(C101363_HuntKillEnterLieShaScene.parseData));  //猎杀-进入猎杀场景 
		cmmdMap.AddOrReplace(-101364, new HKHixFixPressHandler(C101364_RedyFightCountDownTime.parseData));  //猎杀-准备战斗倒计时 
		cmmdMap.AddOrReplace(-101365, new HKHixFixPressHandler(C101365_HuntKillRoleDead.parseData));  //猎杀-角色死亡 
		cmmdMap.AddOrReplace(-101366, new HKHixFixPressHandler(C101366_Settlement.parseData));  //猎杀-结算 
		cmmdMap.AddOrReplace(-101368, new HKHixFixPressHandler(C101368_HuntKillOtherJoinMatch.parseData));  //猎杀-其他人加入匹配 
		cmmdMap.AddOrReplace(-101370, new HKHixFixPressHandler(C101370_HuntKillEnterXueXingScene.parseData));  //猎杀-进入血腥场景 
		cmmdMap.AddOrReplace(-101371, new HKHixFixPressHandler(C101371_huntkillChangeRoomName.parseData));  //猎杀-修改房间名 
		cmmdMap.AddOrReplace(-101372, new HKHixFixPressHandler(C101372_HuntKillRecord.parseData));  //猎杀-记录 
		cmmdMap.AddOrReplace(-101373, new HKHixFixPressHandler(C101373_HuntKillMyRanking.parseData));  //猎杀-我的排名 
		cmmdMap.AddOrReplace(-101374, new HKHixFixPressHandler(C101374_HuntKillChangeHost.parseData));  //猎杀-更换房主 
		cmmdMap.AddOrReplace(-101376, new HKHixFixPressHandler(C101376_HuntKillXueXingLastTime.parseData));  //猎杀-血腥剩余时间 
		cmmdMap.AddOrReplace(-101377, new HKHixFixPressHandler(C101377_AddBuffShenFu.parseData));  //猎杀-添加神符Buff 
		cmmdMap.AddOrReplace(-101378, new HKHixFixPressHandler(C101378_ClearBuffShenFu.parseData));  //猎杀-清除神符Buff 
		cmmdMap.AddOrReplace(-101379, new HKHixFixPressHandler(C101379_HuntKillKilledTips.parseData));  //猎杀-击杀提示 
		// The -1027xx codes are -102701 to -102708 without -102705.
		cmmdMap.AddOrReplace(-102701, new HKHixFixPressHandler(C102701_Ladder_Data_Back.parseData));  //天梯-数据返回 
		cmmdMap.AddOrReplace(-102702, new HKHixFixPressHandler(C102702_Employee_Layout_Data_Back.parseData));  //天梯-布阵数据返回 
		cmmdMap.AddOrReplace(-102703, new HKHixFixPressHandler(C102703_Employee_Layout_Save_Back.parseData));  //天梯-布阵保存返回 
		cmmdMap.AddOrReplace(-102704, new HKHixFixPressHandler(C102704_Ladder_Fight_Init.parseData));  //天梯-战斗初始化 
		cmmdMap.AddOrReplace(-102706, new HKHixFixPressHandler(C102706_Ladder_Fight_Over_Back.parseData));  //天梯-战斗结束返回 
		cmmdMap.AddOrReplace(-102707, new HKHixFixPressHandler(C102707_Ladder_Battle_Log_Back.parseData));  //天梯-战报返回 
		cmmdMap.AddOrReplace(-102708, new HKHixFixPressHandler(C102708_Ladder_Battle_Ready_Back.parseData));  //天梯-战斗准备返回 
		// The -1015xx run has -101501, -101502, -101504 to -101511, -101513 and -101515. -101503,
		// -101512 and -101514 have no handler.
		cmmdMap.AddOrReplace(-101501, new HKHixFixPressHandler(C_101501_ShiLianSetMercenBack.parseData));  //试炼之地返回设置佣兵 
		cmmdMap.AddOrReplace(-101502, new HKHixFixPressHandler(C_101502_EnterShiLianZhiDi.parseData));  //进入试炼之地 
		cmmdMap.AddOrReplace(-101504, new HKHixFixPressHandler(C_101504_ShiLianSkipGroup.parseData));  //试炼之地-跳怪下一波 
		cmmdMap.AddOrReplace(-101505, new HKHixFixPressHandler(C_101505_MonsterBirth.parseData));  //试炼之地-怪物出生 
		cmmdMap.AddOrReplace(-101506, new HKHixFixPressHandler(C_101506_UpdateBossHP.parseData));  //试炼之地-更新Boss血量 
		cmmdMap.AddOrReplace(-101507, new HKHixFixPressHandler(C_101507_ShowEndlessTip.parseData));  //试炼之地-无尽tips 
		cmmdMap.AddOrReplace(-101508, new HKHixFixPressHandler(C_101508_ShiLianBattleAward.parseData));  //试炼之地-试炼结算 
		cmmdMap.AddOrReplace(-101509, new HKHixFixPressHandler(C_101509_ShiLianReconnection.parseData));  //试炼之地-试炼重连 
		cmmdMap.AddOrReplace(-101510, new HKHixFixPressHandler(C_101510_ShiLianReleaseSkill.parseData));  //试炼之地-释放技能 
		cmmdMap.AddOrReplace(-101511, new HKHixFixPressHandler(C_101511_ShiLianShenfuDead.parseData));  //试炼之地-佣兵死亡 
		cmmdMap.AddOrReplace(-101513, new HKHixFixPressHandler(C_101513_GetSkipLastCDTime.parseData));  //试炼之地-获取跳怪剩余CD时间 
		cmmdMap.AddOrReplace(-101515, new HKHixFixPressHandler(C_101515_ShiLianBasicData.parseData));  //试炼之地-试炼之地基本数据 
		// -101601 to -101610 are registered here except -101609.
		cmmdMap.AddOrReplace(-101601, new HKHixFixPressHandler(C101601_ApplayEnterQueRomit.parseData));  //请求进入缺失的房间-101601 
		cmmdMap.AddOrReplace(-101602, new HKHixFixPressHandler(C101602_QueRomitMapInfoBack.parseData));  //缺失的房间下一张地图数据-101602 
		cmmdMap.AddOrReplace(-101603, new HKHixFixPressHandler(C101603_ApplayNextDice.parseData));  //请求继续投掷-101603 
		cmmdMap.AddOrReplace(-101604, new HKHixFixPressHandler(C101604_QueRomitTriggerFinish.parseData));  //通过格子触发-101604 
		cmmdMap.AddOrReplace(-101605, new HKHixFixPressHandler(C101605_QueRomitBuyDiceNumBack.parseData));  //缺失的房间购买骰子数-101605 
		cmmdMap.AddOrReplace(-101606, new HKHixFixPressHandler(C101606_ApplayNextRoomBack.parseData));  //请求进入下一个缺失的房间数据-101606 
		cmmdMap.AddOrReplace(-101607, new HKHixFixPressHandler(C101607_AskQRTriggerServerParam.parseData));  //缺失的房间终点奖励-101607 
		cmmdMap.AddOrReplace(-101608, new HKHixFixPressHandler(C101608_QueRomitIsPass.parseData));  //缺失的房间是否通关-101608 
		cmmdMap.AddOrReplace(-101610, new HKHixFixPressHandler(C101610_QueRomitQuit.parseData));  //提前退出缺失的房间-101610 
		
		// -200002 is registered before -200001. These six-digit keys lie outside the -1xxxxx range
		// but are handled the same way.
		cmmdMap.AddOrReplace(-200002, new HKHixFixPressHandler(C_200002ConnectionServer.parseData));  //连接服务器用户名密码 
		cmmdMap.AddOrReplace(-200001, new HKHixFixPressHandler(C200001LoginAcrossServerBack.parseData));  //跨服登录返回 
		
		// The -1022xx run covers -102201 to -102227 without -102205, -102211 and -102216.
		cmmdMap.AddOrReplace(-102201, new HKHixFixPressHandler(C_102201_GuildCreate.parseData));  //创建公会 
		cmmdMap.AddOrReplace(-102202, new HKHixFixPressHandler(C_102202_GuildJoin.parseData));  //申请加入 
		cmmdMap.AddOrReplace(-102203, new HKHixFixPressHandler(C_102203_GuildReplyJoin.parseData));  //回复申请 
		cmmdMap.AddOrReplace(-102204, new HKHixFixPressHandler(C_102204_GuildRemoveMember.parseData));  //请离成员 
		cmmdMap.AddOrReplace(-102206, new HKHixFixPressHandler(C_102206_GuildUpGrade.parseData));  //升级 
		cmmdMap.AddOrReplace(-102207, new HKHixFixPressHandler(C_102207_GuildChangeplaces.parseData));  //职位发生变更 
		cmmdMap.AddOrReplace(-102208, new HKHixFixPressHandler(C_102208_GuildDissolution.parseData));  //公会解散 
		cmmdMap.AddOrReplace(-102209, new HKHixFixPressHandler(C_102209_GuildGetList.parseData));  //获取列表 
		cmmdMap.AddOrReplace(-102210, new HKHixFixPressHandler(C_102210_GuildGetMemberList.parseData));  //请求成员列表 
		cmmdMap.AddOrReplace(-102212, new HKHixFixPressHandler(C_102212_GuildGetReplyList.parseData));  //请求审请列表 
		cmmdMap.AddOrReplace(-102213, new HKHixFixPressHandler(C_102213_GuildAllRefuset.parseData));  //全部拒绝 
		cmmdMap.AddOrReplace(-102214, new HKHixFixPressHandler(C_102214_GuildDonation.parseData));  //捐赠公会祭坛 
		cmmdMap.AddOrReplace(-102215, new HKHixFixPressHandler(C_102215_GuildDonation_ResetNum.parseData));  //清空次数所需大厅等级 
		cmmdMap.AddOrReplace(-102217, new HKHixFixPressHandler(C_102217_GuildOfflineRewards.parseData));  //公会大厅离线经验领取 
		cmmdMap.AddOrReplace(-102218, new HKHixFixPressHandler(C_102218_GuildReceiveAltarGift.parseData));  //领取公会祭坛奖励 
		cmmdMap.AddOrReplace(-102219, new HKHixFixPressHandler(C_102219_GuildTips.parseData));  //公会提示 
		cmmdMap.AddOrReplace(-102220, new HKHixFixPressHandler(C_102220_GuildSetLimit.parseData));  //设置公会自动审批条件 
		cmmdMap.AddOrReplace(-102221, new HKHixFixPressHandler(C_102221_GuildGetLog.parseData));  //获取公会日志 
		cmmdMap.AddOrReplace(-102222, new HKHixFixPressHandler(C_102222_GuildChangeIcon.parseData));  //更换公会头像图标 
		cmmdMap.AddOrReplace(-102223, new HKHixFixPressHandler(C_102223_GuildChangeNotice.parseData));  //修改公会宣言 
		cmmdMap.AddOrReplace(-102224, new HKHixFixPressHandler(C_102224_GuildWelfareUpGrade.parseData));  //公会福利升级 
		cmmdMap.AddOrReplace(-102225, new HKHixFixPressHandler(C_102225_GuildOtherPlayerRefresh.parseData));  //广播信息给公会成员 
		cmmdMap.AddOrReplace(-102226, new HKHixFixPressHandler(C_102226_GuildInviteBack.parseData));  //邀请数据返回 
		cmmdMap.AddOrReplace(-102227, new HKHixFixPressHandler(C_102227_GuildExpChangeBack.parseData));  //公会职位变更通知 
		// Only -104301 and -104303 to -104305 are registered from -1043xx. -104302 has no handler.
		cmmdMap.AddOrReplace(-104301, new HKHixFixPressHandler(C_104301_GuildMercenHunList.parseData));  //佣兵狩猎-公会佣兵列表请求返回 
		cmmdMap.AddOrReplace(-104303, new HKHixFixPressHandler(C_104303_SendGuildMercenHunMsg.parseData));  //佣兵狩猎-全体成员消息推送 
		
		cmmdMap.AddOrReplace(-104304, new HKHixFixPressHandler(C_104304_DonationGuildMercenHun.parseData));  //佣兵狩猎-捐献佣兵返回 
		cmmdMap.AddOrReplace(-104305, new HKHixFixPressHandler(C_104305_ReceiveGuildMercenHun.parseData));  //佣兵狩猎-领取佣兵返回 
		
		// The -1028xx codes registered are -102801 to -102804 and -102807 to -102809.
		cmmdMap.AddOrReplace(-102801, new HKHixFixPressHandler(C_102801_GetTeamList.parseData));  //创建组队 
		cmmdMap.AddOrReplace(-102802, new HKHixFixPressHandler(C_102802_ChangeTeam.parseData));  //跟换队伍 
		cmmdMap.AddOrReplace(-102803, new HKHixFixPressHandler(C_102803_RemoveTeam.parseData));  //退出队伍 
		cmmdMap.AddOrReplace(-102804, new HKHixFixPressHandler(C_102804_IsHaveTeam.parseData));  //判断是否有队伍 
		cmmdMap.AddOrReplace(-102807, new HKHixFixPressHandler(C_102807_TeamInviteList_Back.parseData));  //获得最近吧队伍 
		cmmdMap.AddOrReplace(-102808, new HKHixFixPressHandler(C_102808_GetTeamSendInvite.parseData));  //组队邀请 
		cmmdMap.AddOrReplace(-102809, new HKHixFixPressHandler(C_102809_JoinTeamSuccess.parseData));  //加入队伍请求 
		// The -1040xx codes come in two runs: -104001 to -104004 with -104006 to -104010, and
		// after a gap -104014 to -104018. -104005 and -104011 to -104013 have no handler.
		cmmdMap.AddOrReplace(-104001, new HKHixFixPressHandler(C_104001_RiftGetList_Back.parseData));  //兽界乱流-请求信息队伍列表返回 
		cmmdMap.AddOrReplace(-104002, new HKHixFixPressHandler(C_104002_RiftEnterForDefense_Back.parseData));  //兽界乱流-请求 进入兽界乱流申请房间 
		cmmdMap.AddOrReplace(-104003, new HKHixFixPressHandler(C_104003_RiftApplyDenseNotice_Back.parseData));  //兽界乱流-队伍申请请请求返回 
		cmmdMap.AddOrReplace(-104004, new HKHixFixPressHandler(C_104004_RiftHandleApplyDefense_Back.parseData));  //兽界乱流-申请处理 
		cmmdMap.AddOrReplace(-104006, new HKHixFixPressHandler(C_104006_TeamClassifyInviteList_Back.parseData));  //兽界乱流-申请队长列表返回 
		cmmdMap.AddOrReplace(-104007, new HKHixFixPressHandler(C_104007_RiftCheckDetail_Back.parseData));  //兽界乱流-查看收益返回 
		cmmdMap.AddOrReplace(-104008, new HKHixFixPressHandler(C_104008_RiftGetProfit_Back.parseData));  //兽界乱流-获得收益 
		cmmdMap.AddOrReplace(-104009, new HKHixFixPressHandler(C_104009_RiftTeamApplyList_Back.parseData));  //兽界乱流-队伍申请处理结果 
		cmmdMap.AddOrReplace(-104010, new HKHixFixPressHandler(C_104010_RiftShowGrade_Back.parseData));  //兽界乱流-显示评价 
		
		cmmdMap.AddOrReplace(-104014, new HKHixFixPressHandler(C_104014_RiftTeamPlayerLord_Back.parseData));  //兽界乱流通知 
		
		cmmdMap.AddOrReplace(-104015, new HKHixFixPressHandler(C_104015_RiftLoadSceneTimeout_Back.parseData));  //兽界乱流_加载度过时间通知 
		cmmdMap.AddOrReplace(-104016, new HKHixFixPressHandler(C_104016_RiftReborn_Back.parseData));  //兽界乱流_小队复活 
		cmmdMap.AddOrReplace(-104017, new HKHixFixPressHandler(C_104017_RiftSetLastTiem_Back.parseData));  //兽界乱流_战斗剩余时间 
		cmmdMap.AddOrReplace(-104018, new HKHixFixPressHandler(C_104018_RiftRebornCrystal_Back.parseData));  //兽界乱流_获取复活水晶 
		
		// The -1018xx codes are -101801 to -101808 without -101804.
		cmmdMap.AddOrReplace(-101801, new HKHixFixPressHandler(C_101801_SetShopList.parseData));  //配置商店列表 
		cmmdMap.AddOrReplace(-101802, new HKHixFixPressHandler(C_101802_BuyShopItem_Back.parseData));  //购买商城道具_101802 
		cmmdMap.AddOrReplace(-101803, new HKHixFixPressHandler(C_101803_GuildShop_Back.parseData));  //商城_公会商城_101803 
		cmmdMap.AddOrReplace(-101805, new HKHixFixPressHandler(C_101805_JingJiChangShop_Back.parseData));  //商城_竞技场商城_101805 
		cmmdMap.AddOrReplace(-101806, new HKHixFixPressHandler(C_101806_PersonalLimitShopPrice_Back.parseData));  //商城_个人限时商店_展示商品价格_101806 
		cmmdMap.AddOrReplace(-101807, new HKHixFixPressHandler(C_101807_Shop_SingleItem_Back.parseData));  //商城_商店物品更新_101807 
		cmmdMap.AddOrReplace(-101808, new HKHixFixPressHandler(C_101808_LimitTimeShop_Back.parseData));  //限时商店_全返回_101808 
		
		// From here on, codes from many ranges are mixed: -101700, -101701, then -100601, then
		// -102002 and -102000. Each entry stands alone, since lookups do not depend on neighbours.
		cmmdMap.AddOrReplace(-101700, new HKHixFixPressHandler(C101700_GrowupPreview.parseData));  //开启基金面板 
		cmmdMap.AddOrReplace(-101701, new HKHixFixPressHandler(C101701_Growup_Back.parseData));  //购买基金-101701 
		cmmdMap.AddOrReplace(-100601, new HKHixFixPressHandler(C100601_PlayerLevelUp.parseData));  //玩家角色升级 
		cmmdMap.AddOrReplace(-102002, new HKHixFixPressHandler(C_102002_NetDelayTest.parseData));  //网络延迟测试-102002 
		cmmdMap.AddOrReplace(-102000, new HKHixFixPressHandler(C_102000HeartBack.parseData));  //心跳返回 
		cmmdMap.AddOrReplace(-102301, new HKHixFixPressHandler(C_102301_RankingListData_Back.parseData));  //排行榜数据返回 
		// -102401 and -102402 are followed by -102502 before -102501, then -102503, -102506,
		// -103601, -102504 and -102505. The -1025xx codes are split around -103601.
		cmmdMap.AddOrReplace(-102401, new HKHixFixPressHandler(C102401_SignInData_Back.parseData));  //签到数据返回-102401 
		cmmdMap.AddOrReplace(-102402, new HKHixFixPressHandler(C102402_DoSignIn_Back.parseData));  //抽取签到奖励-102402 
		cmmdMap.AddOrReplace(-102502, new HKHixFixPressHandler(C102502_GiftData_Back.parseData));  //在线礼包数据返回-102502 
		cmmdMap.AddOrReplace(-102501, new HKHixFixPressHandler(C102501_GiftState_Back.parseData));  //在线礼包状态返回-102501 
		cmmdMap.AddOrReplace(-102503, new HKHixFixPressHandler(C102503_GetActivityAllState_Back.parseData));  //活动的开关信息返回-102503 
		cmmdMap.AddOrReplace(-102506, new HKHixFixPressHandler(C102506_ActivitySwith.parseData));  //活动开启状态 
		cmmdMap.AddOrReplace(-103601, new HKHixFixPressHandler(C103601_GrowupFund_Init.parseData));  //成长基金初始化 
		cmmdMap.AddOrReplace(-102504, new HKHixFixPressHandler(C102504_BathHolyLightEnterExit.parseData));  //沐浴圣光进入退出_102504 
		cmmdMap.AddOrReplace(-102505, new HKHixFixPressHandler(C102505_BathHolyLightUpdateTimes.parseData));  //沐浴圣光更新玩家扣次数_102505 
		// -103304 is registered before -103301 to -103303. All four are separate keys whatever
		// their order.
		cmmdMap.AddOrReplace(-103304, new HKHixFixPressHandler(C103304_Carnival_Data_Back.parseData));  //周周有礼-数据返回_103304 
		cmmdMap.AddOrReplace(-103301, new HKHixFixPressHandler(C103301_Activity_Init.parseData));  //限时活动-初始化数据_103301 
		cmmdMap.AddOrReplace(-103302, new HKHixFixPressHandler(C103302_Activity_GetReward_Back.parseData));  //限时活动-领取返回_103302 
		cmmdMap.AddOrReplace(-103303, new HKHixFixPressHandler(C103303_Activity_Single_Tab_Data_Back.parseData));  //限时活动-单个数据返回_103303 
		cmmdMap.AddOrReplace(-101900, new HKHixFixPressHandler(C101900_OtherHeroInfoData_Back.parseData));  //其他玩家信、息数据返回_101900 
		cmmdMap.AddOrReplace(-101901, new HKHixFixPressHandler(C101901_OtherHeroInfo_Vibrate_Back.parseData));  //通知玩家查看信息-101900 
		// -100514 to -100517 are contiguous, extending the -1005xx entries registered near the top
		// of the method.
		cmmdMap.AddOrReplace(-100514, new HKHixFixPressHandler(C100514_Chest_Open_Back.parseData));  //开水晶宝箱-返回 
		cmmdMap.AddOrReplace(-100515, new HKHixFixPressHandler(C100515_ItemRefinerly.parseData));  //请求洗炼100515 
		cmmdMap.AddOrReplace(-100516, new HKHixFixPressHandler(C100516_RefinerlySave.parseData));  //请求保存洗炼结果100515 
		cmmdMap.AddOrReplace(-100517, new HKHixFixPressHandler(C100517_ItemMerge_Back.parseData));  //装备熔炼-返回_100517 
		// The -1013xx codes here are -101331, -101332, -101334, -101336 to -101338 and -101340 to
		// -101344. -101333, -101335 and -101339 have no handler.
		cmmdMap.AddOrReplace(-101331, new HKHixFixPressHandler(C101331_EnterWorldBossScene_Back.parseData));  //请求世界boss退出_101331 
		cmmdMap.AddOrReplace(-101332, new HKHixFixPressHandler(C_101332_WorldBossHP_Back.parseData));  //世界BOSS血量-101332 
		cmmdMap.AddOrReplace(-101334, new HKHixFixPressHandler(C_101334_WorldBoss_Back.parseData));  //世界BOSS返回-101334 
		cmmdMap.AddOrReplace(-101336, new HKHixFixPressHandler(C_101336_GuildWorldBossHP_Back.parseData));  //世界BOSS血量-101336 
		cmmdMap.AddOrReplace(-101337, new HKHixFixPressHandler(C_101337_GuildWorldBossRecord_Back.parseData));  //世界BOSS战报数据-101337 
		cmmdMap.AddOrReplace(-101338, new HKHixFixPressHandler(C_101338_GuildWorldBossState_Back.parseData));  //世界BOSS状态-101338 
		cmmdMap.AddOrReplace(-101340, new HKHixFixPressHandler(C_101340_GuildWorldBossHurtTop_Back.parseData));  //伤害排序-101340 
		cmmdMap.AddOrReplace(-101341, new HKHixFixPressHandler(C_101341_GuildBossReviveLife_Back.parseData));  //复活-101341 
		cmmdMap.AddOrReplace(-101342, new HKHixFixPressHandler(C_101342_GuildBossDead_Back.parseData));  //死亡-101342 
		cmmdMap.AddOrReplace(-101343, new HKHixFixPressHandler(C_101343_GuildBossBuyEnterNum_Back.parseData));  //进入次数-101343 
		cmmdMap.AddOrReplace(-101344, new HKHixFixPressHandler(C_101344_GuildBossResetLevel_Back.parseData));  //恢复难度-101344 
		cmmdMap.AddOrReplace(-100912, new HKHixFixPressHandler(C100912_EatHpMpPool_Back.parseData));  //玩家吃药返回-100912 
		// -102902 and -102903 are registered before -102901, then -102904 to -102906.
		cmmdMap.AddOrReplace(-102902, new HKHixFixPressHandler(C102902_TimeSpaceDataBack.parseData));  //时空幻境数据返回-102902 
		cmmdMap.AddOrReplace(-102903, new HKHixFixPressHandler(C102903_TimeSpaceBuyTimesBack.parseData));  //购买时空幻境次数返回-102903 
		cmmdMap.AddOrReplace(-102901, new HKHixFixPressHandler(C102901_EnterTimeSpaceScene.parseData));  //进入退出时空地图-102901 
		cmmdMap.AddOrReplace(-102904, new HKHixFixPressHandler(C102904_TimeSpaceGradeBack.parseData));  //时空幻境评分-102904 
		cmmdMap.AddOrReplace(-102905, new HKHixFixPressHandler(C102905_TimeSpaceHeroReborn.parseData));  //英雄复活-102905 
		cmmdMap.AddOrReplace(-102906, new HKHixFixPressHandler(C102906_TimeSpaceRebornDamBack.parseData));  //复活伤害-102906 
		cmmdMap.AddOrReplace(-102601, new HKHixFixPressHandler(C102601_MonsterEnterEyes.parseData));  //妖灵出生 
		cmmdMap.AddOrReplace(-102602, new HKHixFixPressHandler(C102602_MonsterMoveToPoint.parseData));  //妖灵移动 
		// -100011 and, two lines below, -100013 sit apart from the login codes -100001 to -100009
		// near the top. -100010 and -100012 have no handler.
		cmmdMap.AddOrReplace(-100011, new HKHixFixPressHandler(C100011_GameParam.parseData));  //游戏参数 
		cmmdMap.AddOrReplace(-100908, new HKHixFixPressHandler(C100908_ServerRequestMonsters_Back.parseData));  //服务器要求查看怪物位置返回 
		cmmdMap.AddOrReplace(-100909, new HKHixFixPressHandler(C100909_MonsterMoveTarget.parseData));  //怪物移动到目标点 
		cmmdMap.AddOrReplace(-100013, new HKHixFixPressHandler(C100013_TokyoHot.parseData));  //东京热-明天再来 
		// This is the -100104 entry that the -1001xx block near the top skipped, so by the end of
		// the method getMsgPress(-100104) succeeds.
		cmmdMap.AddOrReplace(-100104, new HKHixFixPressHandler(C100104_MercenEnterEyes.parseData));  //佣兵进入 
		cmmdMap.AddOrReplace(-100911, new HKHixFixPressHandler(C100911_MercenPlaySpellMultiPlayer_Back.parseData));  //佣兵施法（多人）_100911 
		cmmdMap.AddOrReplace(-100910, new HKHixFixPressHandler(C100910_MercenFloow_Back.parseData));  //跟随100910 
		cmmdMap.AddOrReplace(-103101, new HKHixFixPressHandler(C103101_FashionState_Back.parseData));  //开启外观系统面板_103101 
		// -103201 to -103204 are contiguous, after the lone -103101 above.
		cmmdMap.AddOrReplace(-103201, new HKHixFixPressHandler(C103201_RechargeInfoBack.parseData));  //请求充值界面信息返回-103201 
		cmmdMap.AddOrReplace(-103202, new HKHixFixPressHandler(C103202_RechargeItemBack.parseData));  //每日充值物品界面信息返回-103202 
		cmmdMap.AddOrReplace(-103203, new HKHixFixPressHandler(C103203_YhlbInfoBack.parseData));  //请求勇猛礼包界面信息返回-103203 
		cmmdMap.AddOrReplace(-103204, new HKHixFixPressHandler(C103204_YhlbItemBack.parseData));  //每日勇猛礼包物品界面信息返回-103204 
		cmmdMap.AddOrReplace(-103401, new HKHixFixPressHandler(C_103041_PeerageInfo_Back.parseData));  //爵位_信息返回_103401 
		// -103501 to -103504 are contiguous.
		cmmdMap.AddOrReplace(-103501, new HKHixFixPressHandler(C103501_TitleInfoBack.parseData));  //称号信息返回_103501 
		cmmdMap.AddOrReplace(-103502, new HKHixFixPressHandler(C103502_TitleUninstall.parseData));  //称号卸载通知_103502 
		cmmdMap.AddOrReplace(-103503, new HKHixFixPressHandler(C103503_TitleProcInfoBack.parseData));  //称号系统进度信息_103503 
		cmmdMap.AddOrReplace(-103504, new HKHixFixPressHandler(C103504_Title_OtherPlayerRefresh.parseData));  //称号-通知其他玩家刷新称号系统_103504 
		// The -1041xx codes are registered in descending order, -104103, -104102, -104101, which
		// again has no effect on lookup.
		cmmdMap.AddOrReplace(-104103, new HKHixFixPressHandler(C104103_ReceiveVipGift.parseData));  //领取vip礼包_104103 
		cmmdMap.AddOrReplace(-104102, new HKHixFixPressHandler(C104102_BuyVipItem.parseData));  //购买vip折扣盒_104102 
		cmmdMap.AddOrReplace(-104101, new HKHixFixPressHandler(C104101_ViewViewBack.parseData));  //查看vip业面板_104101 
		// The class name here does not start with C, but the key is still the negated number,
		// -104201.
		cmmdMap.AddOrReplace(-104201, new HKHixFixPressHandler(RedTips_104201_Back.parseData));  //红点提示_收到红点提示，104201 
		cmmdMap.AddOrReplace(-102101, new HKHixFixPressHandler(C102101_CDK_Back.parseData));  //CDK兑换_102101 
		cmmdMap.AddOrReplace(-100920, new HKHixFixPressHandler(C_100920_HurtBack.parseData));  //广播伤害值给玩家 
		// This is the last registration. Any code not registered in this method misses in
		// getMsgPress and throws after logging, unless other code adds it to the public cmmdMap
		// directly.
		cmmdMap.AddOrReplace(-103901, new HKHixFixPressHandler(C_103901_InnerAdInfo_Back.parseData));  //953广告_获取服务端详细数据 
	}
}
