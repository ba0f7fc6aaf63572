/// <summary>
/// Holds the integer message codes that tag messages exchanged with the game server, grouped by
/// feature, plus four static connection settings. In most pairs a request uses a positive code and
/// its reply uses the same number negated, so LOGIN_ACCOUNT 100001 is answered by
/// LOGIN_ACCOUNT_BACK -100001. Many replies lack a positive partner, many requests lack a reply,
/// and some pairs break this sign rule, so match messages by their named constants instead of
/// negating values. Const values are compiled into each assembly that reads them, so changing one
/// means rebuilding those callers. The four static fields at the end are read at runtime instead.
/// </summary>
public class HKMsgCodeDefine
{
    /// <summary>
    /// Lies in the 400000 range, away from the gameplay codes that run from 100001 to 200002, and
    /// no -400000 reply is defined in this class.
    /// </summary>
    public const int GMCOMMOD = 400000;

    /// <summary>
    /// Sits next to GMCOMMOD at 400001 and likewise has no negated reply in this class.
    /// </summary>
    public const int CLIENT_LOG = 400001;

    /// <summary>
    /// Shares the value 102000 with SEND_HEARTBEAT further down, so both names denote the same
    /// message. A switch statement that lists both as case labels will not compile, because C#
    /// rejects duplicate constant case values.
    /// </summary>
    public const int HEART_PACKAGE = 102000;

    /// <summary>
    /// Negates 102000, so it answers the heartbeat under either of its two names, HEART_PACKAGE or
    /// SEND_HEARTBEAT.
    /// </summary>
    public const int HEART_PACKAGE_BACK = -102000;

    /// <summary>
    /// No constant here takes 102001, so the delay probe jumps from 102000 to 102002; its reply
    /// below follows the sign rule.
    /// </summary>
    public const int NET_DELAY = 102002;

    public const int NET_DELAY_BACK = -102002;

    /// <summary>
    /// Login codes open the 100000 block. No constant here uses 100002, so the role-list request
    /// follows at 100003.
    /// </summary>
    public const int LOGIN_ACCOUNT = 100001;

    public const int LOGIN_ACCOUNT_BACK = -100001;

    public const int LOGIN_ROLELIST = 100003;

    public const int LOGIN_ROLELIST_BACK = -100003;

    public const int LOGIN_JOINGAME = 100004;

    public const int LOGIN_JOINGAME_BACK = -100004;
    /// <summary>
    /// No 100005 request exists in this class, so this reply has no positive partner; it sits after
    /// the join-game reply -100004 only by number.
    /// </summary>
    public const int LOGIN_REQSCENEINFO_BACK = -100005;

    //请求初始数据
    public const int LOGIN_REQROLE_INFO = 100006;

    /// <summary>
    /// By the sign rule this negates LOGIN_REQROLE_INFO 100006, although the names differ; no other
    /// constant holds -100006.
    /// </summary>
    public const int LOGIN_ENTER_MAINCITY_BACK = -100006;
    /// <summary>
    /// Taken from the 103000 range rather than the login block, and no -103001 reply exists in this
    /// class.
    /// </summary>
    public const int MainCity_Leave = 103001;

    //查看角色是否能创建角色
    public const int LOGIN_CHECK_CREATEROLE = 100007;

    /// <summary>
    /// Pairs with LOGIN_CHECK_CREATEROLE by negation. The create and delete pairs that follow use
    /// 100008 and 100009 the same way.
    /// </summary>
    public const int LOGIN_CHECK_CREATEROLE_BACK = -100007;

    //请求创建角色
    public const int LOGIN_CREATEROLE = 100008;

    public const int LOGIN_CREATEROLE_BACK = -100008;

    //请求删除角色
    public const int LOGIN_DLETE_ROLE = 100009;

    /// <summary>
    /// Unlike the three role pairs before it, the view request 100010 below has no -100010 reply
    /// here.
    /// </summary>
    public const int LOGIN_DLETE_ROLE_BACK = -100009;


    //界面显示与关闭
    public const int LOGIN_OPENORCLOSE_VIEW = 100010;





    //---------角色

    //进入视野
    public const int ROLE_ENTEREYESHOT_BACK = -100101;

    //离开视野
    public const int SPRITE_LEAVEEYESHOT_BACK = -100102;

    //外形改变
    public const int SPRITE_CHANGE_AVATAR_BACK = -100103;

    /// <summary>
    /// MERCEN_ENTER_EYES further down holds -100104, and no constant here uses -100105. The
    /// eye-shot replies therefore run from -100101 to -100104 and then jump to this -100106.
    /// </summary>
    public const int SPRITE_ELEMENT_BACK = -100106;


    //角色移动
    public const int ROLE_INSTANCE_MOVE = 100201;

    /// <summary>
    /// Negates ROLE_INSTANCE_MOVE. Main-city movement has its own pair at 100202 rather than
    /// sharing this one.
    /// </summary>
    public const int ROLE_INSTANCE_MOVE_BACK = -100201;

    //客户端请求移动
    public const int ROLE_MAINCITY_MOVE = 100202;

    /// <summary>
    /// Negates ROLE_MAINCITY_MOVE. The position-correction reply -100203 that follows has no
    /// positive request in this class.
    /// </summary>
    public const int ROLE_MAINCITY_MOVE_BACK = -100202;

    //位臵修正
    public const int ROLE_POSTION_CORREC_BACK = -100203;

    /// <summary>
    /// Skill-driven movement takes 100205; no constant here uses 100204 in either sign.
    /// </summary>
    public const int ROLE_INSTANCE_MOVE_FORSKILL = 100205;
    public const int ROLE_INSTANCE_MOVE_FORSKILL_BACK = -100205;

    /// <summary>
    /// Continues the movement replies after -100205, with no 100206 request defined here.
    /// </summary>
    public const int ROBOT_INSTANCE_MOVE_BACK = -100206;





    //角色属性数据返回
    public const int SPRITE_PROPERTY_BACK = -100401;

    //角色死亡
    public const int SPRITE_DIE_BACK = -100403;

    //-------背包
    //角色身上物品返回

    public const int ITEM_BODYITEM_BACK = -100500;

    //背包初始化物品
    public const int ITEM_INIT_BACK = -100501;

    //背包删除物品
    public const int ITEM_DELETE_BACK = -100502;

    //客户端使用物品
    public const int ITEM_USE = 100503;
    /// <summary>
    /// Declared under ITEM_USE, but its value negates 100514, which no request here uses. ITEM_USE
    /// itself has no -100503 reply in this class.
    /// </summary>
    public const int OPEN_CHEST_BACK_100514 = -100514;

    //客户端出售物品
    public const int IMTE_SALE = 100505;

    //物品更新数量,返回
    public const int ITEM_UPDATE_NUM_BACK = -100505;

    //客户端更改物品位置请求
    public const int IMTE_UPDATE_POSTION = 100506;
    //物品更新位置,返回数据
    public const int ITEM_UPDATE_POSTION_BACK = -100506;

    //客户端请求一键装备精良装备
    public const int ITEM_AUTO_PUTON_EQUIP = 100508;
    //先添加单个物品的返回
    public const int ITEM_ONE_BACK = -100508;
    //先编辑返回
    public const int ITEM_AUTOPUTON_EQUIP_BACK = -100509;

    //背包物品数量变化，返回
    public const int ITEM_COUNT_BACK = -100513;
    //背包物品拆解
    public const int RefinerlyitemProperty_100515 = 100515;
    //背包物品拆解返回
    public const int RefinerlyItemProperty_100515_Back = -100515;

    //背包物品拆解整合
    public const int RefinerlySave_100516 = 100516;

    //背包物品拆解整合
    public const int RefinerlySave_100516_Back = -100516;

    //背包物品同种物品合并
    public const int ItemMerge_100517 = 100517;
    //背包物品同种物品合并返回
    public const int ItemMerge_100517_Back = -100517;


    //---------角色附加数据
    //恢复体力精力
    public const int RECOVER_SP_TIME_SYNC = -100603;

    //其他数据返回
    public const int OTHER_DATA_BACK = -100604;

    //Property_Element_Change
    public const int Property_Element_Change_100605 = 100605;
    //钻石购买
    public const int DIAMOND_BUY = 100606;
    //钻石购买返回
    public const int DIAMOND_BUY_BACK = -100606;
    //角色功能开启
    public const int MODULE_OPEN_BACK = -100607;
    //------进入/离开副本

    public const int INSTANCE_ENTER = 101101;

    /// <summary>
    /// Negates INSTANCE_ENTER. In this group, 101103 and 101104 appear only as negative replies.
    /// </summary>
    public const int INSTANCE_ENTER_BACK = -101101;

    public const int INSTANCE_LEAVE = 101102;

    public const int INSTANCE_LEAVE_BACK = -101102;

    /// <summary>
    /// No -101105 constant exists in this class, so this request has no negated partner.
    /// </summary>
    public const int INSTANCE_GO_CITY = 101105;

    /// <summary>
    /// No 101103 request exists here. The constant is declared after the 101105 request, out of
    /// numeric order.
    /// </summary>
    public const int INSTANCE_INFO_BACK = -101103;

    //摩利亚快速挑战
    public const int INSTANCE_MORIQUICKATTACK = 101114;

    /// <summary>
    /// Negates INSTANCE_MORIQUICKATTACK 101114, which is a different code from QUICK_ATTACK 101110
    /// further down.
    /// </summary>
    public const int INSTANCE_MORIQUICKATTACK_BACK = -101114;

    //领取宝箱
    public const int INSTANCE_GETBOXREWARD = 101115;

    /// <summary>
    /// Negates INSTANCE_GETBOXREWARD. The box-list reply -101116 that follows has no 101116 request
    /// here.
    /// </summary>
    public const int INSTANCE_GETBOXREWARD_BACK = -101115;

    //返回宝箱列表
    public const int INSTANCE_GETBOXREWARDLIST_BACK = -101116;

    //传送门通行条件
    /// <summary>
    /// 摩利亚城市
    /// </summary>
    public const int INSTANCE_LEAGUE = 101117;
    /// <summary>
    /// Negates INSTANCE_LEAGUE 101117. The XML summary above documents only that request constant,
    /// not this reply.
    /// </summary>
    public const int INSTANCE_LEAGUE_BACK = -101117;

    //摩利亚最高通关数
    public const int INSTANCE_BESTPASS = 101118;
    /// <summary>
    /// Negates INSTANCE_BESTPASS. Codes in this group are not declared in numeric order, so scan
    /// the whole section before assigning a new value.
    /// </summary>
    public const int INSTANCE_BESTPASS_BACK = -101118;
    /// <summary>
    /// Declared among the instance codes, but its value -100104 belongs with the -1001xx eye-shot
    /// replies at the top of the role section.
    /// </summary>
    public const int MERCEN_ENTER_EYES = -100104;
    //副本 解锁
    public const int INSTANCE_UNLOCK = -101106;
    //通关信息
    public const int INSTANCE_STATE = -101107;
    //再次挑战
    public const int INSTANCE_TRY_AGAIN = 101108;
    /// <summary>
    /// The try-again pair at 101108 and the reborn pair at 101109 both follow the sign rule.
    /// </summary>
    public const int INSTANCE_TRY_AGAIN_BACK = -101108;
    //蒙地卡罗区域 -- 重生
    public const int INSTANCE_REBORN = 101109;
    public const int INSTANCE_REBORN_BACK = -101109;

    /// <summary>
    /// No 101104 request exists in this class. This reply fills the gap between -101103 and the
    /// 101105 request.
    /// </summary>
    public const int INSTANCE_ENTERNUMCLEAR_BACK = -101104;

    /// <summary>
    /// 101110 and INSTANCE_MORIQUICKATTACK 101114 are separate values, so a dispatch on the code
    /// treats them as different messages.
    /// </summary>
    public const int QUICK_ATTACK = 101110;

    public const int QUICK_ATTACK_BACK = -101110;

    /// <summary>
    /// No constant uses 101111. The buy-times pair takes 101112, and 101113 is HERO_DEAD in the
    /// battle section.
    /// </summary>
    public const int INSTANCE_BUYTIMES = 101112;

    /// <summary>
    /// Negates INSTANCE_BUYTIMES. The mercenary birth and death codes just below, 101213 and
    /// 101214, fall in the 1012xx mercenary range rather than the instance range.
    /// </summary>
    public const int INSTANCE_BUYTIMES_BACK = -101112;
    //佣兵出生
    public const int INSTANCE_MERCEN_BORN = 101213;
    //佣兵死亡
    public const int INSTANCE_MERCEN_DEAD = 101214;
    //释放佣兵技能（多人）
    public const int MERCEN_PLAYSPELL_MULTIPLAYER = 100911;

    /// <summary>
    /// Negates MERCEN_PLAYSPELL_MULTIPLAYER 100911. These multiplayer codes lie in the 1009xx
    /// battle range, and 100910 below has no -100910 reply.
    /// </summary>
    public const int MERCEN_PLAYSPELL_MULTIPLAYER_BACK = -100911;
    //佣兵信息（多人）
    public const int MERCEN_MERCENFLOOW_MUTIPLAYER = 100910;


    /// <summary>
    /// Has the same value, 102000, as HEART_PACKAGE. Comparing a received code with either name
    /// gives the same result, and the two cannot both be case labels in one switch.
    /// </summary>
    public const int SEND_HEARTBEAT = 102000;
    //-------技能返回数据
    public const int SKILL_ALL_BACK = -100301;

    //技能数据返回 

    public const int SKILL_DATA_BACK = -100302;
    //技能升级   
    public const int SKILL_UPGRADE = 100303;

    //技能更改按钮返回 
    public const int SKILL_CHANGEKEY = 100308;
    //客户端添加BUFF 
    public const int SKILL_BUFFINLAY = 100324;
    //客户端移除BUFF 
    public const int SKILL_REMOVEBUFF = 100325;
    //技能加属性
    public const int SKILL_ALLPASSIVE_BACK = -100311;
    /// <summary>
    /// Passive upgrade pairs 100313 with -100313. The -100311 passive reply above has no 100311
    /// request here.
    /// </summary>
    public const int SKILL_PASSIVEUPGRADE = 100313;
    public const int SKILL_PASSIVEUPGRADE_Back = -100313;
    //-------邮件 
    //所有已读邮件	
    public const int EMAIL_ALLEMAILDATA_BACK = -100701;
    //阅读邮件
    public const int EMAIL_EMAIL_READ = 100702;
    /// <summary>
    /// Negates EMAIL_EMAIL_READ 100702, although its name differs.
    /// </summary>
    public const int EMAIL_EMAILINDEX_BACK = -100702;
    //已读新邮件(通知)
    public const int EMAIL_NEWEMAIL_BACK = -100703;

    /// <summary>
    /// No 100704 request exists here. The read-all and clear-all requests that follow, 100705 and
    /// 100706, have no negated replies in this class.
    /// </summary>
    public const int EMAIL_EMAILDELETE_BACK = -100704;
    //一件阅读
    public const int EMAIL_EMAIL_READ_ALL = 100705;
    //一件删除
    public const int EMAIL_EMAIL_CLEAR_ALL = 100706;

    //好友201701新增
    public const int FRIENDSLIST_ONLINE_STATE_CHANGE_103712 = -103712;
    /// <summary>
    /// The name ends in a bare number, but the value is negative. No 103711 request exists here,
    /// and the same holds for -103712 above.
    /// </summary>
    public const int FRIENDSLIST_DATA_INIT_103711 = -103711;
    //请求好友列表标签数据 103701
    public const int FRIENDSLIST_TAB_DATA_REQUEST_103701 = 103701;
    /// <summary>
    /// Negates the tab-data request. The friend operations 103702 to 103706 and 103710 have no
    /// negated replies, while -103707 reuses the number of the stamina-claim request 103707.
    /// </summary>
    public const int FRIENDSLIST_TAB_DATA_BACK_103701 = -103701;

    //好友操作

    //加好友请求
    public const int FRIENDSLIST_MAKINGFRIEND_REQUEST_103702 = 103702;

    //加好友请求回复
    public const int FRIENDSLIST_MAKINGFRIEND_RESPONSE_103703 = 103703;

    //拉黑
    public const int FRIENDSLIST_FORBIDDEN_REQUEST_103704 = 103704;

    //删除好友
    public const int FRIENDSLIST_DELETE_FRIEND_103705 = 103705;

    //赠送体力
    public const int FRIENDSLIST_SP_GIVE_103706 = 103706;

    //领取体力
    public const int FRIENDSLIST_GET_SP_103707 = 103707;

    //返回某个列表的简要数据
    public const int FRIENDSLIST_SIMPLE_DATA_BACK_103707 = -103707;
    //返回某个单独列表的数据发生了变化
    public const int FRIENDSLIST_SINGLE_LIST_CHANGE_BACK_103708 = -103708;

    //自动添加好友请求数据
    public const int FRIENDSLIST_AUTO_MAKINGFRIEND_DATA_REQUEST_103709 = 103709;

    //自动添加好友请求数据 返回
    public const int FRIENDSLIST_AUTO_MAKINGFRIEND_DATA_BACK_103709 = -103709;
    //添加黑名单中好友
    public const int FRIENDSLIST_FORBIDDEN_DELETE_103710 = 103710;



    //-------聊天数据返回
    public const int CHAT_ALLLINKMAN_BACK = -101001;

    //删除聊天
    public const int CHAT_DELETELINKMAN_SEND = 101004;

    /// <summary>
    /// Negates CHAT_DELETELINKMAN_SEND 101004. No constant here uses 101002 or 101003 in either
    /// sign.
    /// </summary>
    public const int CHAT_DELETELINKMAN_BACK = -101004;

    /// <summary>
    /// No 101005 request exists in this class, so this reply is unpaired.
    /// </summary>
    public const int CHAT_LINKMANONLINE_BACK = -101005;

    //添加联系人
    public const int CHAT_ADDLINKMAN_SEND = 101006;

    /// <summary>
    /// Negates CHAT_ADDLINKMAN_SEND. The -101007 and -101008 replies below have no requests, and
    /// 101009 and 101010 are unused before the send-chat pair at 101011.
    /// </summary>
    public const int CHAT_ADDLINKMAN_BACK = -101006;

    //更新联系人
    public const int CHAT_LINKMANLEVEL_BACK = -101007;
    //点击按钮刷新聊天数据
    public const int CHAT_STARTSENDMESSAGE_BACK = -101008;

    //Client Send Chat Info To Other.
    public const int CHAT_SEND_CHAT_101011 = 101011;
    //Server Back And Send The Chat Info To Other.
    public const int CHAT_RECEIVE_BACK_101011 = -101011;

    //--------化神数据返回
    public const int TURNED_INFO_BACK = -105001;

    /// <summary>
    /// Its reply is -105002. The rest of the 1050xx group mixes requests with replies that have no
    /// partner.
    /// </summary>
    public const int TURNED_UPGRADE = 105002;

    public const int TURNED_UPGRADE_BACK = -105002;

    /// <summary>
    /// Its negation, -105003, is declared under a different name, TURNED_HUANHUA_BACK.
    /// </summary>
    public const int TURNED_SetColumn = 105003;

    public const int TURNED_HUANHUA_BACK = -105003;

    /// <summary>
    /// No 105004 request exists here, and -105006 and -105007 below are also unpaired replies.
    /// </summary>
    public const int TURNED_ADDFORM_BACK = -105004;

    public const int TURNED_SPELLUPGRADE = 105005;

    public const int TURNED_SPELLUPGRADE_BACK = -105005;

    public const int TURNED_TURNEDCONDITION_BACK = -105006;



    public const int TURNED_COLUMNUPDATE_BACK = -105007;


    //-------主线任务
    //任务数据
    public const int TASK_DATA_BACK = -100801;

    //任务状态
    public const int TASK_STATE_BACK = -100802;

    //客户端请求接受任务
    public const int TASK_ACCEPT = 100803;

    //进度更新
    public const int TASK_PROGRESS = 100804;

    //客户端请求提交任务
    public const int TASK_SUBMIT = 100805;

    //客户端请求移动OR返回移动
    public const int TASK_MOVEMENT_BACK = -100806;

    //引导数据
    public const int TASK_GUIDEALLDATA_BACK = -100831;
    /// <summary>
    /// Its positive counterpart is Guide_IsFinishMark 100833, declared just below under an
    /// unrelated name.
    /// </summary>
    public const int TASK_GUIDEDATA_BACK = -100833;
    /// <summary>
    /// A positive code declared after its negated partner, TASK_GUIDEDATA_BACK.
    /// </summary>
    public const int Guide_IsFinishMark = 100833;
    /// <summary>
    /// Declared after 100833 although its value is 100832. No -100832 reply exists, and -100831
    /// above has no request.
    /// </summary>
    public const int TASK_GUIDE_GETREWARD = 100832;

    //-------日常任务
    //日常任务列表
    public const int TASKDAILY_DATA_BACK_100821 = -100821;
    //日常任务列表更新
    public const int TASKDAILY_UPDATE_BACK_100822 = -100822;
    //日常任务奖励领取请求
    public const int TASKDAILY_GET_REWARD_100825 = 100825;

    //-------成长任务
    //下发新成长任务			
    public const int TASK_TARGET_NEW_BACK = -100851;
    //领取成长任务奖励			
    public const int TASK_TARGET_GetREWARD = 100852;
    /// <summary>
    /// Negates TASK_TARGET_GetREWARD. The -100851 reply above has no positive partner.
    /// </summary>
    public const int TASK_TARGET_GetREWARD_BACK = -100852;


    //-------战斗收到的协议
    //角色受伤广播
    public const int ATTACK_HURT_BROCAST = 100901;
    /// <summary>
    /// Battle codes occupy 100901 to 100921; this constant negates ATTACK_HURT_BROCAST.
    /// </summary>
    public const int ATTACK_HURT_BROCAST_BACK = -100901;

    //客户端请求战斗释放技能
    public const int ATTACK_PLAYSKILL = 100902;
    /// <summary>
    /// Negates ATTACK_PLAYSKILL. No constant uses 100903, and the 100904 and 100905 requests below
    /// have no negated replies.
    /// </summary>
    public const int ATTACK_PLAYSKILL_BACK = -100902;
    //客户端接受安全区进本通知，和服务端交换数据
    public const int PVP_CLIENT_READYENTER_INSTANCE = 100904;
    //客户端发送服务端，确保客户端已收到技能效果数据
    public const int ATTACK_CONFIRMPLAYSKILL = 100905;

    //变身
    public const int ATTACK_BIANSHEN = 100906;
    /// <summary>
    /// Negates ATTACK_BIANSHEN, following the sign rule.
    /// </summary>
    public const int ATTACK_BIANSHEN_BACK = -100906;

    //主角受到伤害时间
    public const int PlayerDam_100907 = 100907;
    /// <summary>
    /// Shares the PlayerDam name with 100907 but uses 100913; neither value has a negated reply
    /// here.
    /// </summary>
    public const int PlayerDam_100913 = 100913;

    //佣兵共享攻击怪物
    public const int MercenAttackTarget = 100908;

    //服务器请求怪物当前位置
    public const int ServerRequestMonsterPosition = -100908;
    /// <summary>
    /// ServerRequestMonsterPosition above holds -100908, the negation of MercenAttackTarget,
    /// although the two names describe different messages. This reply itself has no 100909 request.
    /// </summary>
    public const int MonsterMoveTarget_100909_Back = -100909;

    //角色吸血池返回
    public const int ATTACK_EATHPMPPOOL = 100912;

    /// <summary>
    /// Negates ATTACK_EATHPMPPOOL 100912. The neighbouring values 100910 and 100911 are the
    /// multiplayer mercenary codes in the instance section.
    /// </summary>
    public const int ATTACK_EATHPMPPOOL_BACK = -100912;

    //请求延时返回
    public const int ATTACK_INFO_DELAY_SEND = 100920;

    /// <summary>
    /// Negates ATTACK_INFO_DELAY_SEND. The mercenary variant at 100921 below has no -100921 reply.
    /// </summary>
    public const int ATTACK_INFO_DELAY_SEND_BACK = -100920;

    public const int ATTACK_INF_DELAY_SEND_MERCEN = 100921;

    /// <summary>
    /// Its value 101113 falls in the instance range, between INSTANCE_BUYTIMES 101112 and
    /// INSTANCE_MORIQUICKATTACK 101114, even though it is declared here. No -101113 reply exists.
    /// </summary>
    public const int HERO_DEAD = 101113;


    //佣兵
    //佣兵上阵、下阵 101201
    public const int Mercen_EnList = 101201;
    /// <summary>
    /// Mercenary requests from 101201 to 101206 each pair with a negated reply. The -101207 data
    /// reply has no request.
    /// </summary>
    public const int Mercen_EnList_Back = -101201;

    //佣兵强化 101202
    public const int Mercen_Intensify = 101202;
    public const int Mercen_Intensify_Back = -101202;

    //佣兵升品 101203
    public const int Mercen_Quality = 101203;
    public const int Mercen_Quality_Back = -101203;

    //佣兵升级技能 101204
    public const int Mercen_UpgradeSpell = 101204;
    public const int Mercen_UpgradeSpell_Back = -101204;

    //佣兵升级光环 101205
    public const int Mercen_UpgradeHalo = 101205;
    public const int Mercen_UpgradeHalo_Back = -101205;

    //佣兵出战 101206
    public const int Mercen_JoinWar = 101206;
    /// <summary>
    /// Negates Mercen_JoinWar. The 101208 request below has no reply, and -101209 has no request.
    /// </summary>
    public const int Mercen_JoinWar_Back = -101206;

    //佣兵数据更新 -101207
    public const int Mercen_AllData_Back = -101207;

    //101208-礼包数量
    public const int Mercen_101208 = 101208;

    //101209-删除佣兵-Back
    public const int Mercen_Delete_Back = -101209;

    //101210 更新佣兵预览
    public const int Mercen_UpdatePerview = 101210;
    public const int Mercen_UpdatePerview_Back = -101210;

    //101211 魂石兑换
    public const int Mercen_SpellStoneExchange = 101211;
    public const int Mercen_SpellStoneExchange_Back = -101211;

    //101212-领取基础佣兵
    public const int Mercen_101212 = 101212;
    /// <summary>
    /// Negates Mercen_101212. The next values in this sequence, 101213 and 101214, are taken by the
    /// mercenary birth and death codes in the instance section.
    /// </summary>
    public const int Mercen_101212_Back = -101212;

    //101215- 佣兵回收
    public const int Mercen_101215 = 101215;
    /// <summary>
    /// Negates the recycle request. Of the requests from 101216 to 101220, only 101218 has a
    /// negated reply here.
    /// </summary>
    public const int Mercen_101215_Back = -101215;

    //101216 解锁佣兵背包名额
    public const int Mercen_101216 = 101216;

    //101217 扩充佣兵背包名额
    public const int Mercen_101217 = 101217;

    //101218 出售佣兵（单品）
    public const int Mercen_101218 = 101218;
    public const int Mercen_101218_Back = -101218;

    //101219 一键出售佣兵
    public const int Mercen_101219 = 101219;

    //101220 佣兵升级汇总出售
    public const int Mercen_101220 = 101220;

    //101250 特殊佣兵升级
    public const int  Mercen_101250 = 101250;
    /// <summary>
    /// Special upgrade jumps to 101250, outside the 101221 to 101247 span used by the dungeon codes
    /// around it.
    /// </summary>
    public const int Mercen_101250_Back = -101250;

    //地城--解锁
    public const int Mercen_DungeonUnlock = 101221;
    /// <summary>
    /// Dungeon codes start here at 101221 and, unlike earlier groups, are not declared in numeric
    /// order.
    /// </summary>
    public const int Mercen_DungeonUnlock_Back = -101221;

    //地城--改造
    public const int Mercen_DungeonUpgrade = 101222;
    public const int Mercen_DungeonUpgrade_Back = -101222;

    //地城--收获
    public const int Mercen_DungeonHarvest = 101223;
    /// <summary>
    /// This reply and the next, -101233 and -101234, sit between the harvest request and its own
    /// reply -101223; neither has a positive request here.
    /// </summary>
    public const int Mercen_DungeonTrapOutput_Back = -101233;
    public const int Mercen_DungeonMercenOutput_Back = -101234;
    /// <summary>
    /// Negates Mercen_DungeonHarvest 101223, which is declared just above the two output replies.
    /// </summary>
    public const int Mercen_DungeonHarvest_Back = -101223;

    //地城--陷阱数据返回
    public const int Mercen_DungeonTrapData_Back = -101224;

    //地城--入侵
    public const int Mercen_DungeonAttack = 101225;
    public const int Mercen_DungeonAttack_Back = -101225;

    //地城--入侵奖励
    public const int Mercen_DungeonAttackAward = 101226;
    /// <summary>
    /// Negates Mercen_DungeonAttackAward 101226, although its name speaks of a battle award.
    /// </summary>
    public const int Mercen_DungeonBattleAward_Back = -101226;

    //地城--击杀
    public const int Mercen_DungeonKillModel = 101227;
    public const int Mercen_DungeonKillModel_Back = -101227;

    //地城基础数据返回
    public const int Mercen_HKDungeonBaseData_Back = -101232;


    //请求对阵人员信息
    public const int Mercen_DungeonBattleData = 101230;
    /// <summary>
    /// Negates Mercen_DungeonBattleData. The base-data reply -101232 above has no request.
    /// </summary>
    public const int Mercen_DungeonBattleData_Back = -101230;


    //请求对阵人员排序
    public const int Mercen_DungeonOutputSort = 101231;
    public const int Mercen_DungeonOutputSort_Back = -101231;


    //搜索
    public const int Mercen_DungeonSreach = 101235;
    public const int Mercen_DungeonSreach_Back = -101235;

    //收获数值计算
    public const int Mercen_DungeonMath = 101228;
    /// <summary>
    /// 101228 falls between the kill code 101227 and the move code 101229, which is declared
    /// further down.
    /// </summary>
    public const int Mercen_DungeonMath_Back = -101228;

    //部署--道具
    public const int Mercen_DungeonDeployItem = 101237;
    public const int Mercen_DungeonDeployItem_Back = -101237;

    //移除--佣兵
    public const int Mercen_DungeonMercenRemove = 101238;
    /// <summary>
    /// Negates Mercen_DungeonMercenRemove 101238, although the two names differ.
    /// </summary>
    public const int Mercen_DungeonRemoveModel_Back = -101238;

    //移动--佣兵
    public const int Mercen_DungeonMoveModel = 101229;
    /// <summary>
    /// Within 101221 to 101247, no constant takes 101236 or 101239 in either sign.
    /// </summary>
    public const int Mercen_DungeonMoveModel_Back = -101229;

    //单独--收获产量
    public const int Mercen_DungeonGatherSigleRoom = 101240;
    //全部--收获产量
    public const int Mercen_DunongeGatherAllRoom = 101241;

    /// <summary>
    /// This reply and the next negate the single-room and all-room gather requests, 101240 and
    /// 101241.
    /// </summary>
    public const int Mercen_DungeonGatherSigleRoom_Back = -101240;
    public const int Mercen_DunongeGatherAllRoom_Back = -101241;

    //获得情报
    public const int Mercen_DungeonMessage = 101242;
    /// <summary>
    /// Its value -101243 does not negate Mercen_DungeonMessage 101242. No -101242 or 101243
    /// constant exists, so no other reply code sits near that request.
    /// </summary>
    public const int Mercen_DungeonHotMessage_Back = -101243;


    //鐘樓--埋鑽
    public const int Mercen_DungeonScore = 101244;
    public const int Mercen_DungeonScore_Back = -101244;

    //鐘楼钻石大奖领取
    public const int Mercen_DungeonDiamondSurprise = 101245;

    /// <summary>
    /// Negates Mercen_DungeonDiamondSurprise 101245. The -101246 and -101247 replies below have no
    /// requests.
    /// </summary>
    public const int Mercen_DungeonGetDiamondSurprise_Back = -101245;

    //钻石埋雷数量
    public const int Mercen_DungeonDiamondSurpriseNum_Back = -101246;

    //酒馆-战斗结算公告通知
    public const int Mercen_DungeonBattleNotice_Back = -101247;


    //活跃度
    //属修改
    public const int LiveNess_Value_Back = -100608;
    //活动数据下发
    public const int LiveNess_ActiveSyc_Back = -100841;
    //活动激活状态改变 - 时间到了后是不能领取
    public const int LiveNess_ActiveChange_Back = -100842;
    //领取奖励
    public const int LiveNess_GetLiveNessReward = 100843;
    /// <summary>
    /// Negates LiveNess_GetLiveNessReward. The -100608, -100841 and -100842 replies above are
    /// unpaired, and -100608 sits in the 1006xx role-data range.
    /// </summary>
    public const int LiveNess_GetLiveNessReward_Back = -100843;



    //竞技场
    //战斗结果
    public const int JingJiChang_1V1_101301 = 101301;
    /// <summary>
    /// Arena codes run from 101301 to 101313. -101302, -101305 and -101309 have no requests, and
    /// 101312 and 101313 have no replies.
    /// </summary>
    public const int JingJiChang_1V1_101301_Back = -101301;
    //倒计时
    public const int JingJiChang_1V1_101302_Back = -101302;

    //领取奖章
    public const int JingJiChang_1V1_101303 = 101303;
    public const int JingJiChang_1V1_101303_Back = -101303;

    //查看队友布阵
    public const int JingJiChang_1V1_101304 = 101304;
    public const int JingJiChang_1V1_101304_Back = -101304;

    //奖章数
    public const int JingJiChang_1V1_101305_Back = -101305;

    //快捷报名
    public const int JingJiChang_1V1_101306 = 101306;
    public const int JingJiChang_1V1_101306_Back = -101306;
    //匹配  PVP_Arena_MatchSend
    public const int JingJiChang_1V1_101307 = 101307;
    public const int JingJiChang_1V1_101307_Back = -101307;
    //取消排队
    public const int JingJiChang_1V1_101308 = 101308;
    public const int JingJiChang_1V1_101308_Back = -101308;
    //匹配倒计时
    public const int JingJiChang_1V1_101309_Back = -101309;

    //查看战斗录像
    public const int JingJiChang_1V1_101310 = 101310;
    /// <summary>
    /// Negates the replay request. In the pair that follows, the -101311 reply is declared before
    /// its 101311 request.
    /// </summary>
    public const int JingJiChang_1V1_101310_Back = -101310;

    //查看被挑战记录
    public const int JingJiChang_1V1_101311_Back = -101311;

    //点击被挑战记录中的查看录像
    public const int JingJiChang_1V1_101311 = 101311;

    //快捷报名倒计时清零通知
    public const int JingJiChang_1V1_101312 = 101312;

    //购买报名次数
    public const int JingJiChang_1V1_101313 = 101313;

    //雷台赛
    //雷台查看自己位置
    public const int LeiTaiSai_101321 = 101321;
    /// <summary>
    /// Negates LeiTaiSai_101321. The -101322 to -101324 replies below have no requests.
    /// </summary>
    public const int LeiTaiSai_101321_Back = -101321;
    //雷台形象
    public const int LeiTaiSai_101322_Back = -101322;
    //功勋点
    public const int LeiTaiSai_101323_Back = -101323;
    //雷台查看布阵
    public const int LeiTaiSai_101324_Back = -101324;

    //查看自己战报
    public const int LeiTaiSai_101325 = 101325;
    public const int LeiTaiSai_101325_Back = -101325;
    //论剑查看敌人上阵信息
    public const int LeiTaiSai_101326 = 101326;
    public const int LeiTaiSai_101326_Back = -101326;


    //仇杀    默认为未开放，由仇杀界面点击请求
    //点击请求
    public const int HuntKill_101361 = 101361;
    /// <summary>
    /// Revenge codes run from 101361 to 101379. Many are replies only (-101364 to -101366, -101368,
    /// -101371, -101374, -101376, -101377 and -101379), and no constant uses 101367 or 101375.
    /// </summary>
    public const int HuntKill_101361_Back = -101361;
    //布阵
    public const int HuntKill_101362 = 101362;
    public const int HuntKill_101362_Back = -101362;
    //驱散
    public const int HuntKill_101363 = 101363;
    public const int HuntKill_101363_Back = -101363;
    //攻城宣言
    public const int HuntKill_101364_Back = -101364;
    //宣言倒计时
    public const int HuntKill_101365_Back = -101365;
    //剩余攻城时间
    public const int HuntKill_101366_Back = -101366;
    //驱散时间
    public const int HuntKill_101368_Back = -101368;
    //查看战报
    public const int HuntKill_101369 = 101369;

    //返回战报
    public const int  HuntKill_101370_Back = -101370;

    //战报获得信息
    public const int HuntKill_101371_Back = -101371;

    //仇杀，查看目标 目标可点“查看”
    public const int HuntKill_101372 = 101372;
    /// <summary>
    /// The report request 101369 above has no -101369 reply, while -101370 has no 101370 request.
    /// </summary>
    public const int HuntKill_101372_Back = -101372;

    //仇杀，查看目标 Me可点“查看”
    public const int HuntKill_101373 = 101373;
    public const int HuntKill_101373_Back = -101373;

    //仇杀状态下线 // 被挑战方
    public const int HuntKill_101374_Back = -101374;

    //上线惩罚时间
    public const int HuntKill_101376_Back = -101376;

    //宣言状态下线  //挑战方
    public const int HuntKill_101377_Back = -101377;

    //查看目标战报
    public const int HuntKill_101378 = 101378;
    /// <summary>
    /// Negates HuntKill_101378. The -101379 code below is a reply only.
    /// </summary>
    public const int HuntKill_101378_Back = -101378;

    //向others发送消息
    public const int HuntKill_101379_Back = -101379;



    #region - 天梯 -

    //天梯数据请求
    public const int Ladder_Data_Req_102701 = 102701;
    /// <summary>
    /// Ladder codes run from 102701 to 102708, and 102705 is the only request among them without a
    /// negated reply.
    /// </summary>
    public const int Ladder_Data_Resp_102701_Back = -102701;

    //挑战界面整编请求 102702
    public const int Employee_Layout_Data_Req_102702 = 102702;
    public const int Employee_Layout_Data_Resp_102702_Back = -102702;

    //挑战界面整编保存 102703
    public const int Employee_Layout_Save_102703 = 102703;
    public const int Employee_Layout_Save_102703_Back = -102703;

    //天梯战斗开始请求
    public const int Ladder_Fight_Start_102704 = 102704;
    /// <summary>
    /// Negates Ladder_Fight_Start_102704, although its name refers to fight init.
    /// </summary>
    public const int Ladder_Fight_Init_102704_Back = -102704;

    //天梯排名刷新
    public const int Ladder_Ranking_Refresh_102705 = 102705;

    //战斗结束通知
    public const int Ladder_Fight_Over_102706 = 102706;
    public const int Ladder_Fight_Over_102706_Back = -102706;

    //挑战记录请求
    public const int Ladder_Battle_Log_102707 = 102707;
    public const int Ladder_Battle_Log_102707_Back = -102707;

    //动态数据请求
    public const int Ladder_Battle_Ready_102708 = 102708;
    public const int Ladder_Battle_Ready_102708_Back = -102708;

    #endregion

    #region - 安慰BUFF界面 -

    //BUFF没有dotween的预览
    public const int BUFF_101401_BACK = -101401;
    //BUUF 移动位置预览
    public const int BUFF_101402_BACK = -101402;
    //BUFF 拉近镜像
    public const int BUFF_101403_BACK = -101403;
    //BUFF 拉远镜像
    public const int BUFF_101404_BACK = -101404;



    #endregion

    #region - 试炼之地 -

    //进入试炼之地
    public const int ShiLianZhiDi_101501 = 101501;
    //对服务器返回数据的处理
    public const int ShiLianZhiDi_101501_Back = -101501;


    //开始战斗
    public const int ShiLianZhiDi_101502 = 101502;
    //进入下一关
    public const int ShiLianZhiDi_101502_Back = -101502;


    //下一关提示
    public const int ShiLianZhiDi_101503 = 101503;
    //进入试炼之地
    public const int ShiLianZhiDi_101504 = 101504;
    //服务器返回数据
    public const int ShiLianZhiDi_101504_Back = -101504;


    //领取奖励或者回到魔利亚城市
    public const int ShiLianZhiDi_101505 = 101505;
    //领取奖励成功
    public const int ShiLianZhiDi_101505_Back = -101505;
    //服务器返回数据
    public const int ShiLianZhiDi_101506_Back = -101506;
    /// <summary>
    /// This reply and -101506 above have no requests, and 101503 has no reply. The extra-reward
    /// request 101512 is followed by ShiLianZhiDi_101515_Back, whose value is -101515 rather than
    /// -101512.
    /// </summary>
    public const int ShiLianZhiDi_101507_Back = -101507;



    //领取翻牌奖励
    public const int ShiLianZhiDi_101508 = 101508;
    //服务器返回数据
    public const int ShiLianZhiDi_101508_Back = -101508;


    //没有次数返回数据
    public const int ShiLianZhiDi_101509_Back = -101509;


    //翻牌
    public const int ShiLianZhiDi_101510 = 101510;
    // 服务器返回数据
    public const int ShiLianZhiDi_101510_Back = -101510;


    //额外领取奖励获取
    public const int ShiLianZhiDi_101511 = 101511;
    //服务器返回数据
    public const int ShiLianZhiDi_101511_Back = -101511;

    //额外领取奖励请求领取
    public const int ShiLianZhiDi_101512 = 101512;
    //额外领取奖励请求领取回调
    public const int ShiLianZhiDi_101515_Back = -101515;

    //离开副本 回调_副本结算面板
    public const int ShiLianZhiDi_101513 = 101513;
    //离开副本回调
    public const int ShiLianZhiDi_101513_Back = -101513;
    #endregion

    #region - 决斗系统 -

    //定位我方座位  / 对战方信息  
    public const int QUEROMIT_101601 = 101601;
    /// <summary>
    /// Duel requests from 101601 to 101607 each negate into a reply. -101608 and -101610 are
    /// replies only, and no constant uses 101609.
    /// </summary>
    public const int QUEROMIT_101601_BACK = -101601;

    //决斗权限
    public const int QUEROMIT_101602 = 101602;
    public const int QUEROMIT_101602_BACK = -101602;

    //发起决斗
    public const int QUEROMIT_101603 = 101603;
    public const int QUEROMIT_101603_BACK = -101603;

    //发送决斗申请
    public const int QUEROMIT_101604 = 101604;
    public const int QUEROMIT_101604_BACK = -101604;

    //回复决斗
    public const int QUEROMIT_101605 = 101605;
    public const int QUEROMIT_101605_BACK = -101605;

    //被申请-确认
    public const int QUEROMIT_101606 = 101606;
    public const int QUEROMIT_101606_BACK = -101606;

    //重新开始 / 自己
    public const int QUEROMIT_101607 = 101607;
    public const int QUEROMIT_101607_BACK = -101607;

    //重新开始 / 对方
    public const int QUEROMIT_101608_BACK = -101608;

    //离开决斗
    public const int QUEROMIT_101610_BACK = -101610;
    #endregion

    #region -  -

    //101700 强化装备预览
    public const int GrowupPreview_101700 = 101700;
    /// <summary>
    /// The growth preview pairs 101700 with -101700, while the requests from 101710 to 101716 below
    /// have no negated replies here.
    /// </summary>
    public const int GrowupPreview_101700_Back = -101700;

    //101701 强化装备执行
    public const int GrowupExcute_101701 = 101701;
    public const int GrowupExcute_101701_Back = -101701;

    //101710 镶嵌宝石预览
    public const int InlayPreview_101710 = 101710;

    //101711 镶嵌宝石执行
    public const int InlayExcute_101711 = 101711;

    //101712 卸载宝石
    public const int InlayExcute_101712 = 101712;

    //101713 开孔
    public const int OpenSlot_101713 = 101713;

    //101714 宝石合成
    public const int GemMake_101714 = 101714;

    //101715-熔炼执行
    public const int Smelting_101715 = 101715;

    //101716-装备合成
    public const int MakeSuit_101716 = 101716;

    //102401- 签到请求
    public const int SignIn_Req_Data_102401 = 102401;
    /// <summary>
    /// Negates SignIn_Req_Data_102401, with Data and Back in the name in the reverse order.
    /// </summary>
    public const int SignIn_Data_Back_102401 = -102401;

    //102402 签到执行
    public const int SignIn_Do_Sign_102402 = 102402;
    public const int SignIn_Do_Sign_102402_Back = -102402;


    //102502领取列表里的星座礼包
    public const int GIFT_DATA_102502_BACK = -102502;
    //返回更新后的珈号礼包显示列表
    public const int GIFT_GET_102501 = 102501;
    /// <summary>
    /// Negates GIFT_GET_102501. The -102502 and -102503 replies around it have no requests.
    /// </summary>
    public const int GIFT_GET_102501_BACK = -102501;
    //领取珈号礼包
    public const int GIFT_GET_102503_BACK = -102503;
    //聖光沐浴
    public const int BATH_HOLY_LIGHT_102504_BACK = -102504;
    /// <summary>
    /// Negative although its name lacks a BACK suffix, and no 102505 request exists here.
    /// </summary>
    public const int BATH_HOLY_LIGHT_UPDATE_TIMES_102505 = -102505;
    /// <summary>
    /// Also negative, with no 102506 request in this class.
    /// </summary>
    public const int ACTIVITY_SWITCH = -102506;

    //102601-视野内朝向目标的怪
    public const int MonsterEnterEyes_102601_Back = -102601;
    //102602-视野内朝向目录怪的移动
    public const int MonsterMoveToPoint_102602_Back = -102602;

    #endregion

    #region - 成长基金 -

    /// <summary>
    /// Holds -103601 and is declared before the buy request 103601, whose value it negates.
    /// </summary>
    public const int Growup_Fund_Init = -103601;
    public const int Growup_Fund_Buy = 103601;
    #endregion

    #region - 商店系统 -

    //商店对服务器请求数据
    public const int Shop_101801 = 101801;
    //服务器返回数据
    public const int Shop_101801_BACK = -101801;

    //扫荡界面商店 请求数据 
    public const int Shop_101802 = 101802;
    /// <summary>
    /// Negates Shop_101802. The guess request 101804 below is followed by a -101805 reply rather
    /// than -101804, and -101803 and -101808 have no requests.
    /// </summary>
    public const int Shop_101802_BACK = -101802;

    //佣兵商店物品购买
    public const int GuildShop_101803_Back = -101803;

    //胜者为王竞猜请求
    public const int Shop_101804 = 101804;

    //胜者为王竞猜请求返回
    public const int Shop_101805_Back = -101805;

    //摩利亚商店 请求数据 
    public const int Shop_101806 = 101806;
    public const int Shop_101806_Back = -101806;

    //单个商品购买请求
    public const int Shop_SingleItem_101807 = 101807;
    public const int Shop_SingleItem_101807_Back = -101807;

    //限时商店数据返回
    public const int LimitTimeShop_Data_Back_101808 = -101808;

    #endregion

    #region -公会- 

    //客户端请求仙盟列表
    public const int Guild_102201 = 102201;
    /// <summary>
    /// Guild requests run from 102201 to 102227 and mostly pair with a negated reply. 102205 and
    /// 102216 have none, while -102215, -102219 and -102225 are replies with no request.
    /// </summary>
    public const int Guild_102201_Back = -102201;
    //请求创建公会
    public const int Guild_102202 = 102202;
    public const int Guild_102202_Back = -102202;
    //公会签到
    public const int Guild_102203 = 102203;
    public const int Guild_102203_Back = -102203;
    //退出公会
    public const int Guild_102204 = 102204;
    public const int Guild_102204_Back = -102204;
    //申请加入公会
    public const int Guild_102205 = 102205;
    //修改宣言
    public const int Guild_102206 = 102206;
    public const int Guild_102206_Back = -102206;
    //操作成员
    public const int Guild_102207 = 102207;
    public const int Guild_102207_Back = -102207;
    //公会升级
    public const int Guild_102208 = 102208;
    public const int Guild_102208_Back = -102208;
    //申请列表
    public const int Guild_102209 = 102209;
    public const int Guild_102209_Back = -102209;
    //搜索公会
    public const int Guild_102210 = 102210;
    public const int Guild_102210_Back = -102210;
    //操作邮件申请
    public const int Guild_102211 = 102211;
    public const int Guild_102211_Back = -102211;
    //修改公会信息
    public const int Guild_102212 = 102212;
    public const int Guild_102212_Back = -102212;
    //挑战工会
    public const int Guild_102213 = 102213;
    public const int Guild_102213_Back = -102213;
    //扫荡工会
    public const int Guild_102214 = 102214;
    public const int Guild_102214_Back = -102214;
    //工会对象改变
    public const int Guild_102215_Back = -102215;

    //公会祈福
    public const int Guild_102216 = 102216;
    //公会祈福
    public const int Guild_102217 = 102217;
    public const int Guild_102217_Back = -102217;
    //关卡数据请求
    public const int Guild_102218 = 102218;
    public const int Guild_102218_Back = -102218;
    //关卡数据改变
    public const int Guild_102219_Back = -102219;
    //商店请求
    public const int Guild_102220 = 102220;
    public const int Guild_102220_Back = -102220;
    //挑战成功请求
    public const int Guild_102221 = 102221;
    public const int Guild_102221_Back = -102221;
    //昨日工会战请求
    public const int Guild_102222 = 102222;
    public const int Guild_102222_Back = -102222;
    //活跃度奖励领取请求
    public const int Guild_102223 = 102223;
    public const int Guild_102223_Back = -102223;
    //签到奖励领取请求
    public const int Guild_102224 = 102224;
    public const int Guild_102224_Back = -102224;
    //签到奖励领取返回  公会通用返回
    public const int Guild_102225_Back = -102225;
    //捐赠
    public const int Guild_102226 = 102226;
    public const int Guild_102226_Back = -102226;
    //领取捐赠奖励
    public const int Guild_102227 = 102227;
    public const int Guild_102227_Back = -102227;

    #endregion

    #region - 工会祭天 -

    //祭天界面请求索要佣兵
    public const int Guild_MercenHun_104301 = 104301;
    /// <summary>
    /// Sacrifice requests 104301, 104303, 104304 and 104305 each negate into a reply; no constant
    /// uses 104302.
    /// </summary>
    public const int Guild_MercenHun_104301_Back = -104301;
    //索要记录清空请求
    public const int Guild_MercenHun_104303 = 104303;
    public const int Guild_MercenHun_104303_Back = -104303;
    //周一周二祭天请求
    public const int Guild_MercenHun_104304 = 104304;
    public const int Guild_MercenHun_104304_Back = -104304;
    //周一周二祭天 倒计时清零
    public const int Guild_MercenHun_104305 = 104305;
    public const int Guild_MercenHun_104305_Back = -104305;


    #endregion

    #region -每日副本队伍请求 -

    //创建队伍
    public const int Team_102801 = 102801;
    /// <summary>
    /// Team requests from 102801 to 102809 pair with negated replies, except 102805 and 102806,
    /// which have none.
    /// </summary>
    public const int Team_102801_Back = -102801;
    //邀请/添加好友加入队伍
    public const int Team_102802 = 102802;
    public const int Team_102802_Back = -102802;
    //拒绝加入队伍 / 同意加入队伍
    public const int Team_102803 = 102803;
    public const int Team_102803_Back = -102803;
    //退出队伍
    public const int Team_102804 = 102804;
    public const int Team_102804_Back = -102804;
    //踢出队伍
    public const int Team_102805 = 102805;
    //取消邀请 / 取消自动允许加入队伍邀请
    public const int Team_102806 = 102806;
    //更改副本
    public const int Team_102807 = 102807;
    public const int Team_102807_Back = -102807;
    //开始副本
    public const int Team_102808 = 102808;
    public const int Team_102808_Back = -102808;
    //等待响应加入的请求
    public const int Team_102809 = 102809;
    public const int Team_102809_Back = -102809;

    #endregion

    #region - 魔力裂缝 -

    //界面数据请求
    public const int Rift_GetList_104001 = 104001;
    /// <summary>
    /// Rift requests 104005, 104011, 104012, 104013 and 104020 have no negated replies. The -104010
    /// and -104015 to -104018 replies have no requests.
    /// </summary>
    public const int Rift_GetList_104001_Back = -104001;
    //选择副本
    public const int Rift_104002 = 104002;
    public const int Rift_104002_Back = -104002;
    //扫荡/挑战副本
    public const int Rift_104003 = 104003;
    public const int Rift_104003_Back = -104003;
    //进入副本
    public const int Rift_104004 = 104004;
    public const int Rift_104004_Back = -104004;
    //进入副本场景成功回调
    public const int Rift_104005 = 104005;
    //获取领取奖励列表
    public const int Rift_104006 = 104006;
    public const int Rift_104006_Back = -104006;
    //领取奖励
    public const int Rift_104007 = 104007;
    public const int Rift_104007_Back = -104007;
    //退出副本
    public const int Rift_104008 = 104008;
    public const int Rift_104008_Back = -104008;
    //扫荡券合成  silencesweep
    public const int Rift_104009 = 104009;
    public const int Rift_104009_Back = -104009;
    //魔力裂缝结算回调
    public const int Rift_104010_Back = -104010;
    //魔力裂缝战斗开始
    public const int Rift_104011 = 104011;
    //魔力裂缝退出场景回调
    public const int Rift_104012 = 104012;
    //魔力裂缝开启/结束同步
    public const int Rift_104013 = 104013;
    //魔力裂缝开启或关闭关闭副本
    public const int Rift_104014 = 104014;
    /// <summary>
    /// Negates Rift_104014. No constant uses 104019 before the 104020 request at the end of the
    /// group.
    /// </summary>
    public const int Rift_104014_Back = -104014;
    //魔力裂缝开启关闭时间变更通知
    public const int Rift_104015_Back = -104015;
    //魔力裂缝通关返回通知
    public const int Rift_104016_Back = -104016;
    //魔力裂缝  => 替换体力
    public const int Rift_104017_Back = -104017;
    //魔力裂缝 =》 额外领取奖励
    public const int Rift_104018_Back = -104018;
    //魔力裂缝结算界面 => 退出副本   确认退出副本的回调
    public const int Rift_104020 = 104020;
    #endregion

    #region - 排行榜 -

    //请求排行榜数据
    public const int RANKINGLIST_DATA_102301 = 102301;
    /// <summary>
    /// Negates RANKINGLIST_DATA_102301. The level-up reply -100601 declared next belongs to the
    /// 1006xx role-data range.
    /// </summary>
    public const int RANKINGLIST_DATA_102301_BACK = -102301;


    //用户等级升级
    public const int PLAYER_LEVELUP = -100601;


    #endregion



    #region -系统端-

    //数据解析错误
    public const int DATAERROR = -40000;

    //服务器断链
    public const int SESSION_CLOSE = -40001;

    #endregion

    #region - 跨服 -

    /// <summary>
    /// No 200002 request exists here, and this reply is declared before the 200001 pair.
    /// </summary>
    public const int KUAFU_200002_BACK = -200002;
    //标识有结果返回 
    public const int KUAFU_200001 = 200001;
    /// <summary>
    /// Negates KUAFU_200001; together with -200002, these are the only codes in the 200000 range.
    /// </summary>
    public const int KUAFU_200001_BACK = -200001;

    #endregion

    #region - 他人信息 -

    //他人信息请求  101900
    public const int OTHERHEROINFO_DATA_101900 = 101900;
    public const int OTHERHEROINFO_DATA_BACK_101900 = -101900;

    //他人信息-点赞 101901
    public const int OTHERHEROINFO_VIBRATE_101901 = 101901;
    public const int OTHERHEROINFO_VIBRATE_BACK_101901 = -101901;

    #endregion
    //请求游戏数据
    public const int GAME_PARAM_BACK = -100011;
    //客户端转场景
    public const int SCENE_CHANGE = 100012;
    //同步当前地图类型
    //输入123456 将地图类型设置为主城
    //输入112233将地图类型设置为副本
    public const int TOKYOHOT = -100013;

    #region  时装系统
    //时装系统
    public const int FASHION_STATE_SAVE = 103101;
    /// <summary>
    /// Negates FASHION_STATE_SAVE 103101, following the sign rule.
    /// </summary>
    public const int FASHION_STATE_BACK = -103101;
    #endregion

    #region -王城活动-

    //进入boss战场场景 - 101331
    public const int EnterWorldBossScene_101331 = 101331;
    public const int EnterWorldBossScene_101331_Back = -101331;

    /// <summary>
    /// Has no 101332 request, and no constant uses 101333. The -101334 code below is also a reply
    /// only.
    /// </summary>
    public const int WorldBossScene_101332_Back = -101332;

    //查看记录-101334
    public const int WorldBossScene_101334_Back = -101334;

    //公会挑战BOSS
    public const int GuildWorldBoos_101336 = 101336;
    public const int GuildWorldBoos_101336_Back = -101336;

    //击杀获得宝箱
    public const int GuildWorldBoos_101337 = 101337;
    public const int GuildWorldBoos_101337_Back = -101337;

    //伤害榜 - 101338
    public const int GuildWorldBoos_101338_Back = -101338;


    //boss被告
    public const int GuildWorldBoos_101340_Back = -101340;

    //打开宝箱
    public const int GuildWorldBoos_101341 = 101341;
    public const int GuildWorldBoos_101341_Back = -101341;

    //通过礼包
    public const int GuildWorldBoos_101342 = 101342;
    /// <summary>
    /// Declared between the 101342 request and its reply, this -101344 has no 101344 request;
    /// -101343 below is also unpaired.
    /// </summary>
    public const int GuildWorldBoos_101344_Back = -101344;

    /// <summary>
    /// Negates GuildWorldBoos_101342, even though another reply is declared between them.
    /// </summary>
    public const int GuildWorldBoos_101342_Back = -101342;

    public const int GuildWorldBoos_101343_Back = -101343;

    #endregion

    #region -时空 -

    //进入时空界面请求数据
    public const int TimeSpaceData_102902 = 102902;
    public const int TimeSpaceData_102902_Back = -102902;

    //购买进入次数
    public const int TimeSpaceBuyEnterTimes_102903 = 102903;
    public const int TimeSpaceBuyEnterTimes_102903_Back = -102903;

    //进入时空之门地狱小怪MAP
    public const int TimeSpaceEnterFuben_102901 = 102901;
    /// <summary>
    /// Negates the enter request 102901. The -102904 to -102906 replies below have no requests.
    /// </summary>
    public const int TimeSpaceEnterFuben_102901_Back = -102901;

    //战斗结算界面请求评分
    public const int TimeSpaceGradeInfo_102904_Back = -102904;

    //时空之门英雄重生
    public const int TimeSpaceHeroReborn_102905_Back = -102905;

    //复活倒计时结束
    public const int TimeSpaceNextRebornDamon_102906_Back = -102906;


    #endregion

    #region -系统端-error-

    /// <summary>
    /// -299999 is the smallest value in this class, well below the -200002 used elsewhere, and it
    /// has no positive partner.
    /// </summary>
    public const int NoMeanMessage = -299999;

    #endregion

    #region - vip - 

    //领取VIP礼包
    public const int VIP_RECEIVE_GIFT = 104102;
    /// <summary>
    /// Breaks the sign rule: the request is 104102 but this reply holds -104103, and no 104103
    /// request exists.
    /// </summary>
    public const int VIP_RECEIVE_GIFT_BACK = -104103;

    //购买VIP折扣商品
    public const int VIP_BUY_ITEM = 104101;
    /// <summary>
    /// Holds -104102, the negation of VIP_RECEIVE_GIFT, not of VIP_BUY_ITEM 104101.
    /// </summary>
    public const int VIP_BUY_ITEM_BACK = -104102;
    /// <summary>
    /// Holds -104101, the negation of VIP_BUY_ITEM, under a view name. In this group, neither
    /// request's same-named reply is its exact negation.
    /// </summary>
    public const int VIP_VIEW_BACK = -104101;

    #endregion

    #region - 聊天表情 - 

    /// <summary>
    /// -104201 has no 104201 request in this class.
    /// </summary>
    public const int RedTips_104201_Back = -104201;

    #endregion

    #region - 珈号礼包 - 

    //领取充值信息
    public const int RECHARGE_INFO = 103201;
    /// <summary>
    /// Negates RECHARGE_INFO 103201, following the sign rule.
    /// </summary>
    public const int RECHARGE_INFO_BACK = -103201;
    //领取每日礼包
    public const int YHLB_GET = 103202;
    /// <summary>
    /// Negates YHLB_GET 103202 under a recharge name. The -103203 and -103204 replies have no
    /// requests.
    /// </summary>
    public const int RECHARGE_ITEM_BACK = -103202;
    //珈号礼包更新
    public const int YHLBINFO_BACK = -103203;

    public const int YHLB_ITEM_BACK = -103204;

    #endregion

    #region - 到点活动开放 -
    //生成嘉年华数据
    public const int Carnival_Data_Init_103304 = -103304;
    //活动到点检测
    public const int Activity_Data_Init_103301 = -103301;
    //领取奖励结果
    public const int Activity_GetReward_Req_103302 = 103302;
    /// <summary>
    /// Negates Activity_GetReward_Req_103302. The -103301 and -103304 replies above have no
    /// requests.
    /// </summary>
    public const int Activity_GetReward_Back_103302 = -103302;
    //刷新单个活跃活跃活动数据详情
    public const int Activity_Single_Tab_Data_Back_103303 = -103303;
    /// <summary>
    /// A positive request declared after its negated reply, -103303. The 103305 request below has
    /// no reply.
    /// </summary>
    public const int Activity_Req_Single_Tab_Data_103303 = 103303;
    //玩家升级检测
    public const int Activity_Req_Progress_Update_103305 = 103305;

    #endregion

    #region - 获取内网登陆服务器 -
    /// <summary>
    /// No 103901 request exists in this class.
    /// </summary>
    public const int InnerAdInfo_Back = -103901;

    #endregion

    #region - CDK - 

    //客户端发送CDK到服务器 
    public const int CDK_102101 = 102101;
    //服务端返回领取结果
    public const int CDK_102101_BACK = -102101;

    #endregion

    #region - 爵位 - 

    //爵位信息
    public const int Peerage_Info_back = -103401;

    //爵位领取
    public const int Peerage_Upgrade = 103402;
    //爵位领取之后的回调
    public const int Peerage_Receive = 103403;

    #endregion

    #region - 称号 - 

    //设置称号
    public const int Title_Setting = 103501;

    //通知客户端获取到新称号了
    public const int Title_Info_Back = -103501;

    //取消装备称号
    public const int Title_Uninstall = -103502;

    //进入游戏请求称号信息
    public const int Title_ProcInfo = 103503;

    //进入游戏返回称号信息
    public const int Title_ProcInfo_Back = -103503;

    //通知其他玩家称号改变了
    public const int Title_OtherPlayerRefresh = -103504;

    #endregion

    #region - 试练场杂兵恶魔 - 

    /// <summary>
    /// -103801 has no request, and the merge request 103802 after it has no -103802 reply.
    /// </summary>
    public const int MercenHunGetAll_103801_Back = -103801;

    public const int MercenHunHeCheng_103802 = 103802;
    #endregion
    /// <summary>
    /// Unlike the constants, this public static string can be reassigned at runtime by any code,
    /// and readers see its current value rather than one fixed at compile time.
    /// </summary>
    public static string GAME_IP = "192.168.1.111";

    /// <summary>
    /// A mutable static int. Code that reads it at different times can see different values if it
    /// is reassigned in between.
    /// </summary>
    public static int GAME_PORT = 443;

    /// <summary>
    /// Also a mutable static int; it starts at 20 and keeps whatever value was last assigned to it.
    /// </summary>
    public static int GAME_SERVICE = 20;

    /// <summary>
    /// Typed short, unlike the int message codes, and reassignable like the three fields above; its
    /// hex value 0x7F is 127 in decimal.
    /// </summary>
    public static short BEGINTAG_MSG = 0x7F;
}
