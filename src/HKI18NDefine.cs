/// <summary>
/// Holds the game client's Chinese interface text as named constants, format templates and a few
/// helpers. Most entries are compile-time constants, and a block of static string fields near the
/// end can be reassigned while the program runs; a few of those fields start out as copies of other
/// entries. Templates take string.Format arguments {0}, {1} and so on, and many wrap parts in
/// bracketed six-digit hex color tags closed by [-]. ELEMENT_NAMES maps element keys to display
/// names, and three static methods build lock messages or test a text for CJK characters. The only
/// state is these static fields; the methods need no set call order.
/// </summary>
public class HKI18NDefine
{
	/// <summary>
	/// Being const, this value is compiled into every caller, so an edit reaches another assembly
	/// only after that assembly is rebuilt. The same holds for every const in this class. The
	/// static fields further down are read at runtime instead.
	/// </summary>
	public const string OCCUPATION_ALL = "全职业";

	public const string FIGHT_VALUE = "战力";

	/// <summary>
	/// Ends with a plus sign, so a number placed straight after it reads as a gain: appending 120
	/// gives "战力+120". FIGHT_VALUE and FightValue hold the same text without the sign.
	/// </summary>
	public const string FIGHT_VALUE_PLUS = "战力+";

	/// <summary>
	/// The three spaces between the two characters are part of the value. This text is not equal to
	/// common_Cancel (no spaces) or Button_Cancle (four spaces), so a string comparison between
	/// them is false.
	/// </summary>
	public const string DIALOG_BTN_CANCEL = "取   消";

	public const string DIALOG_BTN_OK = "确   认";

	/// <summary>
	/// Ends with a space, so a version number appended after it is separated from the label:
	/// appending "1.2" gives "版本 1.2".
	/// </summary>
	public const string version = "版本 ";

	/// <summary>
	/// Takes three arguments: item name, price and a currency word. Only the price is colored.
	/// Format(ITEM_SALE, "长剑", 500, "金币") gives "长剑出售价格[77e8ef]500[-]金币,您确定要出售？". Passing fewer
	/// than three arguments makes string.Format throw FormatException.
	/// </summary>
	public const string ITEM_SALE = "{0}出售价格[77e8ef]{1}[-]{2},您确定要出售？";

	/// <summary>
	/// {0} is the required hero level and {1} the feature name. The two values get different color
	/// tags, and each tag is closed by its own [-].
	/// </summary>
	public const string MODULE_LOCK_LEVEL = "主角达到[77e8ef]{0}[-]级开启[c7e8ef]{1}[-]功能";

	/// <summary>
	/// Full-width quotes surround the task name in {0}. Like the other templates here, it holds no
	/// literal braces, so nothing needs doubling to survive string.Format.
	/// </summary>
	public const string MODULE_LOCK_TASK = "完成“[c7e8ef]{0}[-]”任务之时解锁[c7e8ef]{1}[-]功能。";

	public const string ITEM_SALE_FORBIDDEN = "不可出售";

	/// <summary>
	/// One argument, the gold cost of removing a stone. For 200 the text reads
	/// "此次卸下需要花费[77e8ef]200[-]金币".
	/// </summary>
	public const string ITEM_STONE_DELETE = "此次卸下需要花费[77e8ef]{0}[-]金币";

	public const string ITEM_STONE_ADD_ERROT_1 = "包裹中没有宝石";

	public const string ITEM_STONE_ADD_ERROT_2 = "请至少选择一个要镶嵌的宝石";

	/// <summary>
	/// The whole sentence sits inside one color tag. ITEM_EQUIP_NONE2 carries no markup, so the two
	/// show differently even though both report that no equipment is available.
	/// </summary>
	public const string ITEM_EQUIP_NONE = "[D4C9A4]包裹中没有对应的装备[-]";

	public const string ITEM_EQUIP_NONE2 = "尚未获得任何装备";

	public const string ITEM_STONE_NONE = "[D4C9A4]包裹中没有对应的宝石[-]";

	/// <summary>
	/// The tags nest. [7eadb8] opens first and [77e8ef] opens around {0]. The first [-] closes the
	/// tag around the day count and the final [-] closes the outer one. For 7 the text reads
	/// "累计签到7天可领取" inside those tags.
	/// </summary>
	public const string SIGNIN_NEED_DAY = "[7eadb8]累计签到[77e8ef]{0}[-]天可领取[-]";

	/// <summary>
	/// One argument, the VIP level, placed right after the letter V: 3 gives "V3双倍".
	/// </summary>
	public const string SIGNIN_VIP_DOUBLE = "V{0}双倍";

	/// <summary>
	/// Three arguments in order: minutes per step, points per step and the time left. The \n splits
	/// the text into two lines. The trailing "[-][-]" closes the tag around {2} and then the outer
	/// tag. Format(RECOVER_SP_TIME, 6, 1, "05:30") gives a first line saying one point every 6
	/// minutes and a second line with 05:30 left.
	/// </summary>
	public const string RECOVER_SP_TIME = "[c7e8ef]体力值每[77e8ef]{0}[-]分钟恢复[77e8ef]{1}[-]点\n距下次恢复还剩[77e8ef]{2}[-][-]";

	/// <summary>
	/// Same layout and argument order as RECOVER_SP_TIME, with dice counts in place of stamina. A
	/// caller can pass the same three values to either one.
	/// </summary>
	public const string REVOVER_QUEROMITDICE_TIME = "[c7e8ef]骰子次数每[77e8ef]{0}[-]分钟恢复[77e8ef]{1}[-]点\n距下次恢复还剩[77e8ef]{2}[-][-]";

	/// <summary>
	/// Uses only {0} and {1}, since a full bar has no time left. string.Format ignores extra
	/// arguments, so a caller that also passes a third value still works.
	/// </summary>
	public const string RECOVER_SP_FULL = "[c7e8ef]体力值每[77e8ef]{0}[-]分钟恢复[77e8ef]{1}[-]点\n当前体力已满[-]";

	/// <summary>
	/// Four arguments: diamond cost, stamina gained, purchases made today and purchases left. The
	/// "1" between them is fixed text, not a placeholder. Format(BUY_SP_CONFIRM, 50, 120, 2, 3)
	/// asks whether to spend 50 diamonds on one purchase of 120 stamina, with 2 bought and 3 left
	/// today.
	/// </summary>
	public const string BUY_SP_CONFIRM = "[c7e8ef]花费[77e8ef]{0}[-]钻石购买[77e8ef]1[-]次[77e8ef]{1}[-]点体力值?\n【今日已购买[77e8ef]{2}[-]次,还可以购买[77e8ef]{3}[-]次】[-]";

	/// <summary>
	/// Same four-argument order as BUY_SP_CONFIRM, with gold as the thing bought.
	/// </summary>
	public const string BUY_GOLD_CONFIRM = "[c7e8ef]花费[77e8ef]{0}[-]钻石购买[77e8ef]1[-]次[77e8ef]{1}[-]金币?\n【今日已购买[77e8ef]{2}[-]次,还可以购买[77e8ef]{3}[-]次】[-]";

	/// <summary>
	/// Same four-argument order as BUY_SP_CONFIRM, with PvP energy as the thing bought.
	/// </summary>
	public const string BUY_PVPVIGOR_CONFIRM = "[c7e8ef]花费[77e8ef]{0}[-]钻石购买[77e8ef]1[-]次[77e8ef]{1}[-]点精力值?\n【今日已购买[77e8ef]{2}[-]次,还可以购买[77e8ef]{3}[-]次】[-]";

	/// <summary>
	/// The order differs from the other purchase prompts: {0} is the diamond cost, {1} the VIP
	/// level and {2} the purchases left. The count of one die is fixed in the text.
	/// </summary>
	public const string BUY_QUEROMITDICE_CONFIRM = "[c7e8ef]是否花费[77e8ef]{0}[-]钻石购买1个骰子?\n您是[77e8ef]Vip{1}[-]，今日还有[77e8ef]{2}[-]次购买机会。";

	/// <summary>
	/// One argument, the number of purchases already made today. The closing [-] pairs with the
	/// opening [c7e8ef].
	/// </summary>
	public const string BUY_SP_FORBIDDEN = "[c7e8ef]今日购买次数已用尽.【今日已购买[77e8ef]{0}[-]次】[-]";

	public const string Diamond_Missing = "钻石不足,是否充值?";

	public const string Back_City_ChongZhi = "请返回主城后再进行充值";

	public const string DoSignin_Tip = "确认消耗[77e8ef]{0}[-]钻石签到?";

	/// <summary>
	/// {0} is the item name and {1} the count, and only the count is colored. ("药水", 5) gives "获得
	/// 药水 x [77e8ef]5[-]".
	/// </summary>
	public const string ITEM_ADD = "获得 {0} x [77e8ef]{1}[-]";

	/// <summary>
	/// Has the same text as day_of_the_month. The two are separate constants, so editing one leaves
	/// the other unchanged.
	/// </summary>
	public const string THE_X_DAY = "第{0}天";

	public const string ITEM_STRENTHEN_ERROR = "此装备已经强化到最高等级无法再强化";

	public const string ITEM_STRENTHEN_ERROR_1 = "请至少选择一件材料装备！";

	/// <summary>
	/// {0} is inserted as given, so the caller supplies the whole requirement, such as a level with
	/// its unit.
	/// </summary>
	public const string ITEM_USE_ERROR_1 = "需要达到{0}才可使用!";

	public const string ITEM_STRENTHEN_ERROR_2 = "背包中没有可作为强化材料的装备!";

	public const string NO_EQUIP_AUTO_GROWUP_MATERIAL = "没有符合筛选条件的装备，可手动添加更多高品质装备作为材料使用。";

	public const string SCOKET_ERROR = "网络连接已经断开!";

	/// <summary>
	/// The five full channel labels share the same color and the 【】 brackets. The
	/// CHAT_CHANNEL_SIMPLE_NAME_* entries hold the bare names without markup.
	/// </summary>
	public const string CHAT_CHANNEL_NAME_WORLD = "[2fdcd6]【世界】[-]";

	public const string CHAT_CHANNEL_NAME_GUILD = "[2fdcd6]【公会】[-]";

	public const string CHAT_CHANNEL_NAME_TEAM = "[2fdcd6]【组队】[-]";

	public const string CHAT_CHANNEL_NAME_MAIL = "[2fdcd6]【邮件】[-]";

	public const string CHAT_CHANNEL_NAME_PRIVATE = "[2fdcd6]【私聊】[-]";

	/// <summary>
	/// Plain names with no tags or brackets, unlike the prefixed channel labels above. There are
	/// also simple names for invites, which have no full labelled counterpart.
	/// </summary>
	public const string CHAT_CHANNEL_SIMPLE_NAME_SYS_NOTICE = "系统通知";

	public const string CHAT_CHANNEL_SIMPLE_NAME_WORLD = "世界";

	public const string CHAT_CHANNEL_SIMPLE_NAME_GUILD = "公会";

	public const string CHAT_CHANNEL_SIMPLE_NAME_GUILD_INVITE = "公会邀请";

	public const string CHAT_CHANNEL_SIMPLE_NAME_TEAM = "组队";

	public const string CHAT_CHANNEL_SIMPLE_NAME_TEAM_INVITE = "组队邀请";

	public const string CHAT_CHANNEL_SIMPLE_NAME_MAIL = "邮件";

	public const string CHAT_CHANNEL_SIMPLE_NAME_PRIVATE = "私聊";

	/// <summary>
	/// {0} is the inviter's name in a color tag. CHAT_GUILD_INVITE_TEXT_2 then names the guild
	/// inside angle brackets.
	/// </summary>
	public const string CHAT_GUILD_INVITE_TEXT_1 = "[c7e8ef]{0}[-]向你发起了公会邀请";

	public const string CHAT_GUILD_INVITE_TEXT_2 = "邀请你加入[2fdcd6]<{0}>[-]公会";

	public const string CHAT_GUILD_INVITE_COUNT = "你收到了{0}条公会邀请";

	public const string CHAT_GUILD_INVITE_FORBIDDEN_1 = "该玩家未达到{0}级，无法加入公会。";

	public const string CHAT_GUILD_INVITE_FORBIDDEN_2 = "您已拒绝入会请求";

	/// <summary>
	/// Has the same text as CHAT_TEAM_INVITE_FORBIDDEN_3. Comparing them as strings gives true, so
	/// the text alone cannot tell a guild timeout from a team timeout.
	/// </summary>
	public const string CHAT_GUILD_INVITE_FORBIDDEN_3 = "请求超时";

	public const string CHAT_TEAM_INVITE_TEXT_1 = "[c7e8ef]{0}[-]向你发起了组队邀请";

	public const string CHAT_TEAM_INVITE_TEXT_2 = "{0},邀请你加入队伍";

	public const string CHAT_TEAM_INVITE_COUNT = "你收到了{0}条组队消息";

	public const string CHAT_TEAM_INVITE_FORBIDDEN_2 = "您已拒绝组队请求";

	public const string CHAT_TEAM_INVITE_FORBIDDEN_3 = "请求超时";

	/// <summary>
	/// Five arguments. {0} is the inviter and {1} the activity. {2}, {3} and {4} are joined with
	/// '|' inside the [url=...] tag, and [u] underlines the link label. ("甲", "炼狱秘境", "a", "b",
	/// "c") gives "甲邀请各位英雄加入 炼狱秘境 活动 [url=a|b|c][u][2fdcd6]立即加入[-][/u][/url]。".
	/// </summary>
	public const string CHAT_TEAM_INVITE_WORLD = "{0}邀请各位英雄加入 {1} 活动 [url={2}|{3}|{4}][u][2fdcd6]立即加入[-][/u][/url]。";

	public const string CHAT_SENDMESSAGE_TIPS = "是否发起聊天？";

	public const string MONEY_UNIT_GOLD = "金币";

	public const string MONEY_UNIT_HONOR = "荣誉";

	/// <summary>
	/// There are two variants of this menu entry, one per pronoun: this one with 她 and
	/// LOCKTARGET_MENU_LOOK_HE with 他.
	/// </summary>
	public const string LOCKTARGET_MENU_LOOK_HER = "研究她";

	public const string LOCKTARGET_MENU_LOOK_HE = "研究他";

	public const string FRIENDSLIST_FRIEND_LIMIT = "您的好友数量已达上限，无法继续添加";

	public const string FRIENDSLIST_FRIEND_EXIST = "该玩家已存在于您的好友列表中，无需重复添加。";

	public const string FRIENDSLIST_FRIEND_NO_NAME = "请输入需要添加的玩家名称。";

	public const string FRIENDSLIST_GIVE_SP_MISS_TIP_1 = "今日赠送次数已达上限，无法继续送出体力。";

	public const string FRIENDSLIST_GIVE_SP_MISS_TIP_2 = "今日已经赠送该好友体力。";

	public const string FRIENDSLIST_FORBIDDEN_LIMIT = "屏蔽数量已达上限，无法继续屏蔽";

	public const string FRIENDSLIST_FORBIDDEN_EXIST = "该玩家已存在于您的屏蔽列表中，无需重复屏蔽。";

	public const string FRIENDSLIST_FORBIDDEN_NO_NAME = "请输入需要屏蔽的玩家名称。";

	public const string FRIENDSLIST_FORBIDDEN_MAKINGFRIEND = "该玩家已存在于您的屏蔽列表中，是否取消屏蔽并发送好友申请？";

	public const string FRIENDSLIST_FORBIDDEN_TALK = "该玩家已存在于您的屏蔽列表中，无法私聊。";

	public const string FRIENDSLIST_FRIENDSLIST_TITLE = "好友列表";

	public const string FRIENDSLIST_FROBIDDEN_TITLE = "屏蔽列表";

	public const string FRIENDSLIST_MAKINGFRIEND_TITLE = "好友申请";

	/// <summary>
	/// The long run of spaces is part of the value and pads the label before the numbers. {0} is
	/// the amount that can be claimed and {1} the limit, with the slash in its own color. (3, 10)
	/// shows "3 / 10".
	/// </summary>
	public const string FRIENDSLIST_GET_SP_VALUE = "[7eadb8]当前可领取:          [c7e8ef]{0} [2fdcd6]/[-] {1}[-][-]";

	/// <summary>
	/// Same count/limit layout as FRIENDSLIST_GET_SP_VALUE: {0} is the current friend count and {1}
	/// the maximum.
	/// </summary>
	public const string FRIENDSLIST_FRIEND_COUNT_VALUE = "[7eadb8]好友数量: [c7e8ef]{0} [2fdcd6]/[-] {1}[-][-]";

	/// <summary>
	/// Same count/limit layout again, here for the block list.
	/// </summary>
	public const string FRIENDSLIST_FORBIDDEN_COUNT_VALUE = "[7eadb8]屏蔽数量: [c7e8ef]{0} [2fdcd6]/[-] {1}[-][-]";

	public const string FRIENDSLIST_FORBIDDEN_SEARCH_TITLE = "指定屏蔽";

	public const string FRIENDSLIST_FORBIDDEN_REMOVE = "是否取消屏蔽该玩家";

	public const string FRIENDSLIST_FORBIDDEN_ADD = "是否将该玩家加入屏蔽列表?";

	public const string FRIENDSLIST_MAKINGFRIEND_SEARCH_TITLE = "好友申请";

	public const string FRIENDSLIST_FRIEND_DELETE = "是否将该玩家从彼此的好友列表中删除?";

	/// <summary>
	/// {0} is the minimum level for sending messages in the world channel.
	/// </summary>
	public const string CHAT_WORLD_CHANNEL_LIMIT = "等级不足{0}级无法在世界频道发送消息";

	public const string CHAT_PRIVATE_FORBIDDEN_1 = "你已经将对方屏蔽消息无法送达";

	public const string CHAT_PRIVATE_FORBIDDEN_2 = "对方已经将你屏蔽消息无法送达";

	public const string CHAT_DELETELINMAN_TIPS = "确定删除联系人吗？";

	public const string CHAT_LET_ME_CHAT = "我们已经是好友了，开始聊天吧";

	public const string CHAT_NEW_FRIEND = "{0}添加你为好友了，可以在【消息】界面和Ta聊天。";

	/// <summary>
	/// The short stat names here differ from the Property_Name_* entries further down: this one
	/// says "攻击力" where Property_Name_ATTACK says "攻击". Changing one set does not change the other.
	/// </summary>
	public const string PROPERTY_ATTACK = "攻击力";

	public const string PROPERTY_DEF = "防御力";

	public const string PROPERTY_HP = "生命值";

	public const string PROPERTY_CRT = "暴击";

	public const string PROPERTY_CRTMAGNIFICATION = "暴伤倍率";

	public const string PROPERTY_CRTRESISTANCE = "暴击抗性";

	public const string PROPERTY_CRTMAGNIFICATIONRESISTANCE = "暴伤抗性";

	/// <summary>
	/// The limits of 7 Chinese or 14 English characters are written into the text. If the allowed
	/// length changes, this string has to change with it. NAMETOOSHORT quotes its own minimums of 2
	/// and 4 the same way.
	/// </summary>
	public const string NAMETOOLENG = "角色名称中文最长7个字,英文最长14字";

	public const string NAMETOOSHORT = "角色名称中文最少2个字,英文最少4个字";

	public const string NAME_NOTRIGHT = "角色名称包含不合法的符号";

	public const string NAMEISNULL = "角色名不能为空";

	/// <summary>
	/// The trailing dots are part of each of these progress messages, and their number varies from
	/// string to string.
	/// </summary>
	public const string CREATE_HERO_ING = "创建角色中....";

	public const string DELETE_HERO_ING = "删除角色中....";

	public const string LOGIN_HERO_ING = "角色进入游戏中.....";

	public const string LOGIN_CREATE_ERROR = "点击过快";

	public const string LOGIN_SELECTSERVER_ERRROR = "暂时无法获取服务器列表，请稍后再试";

	public const string Login_TuiJianServer = "推荐服务器";

	public const string Login_Fu = "服";

	public const string Login_Verfiy1 = "登陆账号不能为空";

	public const string Login_Verfiy2 = "登陆密码不能为空";

	public const string Login_Verfiy3 = "请选择服务器";

	public const string Login_Verfiy4 = "服务器维护中";

	public const string Login_Verfiy5 = "正在进入游戏 ...";

	public const string Login_Title1 = "加载服务器列表...";

	public const string Login_Title2 = "正在进入游戏...";

	/// <summary>
	/// Two spaces sit on each side of {0}, so the name shows with a gap around it: "确定要删除  X
	/// 角色吗？".
	/// </summary>
	public const string Login_DelTips = "确定要删除  {0}  角色吗？";

	public const string Occupation_lieMo_des = "只有立下卓越功勋的圣灵战士才会被赋予‘猎魔’称号。在人类与恶魔不间断的战争中磨砺，使他们拥有强健的体格和坚定的意志，他们是恶魔的屠戮者。";

	/// <summary>
	/// The value ends with a space character after the final full stop.
	/// </summary>
	public const string Occupation_anying_des = "魔法杀手组织‘暗影’隶属于新迦德议会，由女性精锐战士构成。她们的名声为神秘所笼罩，她们的使命不仅是袭杀恶魔，对人类叛逆者也会的挥下屠刀。 ";

	public const string Occupation_mowu_des = "由新迦德两大魔法机构狮鹫塔和夜鹰塔共同培养的战斗法师团体。他们是秘法的专家，精通多属性的杀戮之术，在大规模作战中往往起到至关重要的作用。";

	/// <summary>
	/// Has the same text as HuntKill_FightWait, and FIGHT_BEGIN matches HuntKill_FightStart. They
	/// are kept as separate constants.
	/// </summary>
	public const string FIGHT_COUNT_DOWN = "战斗倒计时{0}秒";

	public const string FIGHT_BEGIN = "开战";

	public const string LADDER_FORBIDDEN_FIGHT_1 = "精力值不足无法挑战其他玩家";

	/// <summary>
	/// {0} is the maximum number of units that can be in play at the same time.
	/// </summary>
	public const string LADDER_FORBIDDEN_FIGHT_2 = "同时出场的战斗单位不能超过{0}个，请稍后再试。";

	public const string LADDER_REWARD_NOW_REWARD = "[7eadb8]当前排名可领取的奖励[-]";

	public const string LADDER_REWARD_RANK_REWARD = "[7eadb8]排名[2fdcd6] {0} [-]可领取的奖励[-]";

	/// <summary>
	/// The 5 after the slash is fixed text, not a placeholder, so the shown maximum does not follow
	/// any argument. For {0}=3 the text reads "我的阵容   3  / 5" with the slash colored. LADDER_Tip_2
	/// has the same layout for the opponent.
	/// </summary>
	public const string LADDER_Tip_1 = "[c7e8ef]我的阵容   {0}  [2fdcd6]/[-]  5[-]";

	public const string LADDER_Tip_2 = "[c7e8ef]对手阵容   {0}  [2fdcd6]/[-]  5[-]";

	public const string REBORN_FAIL = "钻石不足";

	public const string ONLINE_STATE_ONLINE = "在线";

	public const string ONLINE_STATE_JUEST = "刚刚";

	/// <summary>
	/// {0} is a ready-made time text, such as one built from the unit words below, shown after the
	/// "last online" label.
	/// </summary>
	public const string ONLINE_STATE_LAST = "[7eadb8]最近在线 : [-][77e8ef]{0}[-]";

	public const string MINUTE_UTF = "分钟";

	public const string HOUR_UTF = "小时";

	public const string DAY_UTF = "天";

	/// <summary>
	/// These time words are single units or phrases. Callers combine them with numbers themselves,
	/// since none of them holds a placeholder.
	/// </summary>
	public const string LESS_MINUTE = "少于1分钟";

	public const string TIME_OVERDUE = "过期";

	public const string TIME_REMAINING = "剩余";

	public const string TIME_REMAINING2 = "剩余时间";

	public const string EQUIP_TIP_NO_DESC = "物品暂无相关描述";

	public const string EQUIP_GUILD_GONGXIAN = "[7eadb8]个人贡献 : [-][77e8ef]{0}[-]";

	/// <summary>
	/// One argument, the level. 45 gives "[7eadb8]Lv.[-][c7e8ef]45[-]". The "Lv." label and the
	/// number each get their own color.
	/// </summary>
	public const string SIMPLE_LEVEL = "[7eadb8]Lv.[-][c7e8ef]{0}[-]";

	public const string EQUIP_TIP_FASHION_FOREVER = "永久";

	/// <summary>
	/// The level threshold of 20 is fixed in the text, not passed in.
	/// </summary>
	public const string EQUIP_GEM_INLAY_APPEND_NO = "[2fdcd6]20级以上装备镶嵌宝石会激活附加属性[-]";

	public const string EQUIP_GEM_INLAY_APPEND_NO_GEM = "[2fdcd6]附加属性[f24864](尚未镶嵌任何宝石)[-][-]";

	/// <summary>
	/// {0} is the current sum of gem levels. The string ends with "[-][-]", which closes the inner
	/// [f24864] tag first and the outer [2fdcd6] tag second.
	/// </summary>
	public const string EQUIP_GEM_INLAY_APPEND_TIP = "[2fdcd6]附加属性[f24864](当前宝石等级和{0})[-][-]";

	public const string EQUIP_GEM_INLAY_APPEND_ADD_TEXT = "增加 ";

	public const string EQUIP_GEM_INLAY_APPEND_LIMIT = "(镶嵌宝石等级和满{0}激活)";

	/// <summary>
	/// The count of 8 pieces is fixed text, and {0} is the enhancement level needed to activate the
	/// bonus.
	/// </summary>
	public const string EQUIP_GROWUP_APPEND_LIMIT = "(8件装备强化到{0}激活)";

	public const string EQUIP_SUIT_TITLE = "[c7e8ef]套装属性[-]";

	public const string FORGE_GROWUP_SUCCEED = "强化成功";

	public const string FORGE_MAKESUIT_SUCCEED = "神炼成功";

	/// <summary>
	/// The % right after {0} is a literal character. Outside braces, string.Format does not treat
	/// it as a format code. For 80 the text reads "会80%返还". FORGE_MAGIC_TIP uses the same pattern.
	/// </summary>
	public const string FORGE_MAKESUIT_TIP = "提示：神练此装备消耗的所有天堂之心，在此装备强化吞噬时，会{0}%返还,请放心神练。";

	public const string FORGE_MAGIC_TIP = "提示：洗练此装备消耗的所有洗练石，在此装备强化吞噬时，会{0}%返还,请放心洗练。";

	public const string FORGE_SMELTING_SUCCEED = "分解成功";

	public const string FORGE_GROWUP_EQUIP = "请先选择要强化的装备";

	/// <summary>
	/// {0} is the diamond cost of opening a gem slot. OPEN_SLOT_EXPEND puts the cost and the word
	/// for "open" on two lines through \n.
	/// </summary>
	public const string OPEN_SLOT_CONFIRM = "开启需消耗[77e8ef]{0}[-]钻石，是否开启？";

	public const string OPEN_SLOT_FAIL = "钻石不足，开启失败";

	public const string OPEN_SLOT_SUCCESS = "成功解锁宝石槽";

	public const string OPEN_SLOT_EXPEND = "{0}钻石\n开启";

	public const string LOCK_TIP = "锁定";

	public const string LOCK_TIP_2 = "[7eadb8]尚未解锁[-]";

	public const string EQUIP_NO_INLAY = "[7eadb8]暂无镶嵌[-]";

	public const string ITEM_SLOT_NONE = "装备上没有多余的宝石槽";

	public const string Inlay_STONE_SUCCESS = "宝石镶嵌成功";

	public const string INLAY_TIP = "不同类型装备只能镶嵌指定类型的宝石.这件装备可镶嵌的宝石是:";

	public const string Remove_STONE_SUCCESS = "宝石摘除成功";

	public const string STONE_MAKE_ERROR_BEST = "该宝石已经达到最高品质";

	/// <summary>
	/// Three arguments: how many of item {1} make one item {2}. (3, "碎片", "宝石") reads
	/// "每3个碎片可以合成一个宝石" inside the tags.
	/// </summary>
	public const string ITEM_MERGE_TIP_2 = "[7eadb8]每[2fdcd6]{0}[-]个{1}可以合成一个{2}[-]";

	public const string AUTO_MAKE_NO_EXPEND = "[7eadb8]当前可批量合成 [2fdcd6]{0} [-]个 {1}[-]";

	/// <summary>
	/// Three arguments in order: the number of grinding agents used, the number of results and the
	/// result's name. AUTO_MAKE_NO_EXPEND takes only the count and the name.
	/// </summary>
	public const string AUTO_MAKE_NEED_EXPEND = "[7eadb8]当前可消耗[2fdcd6] {0} [-]个研磨剂批量合成 [2fdcd6]{1} [-]个 {2}[-]";

	public const string MATERIAL_LACK = "{0}数量不足";

	public const string Smelting_Equip_Select_Tip = "添加的装备中有强化或者镶嵌的装备,是否确认添加到装备栏?";

	/// <summary>
	/// {0} is the item name and {1} the amount left. " *" sits between them, so ("宝石", 12) shows
	/// "宝石 *12" after the "背包剩余:" label.
	/// </summary>
	public const string ITEM_NUM_TIP = "[7eadb8]背包剩余: {0} *[2fdcd6]{1}[-][-]";

	public const string GEM_MAKE_SUCCESS = "合成成功，获得{0}宝石";

	public const string GEM_AUTO_MAKE_SUCCESS = "批量合成成功,获得了 [2fdcd6]{0} [-]个【{1}】宝石";

	/// <summary>
	/// The minimum of 3 is fixed in the text. ITEM_MERGE_LESS passes the minimum and the item name
	/// as {0} and {1} instead.
	/// </summary>
	public const string GEM_MAKE_LESS = "至少需要[77e8ef]3[-]颗才能合成";

	public const string ITEM_MERGE_LESS = "至少需要[c7e8ef]{0}[-]个{1}才能合成";

	public const string ITEM_MERGE_SUCCESS = "合成成功,获得{0}";

	public const string GEM_AUTO_MERGE_SUCCESS = "批量合成成功,获得了 [2fdcd6]{0} [-]个【{1}】";

	public const string NO_MATERIAL = "缺少{0}";

	public const string Growup_EquipConfirm1 = "材料装备中有高品质装备，是否继续？";

	public const string Growup_EquipConfirm2 = "材料装备中有镶嵌宝石的装备，是否继续？";

	/// <summary>
	/// {0} is the maximum number of material items that can be selected.
	/// </summary>
	public const string Growup_Material_Max = "最多只能选择[77e8ef]{0}[-]件材料装备";

	public const string Equip_UnDress_Tip = "[77e8ef]需要{0}职业[-]";

	public const string SHILIAN_OPENENDLESS_TIP = "尊敬的勇士您是否消耗[77e8ef]{0}[-]钻石开启试炼之地的无尽模式";

	/// <summary>
	/// {0} is the difficulty name, such as the ShiLian_Type* labels, and {1} the required level.
	/// </summary>
	public const string SHILIAN_ENTERFAIL_LEVEL = "{0}难度只有[77e8ef]{1}[-]级玩家才能进入";

	public const string SHILIAN_ENTERFAIL_MERCENNUM = "您没有佣兵，请先招募佣兵";

	public const string SHILIAN_ENTERFAIL_COUNT = "今日进入次数已满";

	public const string SHILIAN_ENTERFAIL_SP = "体力值不足[77e8ef]{0}[-]，无法进入";

	public const string SHILIAN_ENTER_BUY = "今日免费次数已用完，是否花费[77e8ef]{0}[-]个钻石进入一次？";

	public const string SHILIAN_ENTER_CHANGEMERCEN = "是否更换出战佣兵？";

	public const string SHILIAN_ENTER_MERCENCOUNT = "您未设置出战佣兵";

	public const string SHILIAN_BO_EXP = "第{0}波";

	public const string SHILIAN_ENDLESS_ERROR = "无尽模式需要消耗[77e8ef]{0}[-]钻石";

	public const string Shilian_Endless_Over = "已通关无尽模式";

	public const string SHILIAN_SHENFU_INJUREDDAM = "封印石被攻击，速度召回佣兵守卫";

	/// <summary>
	/// {0} is the number of seconds the player has to kill the monster before it disappears.
	/// </summary>
	public const string SHILIAN_NEXTSPECIALMONSTER = "珍宝龙即将出现，{0}秒内没有击杀，珍宝龙将消失！";

	public const string SHILIAN_CLEARSPECIALMONSTER = "倒计时结束，珍宝龙已经消失";

	public const string SHILIAN_BUYMAXTIPS = "今天的试炼之地次数已经用完";

	public const string SHILIAN_BUYMAXTIPS1 = "[77e8ef]VIP{0}[-]才能购买进入次数";

	public const string SHILIAN_BUYERROR = "您还有进入次数，无需进行购买";

	public const string SHILIAN_REMOVEMERCEN = "移除了佣兵{0}";

	public const string SHILIAN_BUYBACK = "试炼之地次数购买成功";

	public const string SHILIAN_SHENFUDEAD = "冰封神符已碎裂";

	public const string SHILIAN_CLEARSKILLCD_ERROR1 = "钻石不足！";

	/// <summary>
	/// Two arguments: the diamond cost and the skill name.
	/// </summary>
	public const string SHILIAN_CLEARSKILLCD = "[7eadb5]是否消耗 [2fdcd6]{0}[-] 钻石释放 [2fdcd6]{1}[-] 技能[-]";

	/// <summary>
	/// Two arguments: the diamond cost and the number of waves skipped.
	/// </summary>
	public const string SHILIAN_CLEARSKIPCD = "[7eadb5]是否消耗 [2fdcd6]{0}[-] 钻石跳过前[2fdcd6]{1}[-]波[-]";

	public const string SHILIAN_CLEARSKILLCDNUMOVER = "消耗钻石释放 [2fdcd6]{0}[-] 技能次数已用完";

	public const string SHILIAN_SKIPMAXGROUPERROR1 = "[7eadb5]最高波数没超过[2fdcd6]{0}[-]波，无法跳过[-]";

	public const string SHILIAN_SKIPMAXGROUPERROR2 = "已超过可跳过波数，无法跳过";

	public const string shilian_EndlessTips = "建议开启无尽模式";

	public const string ShiLian_Type1 = "【普通】";

	public const string ShiLian_Type2 = "【精英】";

	public const string ShiLian_Type3 = "【英雄】";

	/// <summary>
	/// Three arguments: the stamina cost, then entries used and entries allowed. (6, 1, 3) gives
	/// "体力:6  次数1/3".
	/// </summary>
	public const string ShiLian_Tili = "体力:{0}  次数{1}/{2}";

	/// <summary>
	/// A suffix only, with no placeholder. The level number has to be placed in front of it, as in
	/// "30" + ShiLian_Level1.
	/// </summary>
	public const string ShiLian_Level1 = "级开启";

	/// <summary>
	/// Two arguments forming a level range: (20, 29) gives "20-29级".
	/// </summary>
	public const string ShiLian_Level2 = "{0}-{1}级";

	public const string ShiLian_Progress = "[7eadb8]击杀傀儡[-] [c7e8ef]( {0} [2EDBD5]/[-] {1} )";

	public const string ShiLian_RewardExp = "大量经验";

	public const string ShiLian_LimitsName = "{0}模式";

	/// <summary>
	/// Single lower bound. ShiLian_LimitsDesc2 takes a lower and an upper level as {0} and {1}.
	/// </summary>
	public const string ShiLian_LimitsDesc1 = "[7eadb8]仅限 Lv. [c7e8ef]{0}及以上[-] 玩家进入";

	public const string ShiLian_LimitsDesc2 = "[7eadb8]仅限 Lv. [c7e8ef]{0}[-] - Lv. [c7e8ef]{1}[-] 玩家进入";

	/// <summary>
	/// A suffix meant to follow a difficulty or level label. It contains no placeholder.
	/// </summary>
	public const string ShiLian_Title1 = "和更高";

	public const string ShiLian_Title2 = "[c7e8ef]跳过波数: [2fdcd6]{0}";

	public const string ShiLian_Title3 = "[c7e8ef]第 [2fdcd6]{0}[-] 波奖励";

	public const string ShiLian_ProMaxGroup = "[7eadb8]{0} [c7e8ef]波";

	public const string ShiLian_ProGroupName = "[7eadb8]当前第[c7e8ef]{0}[-]波";

	public const string ShiLian_ProNextGroup = "[7eadb8]{0} [c7e8ef]波";

	public const string ShiLian_ProRoundExp = "[7eadb8]第[c7e8ef]{0}[-]波奖励";

	public const string ShiLian_SkillSkip1 = "[c7e8ef]跳过前[2fdcd6]{0}[-]波";

	public const string ShiLian_SkillSkip2 = "[7eadb8]跳过[-]";

	public const string SHILIAN_label1 = "可以使用";

	public const string NO_OPEN = "暂未开放,敬请期待!";

	public const string common_win = "胜利";

	public const string common_lose = "失败";

	public const string common_timeout = "时间超时";

	public const string common_draw = "平局";

	public const string common_fightOver = "战斗结束";

	public const string common_FightSettlement = "战斗结算";

	/// <summary>
	/// {0} is the number of seconds before settlement. GuanQiaPlay_Tip_1 and
	/// INSTANCE_SHOW_GRADEWINDOW_TIP follow the same pattern.
	/// </summary>
	public const string common_WAIT = "还有[77e8ef]{0}[-]秒进入结算";

	public const string common_day = "天";

	/// <summary>
	/// Unit words for large numbers. 万 and 亿 stand for 10,000 and 100,000,000, so 35000 could be
	/// shown as 3.5 plus common_TenThousand.
	/// </summary>
	public const string common_TenThousand = "万";

	public const string common_Thousand = "Thousand";

	public const string common_HundredMillion = "亿";

	public const string common_People = "人";

	public const string common_GuildPlace = "职位";

	public const string common_ming = "名";

	public const string common_btn_Inset = "宝石镶嵌";

	public const string common_btn_Compound = "宝石合成";

	public const string common_btn_Hammer = "装备强化";

	public const string common_btn_Profile = "我的公会";

	public const string common_btn_CreateGuilds = "创建公会";

	public const string common_btn_GuildAltar = "公会祭坛";

	public const string common_btn_GuildShop = "公会商城";

	public const string common_btn_GuildWelfare = "公会福利";

	public const string common_btn_LianYuMiJing = "炼狱秘境";

	public const string common_btn_Zhanbeiwuzi = "战备物资";

	public const string common_btn_Jianshedating = "建设大厅";

	public const string common_btn_JingjichangShop = "竞技场商店";

	public const string common_btn_MoJingShop = "魔晶商店";

	/// <summary>
	/// Single-character element names. The ice entry's text is "水", which matches the "水属性" used
	/// for Ice in ELEMENT_NAMES and Property_Name_ELMENT_ICE.
	/// </summary>
	public const string common_elment_fire = "火";

	public const string common_elment_thunder = "电";

	public const string common_elment_poison = "毒";

	public const string common_elment_light = "光";

	public const string common_elment_ice = "水";

	public const string common_elment_wind = "风";

	public const string common_Gold = "金币";

	public const string common_Daimond = "钻石";

	public const string common_Honor = "荣誉值";

	public const string common_Money = "货币值";

	public const string common_GuildMoney = "帮贡";

	public const string common_ModuleNameShiLian = "试炼之地";

	public const string common_ModuleNameLadder = "天梯竞技场";

	public const string common_ModuleNameDungeon = "暗影地牢";

	/// <summary>
	/// These labels end with a space and a full-width colon, so the value is appended directly
	/// after them.
	/// </summary>
	public const string common_Grade_Integral = "获得积分 ：";

	public const string common_Grade_Progress = "进度 ：";

	public const string common_Grade_Ranking = "生存排名 ：";

	public const string common_Grade_KillNum = "击杀人数 ：";

	public const string common_Grade_Integral1 = "积分 ：";

	/// <summary>
	/// Two arguments, the gold and experience bonuses. The % after each placeholder is literal, so
	/// (10, 5) shows "10%" and "5%".
	/// </summary>
	public const string Grade_SuitPlus = "[c7e8ef]套装加成金币 [2fdcd6]{0}%[-] 经验 [2fdcd6]{1}%[-]";

	public const string Grade_QueRomit = "[c7e8ef]梅洛密室BUFF加成经验 [2fdcd6]{0}%[-]";

	public const string Grade_GuildPlus = "[c7e8ef]公会占领关卡加成金币 [2fdcd6]{0}%[-] 经验 [2fdcd6]{1}%[-]";

	/// <summary>
	/// Grade_ShiLian0 to Grade_ShiLian6 each end with an open [2fdcd6] tag and no [-]. A value
	/// appended after the label takes that color.
	/// </summary>
	public const string Grade_ShiLian0 = "[c7e8ef]难度经验 : [2fdcd6]";

	public const string Grade_ShiLian1 = "[c7e8ef]挑战波数 : [2fdcd6]";

	public const string Grade_ShiLian2 = "[c7e8ef]经验奖励 : [2fdcd6]";

	public const string Grade_ShiLian3 = "[c7e8ef]阶段目标 : [2fdcd6]";

	public const string Grade_ShiLian4 = "[c7e8ef]经验奖励 : [2fdcd6]";

	public const string Grade_ShiLian5 = "[c7e8ef]刷新记录 : [2fdcd6]";

	public const string Grade_ShiLian6 = "[c7e8ef]经验奖励 : [2fdcd6]";

	public const string Grade_Ranking1 = "[7eadb8]恭喜你胜利了，排名不变[-]";

	/// <summary>
	/// Two arguments: the new rank and the number of places gained. (120, 35) reads rank 120, up 35
	/// places.
	/// </summary>
	public const string Grade_Ranking2 = "[7eadb8]恭喜你胜利了，当前排名提升至 [2fdcd6]{0}[-] 名，本次挑战提升了 [2fdcd6]{1}[-] 名[-]";

	public const string Grade_Title1 = "战斗时间 ：";

	public const string Grade_Title2 = "奖励";

	public const string Grade_Title3 = "掠夺";

	public const string Grade_Title4 = "评级";

	public const string Mercen_OpenWindowError = "您没有拥有佣兵，请先招募佣兵";

	/// <summary>
	/// {0} is the maximum number of material mercenaries that can be selected.
	/// </summary>
	public const string Mercen_Material_Max = "最多只能选择[77e8ef]{0}[-]件材料佣兵!";

	public const string Mercen_Material_Error = "材料佣兵中有高星级佣兵，是否继续？";

	public const string Mercen_Material_Error1 = "材料佣兵中有超过1星的佣兵，是否继续？";

	public const string Mercen_No_Material = "没有可选的材料佣兵!";

	public const string Mercen_Tunshi_SUCCEED = "升级成功";

	public const string Mercen_Tunshi_SelectError = "没有可升级的佣兵";

	public const string Mercen_Tunshi_SelectError1 = "没有符合品质筛选条件的佣兵或者佣兵正在被使用中，建议手动添加这些佣兵进行升级。";

	public const string Mercen_Star_Max = "佣兵星级已满，无法继续提升";

	public const string Mercen_Quality_Error = "{0}数量不足";

	/// <summary>
	/// {0} is the diamond cost of opening a mercenary slot. Mercen_BuyPostion1 states the same cost
	/// without asking.
	/// </summary>
	public const string Mercen_BuyPostion = "是否消耗[77e8ef]{0}[-]钻石开启？";

	public const string Mercen_BuyPostion1 = "开启需要消耗[77e8ef]{0}[-]钻石";

	public const string Mercen_BuyPostion2 = "请顺序开启佣兵出战格子";

	public const string Mercen_Remind = "您还有免费招募次数！";

	public const string Mercen_UpgradeHalo_Back = "佣兵光环升级成功";

	public const string Mercen_UpgradeSpell_Back = "佣兵技能升级成功";

	public const string Mercen_GoFight_Error = "不可出战相同佣兵";

	public const string Mercen_Loyalty_Error = "{0}数量不足";

	public const string Mercen_Loyalty_Error1 = "佣兵活力值已达到最高";

	public const string Mercen_Num_Error = "{0}不足";

	public const string Mercen_Num_Error1 = "技能点不足";

	public const string Mercen_Num_Error2 = "材料佣兵数量错误，请您重新操作";

	public const string Mercen_Num_Error3 = "材料佣兵数量不足";

	public const string Mercen_Num_Error4 = "技能等级不能超过佣兵等级";

	public const string Mercen_Skill_GetSkillStrone = "背包中没有技能石";

	public const string Mercen_SkillStone_Error = "使用技能石失败";

	public const string Mercen_Quality_SUCCEED = "升星成功";

	public const string Mercen_List_Dungon = "佣兵已经设置";

	/// <summary>
	/// Two arguments: the mercenary's name and where it is assigned. The prompt warns that using it
	/// as material removes it from that place.
	/// </summary>
	public const string Mercen_Material_Confirm1 = "{0} 已经被配置在 {1} 中，作为材料消耗将被移除，是否确认添加？";

	public const string Mercen_Material_Confirm2 = "{0} 品质大于A级是否确认添加？";

	public const string Mercen_Material_Confirm3 = "{0} 大于{1}星是否确认添加？";

	/// <summary>
	/// Two arguments: the amount and the name of the item consumed to reroll the aura into a new
	/// level-1 aura.
	/// </summary>
	public const string Mercen_Halo_ChangeTip = "是否消耗[77e8ef]{0}[-]个{1}将现有的光环随机替换为新的[77e8ef]1[-]级光环";

	public const string Mercen_UpStarSameTypeNum = "没有相同的材料佣兵";

	public const string Mercen_UpStarGetList = "没有满足自动添加的佣兵，请手动添加";

	public const string Mercen_UpStarHaveMercenNum = "此次升星不需要材料佣兵";

	public const string Mercen_UpStarLevelError = "佣兵等级不能超过角色等级";

	public const string Mercen_UpGradeNum = "没有佣兵和经验石";

	public const string Mercen_UpGradeError1 = "没有满足自动添加的佣兵，请手动添加";

	public const string Mercen_UpGradeError = "佣兵等级不能超过角色等级，无法添加";

	public const string MercenHun_OpenWindowError = "您没有拥有佣兵之魂，请先招募佣兵之魂";

	public const string MercenHun_HeCheng_Error = "佣兵之魂数量不足";

	public const string Mercen_Qipao_Tips = "有新佣兵";

	public const string MercenHun_Qipao_Tips = "可合成新佣兵";

	/// <summary>
	/// {0} and {1} are adjacent, so the property name runs straight into the percentage: ("攻击", 5)
	/// gives "攻击5%  " followed by the colored tail.
	/// </summary>
	public const string Mercen_Resonance1 = "{0}{1}%  [7eadb8]的属性附加给主角[-]";

	public const string Mercen_Resonance2 = "[ff0000]已达最大等级[-]";

	public const string Mercen_Resonance3 = "{0}%  ( {1}级 )";

	public const string Mercen_Resonance4 = "{0}%  ( 满级 )";

	public const string Mercen_Resonance5 = "{0}数量不足";

	/// <summary>
	/// Ends with an open parenthesis and Mercen_Resonance7 ends with the matching one. Read as a
	/// pair they give "共鸣 10% (  +2 )", with 10 and 2 as the two arguments.
	/// </summary>
	public const string Mercen_Resonance6 = "[7eadb8]共鸣  [2fdcd6]{0}[-]%  (  ";

	public const string Mercen_Resonance7 = "[2fdcd6]+{0}[-] [7eadb8])";

	public const string Mercen_Resonance8 = "已达最大等级";

	public const string Mercen_Recruit_Succeed = "成功招募到佣兵 {0}!";

	public const string Mercen_Recruit_Tip = "请先招募佣兵!";

	public const string Mercen_Recruit_Error1 = "当前金币数量不足{0}，无法进行招募";

	public const string Mercen_Recruit_Error2 = "当前钻石数量不足{0}，无法进行招募";

	public const string Mercen_Recruit_Gold = "是否消耗[77e8ef]{0}[-]个金币进行普通招募？";

	public const string Mercen_Recruit_Diamond = "是否消耗[77e8ef]{0}[-]个钻石进行{1}？";

	/// <summary>
	/// The spaces between the label and {0} are part of the value and space the number away from
	/// the label.
	/// </summary>
	public const string Mercen_Loyalty = "活力值      {0}";

	public const string Mercen_HaloDesc = "[5B7276]当前没有光环，需要消耗{0}来随机获取一个光环。[-]";

	public const string Mercen_NextLevelDes = "[5B7276]下一级效果：已达到最大等级[-]";

	public const string Mercen_NoHave = "[C6E7EE]暂无光环[-]";

	public const string Mercen_MercenNum1 = "[7eadb8]当前升星需要同种佣兵 [c7e8ef]{0}[-] 个";

	/// <summary>
	/// Two arguments, added and required. The added count uses red [ff0000] and the required count
	/// uses [7eadb8].
	/// </summary>
	public const string Mercen_MercenNum2 = "[7eadb8]已添加[-]   [ff0000]{0}[-][2fdcd6] / [-][7eadb8]{1}[-]";

	/// <summary>
	/// Mercen_JinJie1 and Mercen_JinJie2 end with \n and Mercen_JinJie3 does not. Joining the three
	/// in order gives three lines with no trailing blank line.
	/// </summary>
	public const string Mercen_JinJie1 = "生命成长\n";

	public const string Mercen_JinJie2 = "攻击成长\n";

	public const string Mercen_JinJie3 = "防御成长";

	public const string Mercen_FightType1 = "出战中";

	public const string Mercen_FightType2 = "占用中";

	public const string Mercen_FightOpen = "[7eadb8]Lv. [c7e8ef]{0}[-] 开启";

	public const string Mercen_FightChangeLabel1 = "添加出战佣兵";

	public const string Mercen_FightChangeLabel2 = "放置佣兵";

	/// <summary>
	/// Three arguments: the power gained, the level and the percentage. The parentheses are
	/// full-width characters.
	/// </summary>
	public const string Mercen_FightGS = "[2fdcd6]+{0}[-][7eadb8]（ [c7e8ef]{1}[-] 级附加  [2fdcd6]{2}[-]%）[-]";

	/// <summary>
	/// {0} is the number of recruits left before an S-grade mercenary is guaranteed.
	/// </summary>
	public const string Mercen_RecruitPuTong1 = "[c7e8ef]再招 [2fdcd6]{0}[-] 次必得[7eadb8]S级[-]佣兵";

	public const string Mercen_RecruitPuTong2 = "[c7e8ef]今日免费次数用完";

	/// <summary>
	/// Three arguments: a time text, then free uses left and the total. Mercen_RecruitShenSheng1
	/// has the same text.
	/// </summary>
	public const string Mercen_RecruitPuTong3 = "[2fdcd6]{0}[-]  [c7e8ef]后免费 ({1}[2fdcd6]/[-]{2})";

	public const string Mercen_RecruitPuTong4 = "[c7e8ef]免费 ({0}[2fdcd6]/[-]{1})";

	public const string Mercen_RecruitShenSheng1 = "[2fdcd6]{0}[-]  [c7e8ef]后免费 ({1}[2fdcd6]/[-]{2})";

	public const string Mercen_RecruitShenSheng2 = "[c7e8ef]本次免费 ({0}[2fdcd6]/[-]{1})";

	public const string Mercen_SkillMaxLevel = "[5B7276]下一级效果：已达到最大等级[-]";

	/// <summary>
	/// The spaces inside the two-character titles are part of the values, so the titles match in
	/// width with the four-character ones.
	/// </summary>
	public const string Mercen_Win1 = "佣   兵";

	public const string Mercen_Win2 = "佣兵之魂";

	public const string Mercen_Win3 = "升   星";

	public const string Mercen_Win4 = "升   级";

	public const string Mercen_Win5 = "出   战";

	public const string Mercen_Win6 = "共鸣培养";

	public const string Shop_Tips_BuyNum = "{0}数量不足";

	public const string Shop_Tips_BuySuccess = "购买【{0}】成功!";

	public const string Shop_Tips_ListNull = "未开启，敬请期待！";

	/// <summary>
	/// {0} and {1} share one color tag with nothing between them: (20, "钻石") gives
	/// "是否花费[77e8ef]20钻石[-]刷新".
	/// </summary>
	public const string GuldShop_Refresh = "是否花费[77e8ef]{0}{1}[-]刷新";

	public const string GuildShop_RefreshNum = "今日主动刷新次数已用完";

	public const string Shop_Jingji_QiPaoTips = "可以购买新装备";

	public const string Shop_Guild_QiPaoTips = "可以购买新物品";

	public const string ShopBuyOver = "已售完";

	/// <summary>
	/// A suffix only. The level number has to be placed in front of it.
	/// </summary>
	public const string ShopTitle1 = "级出售";

	public const string ShopSale1 = "[c7e8ef]热销[-]";

	public const string ShopSale2 = "[003333]推荐[-]";

	public const string LieHun_Shop_Title = "裂魂商店";

	public const string AnYing_Shop_Title = "暗影商店";

	public const string MoWu_Shop_Title = "漠巫商店";

	/// <summary>
	/// Ends with an open [2fdcd6] tag, so a remaining-time text appended after it takes that color.
	/// </summary>
	public const string LIMITTIMESHOP_TIP = "[7eadb8]限时商城活动关闭时间还剩[2fdcd6]";

	public const string MOJINGSHOP_TIP = "[7eadb8]{0}不出售戒指和项链,列表可以上下滑动[-]";

	/// <summary>
	/// The 30% refund rate is fixed text. It does not follow any argument.
	/// </summary>
	public const string JINGJICHANGSHOP_TIP = "[7eadb8]在竞技商城购买的装备出售或者被吞噬时可返还 [2fdcd6]30%[-]荣誉.[-]";

	public const string HuntKill_Open = "擂台战场活动开启时间：{0}";

	public const string HuntKillMatch_Error = "精力值不足{0}点无法参加活动";

	public const string HuntKill_TimeOver = "密室生存时间已耗尽，房间内玩家全部死亡";

	/// <summary>
	/// {0} is the winner's name, colored inside the outer [7eadb8] tag.
	/// </summary>
	public const string HuntKill_Victory = "[7eadb8][c7e8ef]{0}[-] 取得最终胜利成为本次比赛擂台之王！";

	public const string HuntKill_OpenTips = "巅峰擂台开启";

	/// <summary>
	/// Two arguments: the killer and the one killed.
	/// </summary>
	public const string HuntKill_KillAward = "[7eadb8]（[c7e8ef]{0}[-]击杀了[c7e8ef]{1}[-]，获得击杀奖励）";

	public const string HuntKill_LieShaRoom = "巅峰密室 {0}";

	/// <summary>
	/// Six kill-streak messages in order from the first kill to the sixth step. There is no message
	/// after HuntKill_KillNum6.
	/// </summary>
	public const string HuntKill_KillNum1 = "完成首杀";

	public const string HuntKill_KillNum2 = "已双杀";

	public const string HuntKill_KillNum3 = "已三杀";

	public const string HuntKill_KillNum4 = "已四杀";

	public const string HuntKill_KillNum5 = "已暴走";

	public const string HuntKill_KillNum6 = "已主宰比赛";

	public const string HuntKill_Win1 = "巅峰擂台";

	public const string HuntKill_Win2 = "擂台排行榜";

	public const string HuntKill_Win3 = "历史战绩";

	public const string HuntKill_Win4 = "巅峰擂台";

	public const string HuntKill_Ranking = "[2fdcd6]{0}[-][c7e8ef]次[-]";

	public const string HuntKill_AimTips1 = "，进入巅峰擂台";

	public const string HuntKill_AimTips2 = "巅峰擂台";

	public const string HuntKill_AimTips3 = "，成为擂台之王";

	/// <summary>
	/// \n puts location and goal on two lines. HuntKill_RoomAim2 takes a second argument that goes
	/// after "杀死所有人". With HuntKill_AimTips3 as {1} it reads "杀死所有人，成为擂台之王".
	/// </summary>
	public const string HuntKill_RoomAim1 = "[7eadb8]地点：[c7e8ef]{0}[-]\n目标：[c7e8ef]杀死擂台守门人，进入巅峰擂台";

	public const string HuntKill_RoomAim2 = "[7eadb8]地点：[c7e8ef]{0}[-]\n目标：[c7e8ef]杀死所有人{1}";

	public const string HuntKill_Wait = "{0} 秒后进入巅峰擂台";

	public const string HuntKill_RoomName1 = "[c7e8ef]密室[-] {0}";

	public const string HuntKill_RoomName2 = "[c7e8ef]巅峰擂台[-]";

	public const string HuntKill_FightWait = "战斗倒计时{0}秒";

	public const string HuntKill_FightStart = "开战";

	/// <summary>
	/// Guild position names, listed from 会长 down to 会员.
	/// </summary>
	public const string Guild_HuiZhang = "会长";

	public const string Guild_FuHuiZhang = "副会长";

	public const string Guild_YuanLao = "元老";

	public const string Guild_NeiWuZhang = "内务长";

	public const string Guild_BingTuanZhang = "兵团长";

	public const string Guild_HuiYuan = "会员";

	public const string Guild_JoinType1 = "自由加入";

	public const string Guild_JoinType2 = "申请加入";

	public const string Guild_JoinType3 = "拒绝任何人";

	/// <summary>
	/// Level-limit choices for joining a guild: no limit, then 20 to 60 in steps of 10. The numbers
	/// are fixed in the text.
	/// </summary>
	public const string Guild_LimitGrade1 = "无限制";

	public const string Guild_LimitGrade2 = "20级";

	public const string Guild_LimitGrade3 = "30级";

	public const string Guild_LimitGrade4 = "40级";

	public const string Guild_LimitGrade5 = "50级";

	public const string Guild_LimitGrade6 = "60级";

	/// <summary>
	/// {0} fills the inside of a bracket tag, so the caller passes a color code: ("ff0000", 30)
	/// gives "[c7e8ef]角色达到[ff0000]30[-]级".
	/// </summary>
	public const string Guild_LimitGradeTile1 = "[c7e8ef]角色达到[{0}]{1}[-]级";

	public const string Guild_LimitGradeTile2 = "[7eadb8]角色达到 Lv.[c7e8ef]{0}";

	public const string Guild_JoinTitle = "申请条件 : ";

	public const string Guild_ResetLevel_MaxLevel = "[7eadb8]历史最高进度 : 第 [2fdcd6]{0}[-] 关";

	/// <summary>
	/// {0} is the daily reset time. This one and Guild_ResetLevel_ReghtDesc use \n to put the rule
	/// on a second line.
	/// </summary>
	public const string Guild_ResetLevel_LeftDesc = "[7eadb8]每日 [2fdcd6]{0}[-] 重置后可挑战\n历史最高进度关卡的前一关";

	public const string Guild_ResetLevel_ReghtDesc = "[7eadb8]每日 [2fdcd6]{0}[-] 重置后可挑战\n历史最高进度关卡的前三关";

	public const string Guild_ResetLevel_Type1 = "已正常重置";

	public const string Guild_ResetLevel_Type2 = "已超级重置";

	public const string Guild_ResetLevel_Level = "第{0}关";

	public const string Guild_ResetLevel_KillOpen = "击杀{0}后开启";

	public const string Guild_ResetLevel_KillProgress = "[c7e8ef]击杀进度 {0} [2fdcd6]/[-] {1}";

	public const string Guild_Team_FightNum = "[c7e8ef]挑战次数 : [2fdcd6]{0}";

	public const string Guild_Team_RankingType1 = "[7eadb8]未参加";

	public const string Guild_Team_RankingType2 = "[7eadb8]第  [2fdcd6]{0}[-]  名";

	public const string Guild_Team_RankingType3 = "[7eadb8]未上榜";

	public const string Guild_TeamGuildType1 = "炼狱秘境";

	public const string Guild_TeamGuildType2 = "公会组队";

	public const string Guild_TeamNoHero1 = "暂无可邀请的好友";

	public const string Guild_TeamNoHero2 = "暂无可邀请的公会成员";

	public const string Guild_TeamNoHero22 = "您还没有公会";

	public const string Guild_TeamNoHero3 = "暂无可邀请的最近联系人";

	public const string Guild_TeamNoHero4 = "暂无可邀请的玩家";

	public const string Guild_TeamTypeName1 = "泰坦远征";

	public const string Guild_TeamTypeName2 = "炼狱秘境";

	public const string Guild_TeamTypeName3 = "时空裂隙";

	public const string Guild_TeamTypeNamedefault = "组队";

	public const string Guild_TeamBuffActivate1 = "已激活";

	public const string Guild_TeamBuffActivate2 = "未激活";

	public const string Guild_TeamAward1 = "当前奖励倍数： [2fdcd6]{0}[-] 倍，";

	/// <summary>
	/// Two arguments: the reward multiplier for a team of two and for a team of three.
	/// WorldBossWindow_Tip_1 presents the same pair.
	/// </summary>
	public const string Guild_TeamAward2 = "2人组队 [2fdcd6]{0}[-] 倍奖励，3人组队 [2fdcd6]{1}[-] 倍奖励";

	public const string Guild_TeamInvite1 = "世界邀请";

	public const string Guild_TeamInvite2 = "公会邀请";

	public const string Guild_EnterType1 = "已申请";

	public const string Guild_EnterType2 = "拒绝";

	public const string Guild_EnterType3 = "已满";

	public const string Guild_EnterType4 = "加入";

	public const string Guild_Deatil_Exit1 = "解散";

	public const string Guild_Deatil_Exit2 = "退会";

	public const string Guild_ModuleName = "公会";

	public const string Guild_CreateWinTitle = "创建公会";

	public const string Guild_JoinWinTitle = "加入公会";

	public const string Guild_WinTtile1 = "概   况";

	public const string Guild_WinTtile2 = "审   核";

	public const string Guild_WinTtile3 = "日   志";

	public const string Guild_WinTtile4 = "公会列表";

	public const string Guild_Title1 = "公会人数上限";

	public const string Guild_DonationName = "[7eadb8]捐赠者：[c7c8ef]{0}";

	public const string Guild_DonationTime = "[7eadb8]剩余时间：[c7c8ef]{0}[-]小时以内";

	public const string Guild_DonationHaveNum = "[7eadb8]我拥有：[c7c8ef]{0}/{1}";

	/// <summary>
	/// The color comes from the last argument even though it appears first in the text. (3, 10,
	/// "ff0000") gives "[7eadb8]捐赠疲劳值：[ff0000]3/10[-]".
	/// </summary>
	public const string Guild_DonationFatigue = "[7eadb8]捐赠疲劳值：[{2}]{0}/{1}[-]";

	public const string Guild_Offline = "[5E7279]离线后每分钟增加[2FDBD5]{0}[-]金币[-]";

	public const string Guild_ShopByOver = "已售完";

	/// <summary>
	/// {0} is the guild level that unlocks the item. Guild_Shop2 uses {0} for the level at which
	/// the item is sold.
	/// </summary>
	public const string Guild_Shop1 = "公会{0}级解锁";

	public const string Guild_Shop2 = "{0}级出售";

	/// <summary>
	/// Two arguments: the VIP level and the number of manual refreshes left.
	/// </summary>
	public const string Guild_ShopVipByeNum = "[7eadb8]您是[2fdcd6]VIP{0}[-]，还剩余[c7e8ef]{1}[-]次主动刷新次数。";

	public const string Guild_Boss_OpenTips = "炼狱秘境开启";

	public const string GUILD_NAME_NONE = "无";

	public const string Guild_OpenWin_Error1 = "您已经拥有公会";

	public const string Guild_OpenWin_Error2 = "您还没有拥有公会";

	public const string Guild_Create_Name1 = "公会名称不能为空";

	/// <summary>
	/// The limit of 6 characters is fixed in the text.
	/// </summary>
	public const string Guild_Create_Name2 = "公会名称最多[77e8ef]6[-]字";

	public const string Guild_Create_Grade = "创建公会需要角色达到{0}级";

	public const string Guild_Create_Money = "创建公会需要[77e8ef]{0}[-]钻石";

	public const string Guild_GetList = "暂无公会";

	public const string Guild_Join1 = "加入申请已发送，请等待公会确认";

	public const string Guild_Join2 = "申请已处理";

	public const string Guild_GetMemberList = "公会暂无成员";

	public const string Guild_Dissolution = "您是否要解散公会";

	public const string Guild_Dissolution_Tips = "您的公会已经解散";

	public const string Guild_Dissolution_Tips1 = "您所在的公会已解散";

	/// <summary>
	/// {0} is the member's name in the prompt to remove them from the guild.
	/// </summary>
	public const string Guild_Dissolution_Remove = "是否将{0}踢出公会";

	public const string Guild_Exit = "您是否要退出公会";

	public const string Guild_Donation = "公会捐献成功";

	public const string Guild_Donation1 = "{0}给公会捐献成功";

	public const string Guild_Remove1 = "踢出成功";

	public const string Guild_Remove2 = "您已被公会管理员踢出公会";

	public const string Guild_UpGrade = "公会已升级";

	public const string Guild_Shop = "功能暂未开启";

	public const string Guild_OfflineRewards = "新的一批战备物资已送达公会";

	public const string Guild_ChangePlaceError = "请选择职位";

	public const string Guild_ChangePlace_Tips = "您的职位已经更改为{0}";

	public const string Guild_GetWelfareList = "暂无公会福利";

	/// <summary>
	/// {0} is a position name such as Guild_FuHuiZhang. This one reads "or above", while
	/// Guild_PlaceOperationError1 requires exactly that position.
	/// </summary>
	public const string Guild_PlaceOperationError = "只有{0}以上的职位才能进行此操作";

	public const string Guild_PlaceOperationError1 = "只有{0}职位才能进行此操作";

	public const string Guild_PlaceOperationError2 = "公会已经升至最大等级";

	public const string Guild_ChangeError = "不能对自己进行操作";

	public const string Guild_ChangeError1 = "只能操作职位低于自己职位的成员";

	public const string Guild_Receive_Back = "领取成功";

	public const string Guild_TeamWin_Open = "炼狱秘境活动开启时间：{0}";

	public const string Guild_NoEnterNum = "当前已经没有进入次数";

	public const string Guild_ChangeNoticeError = "公会公告不能为空";

	public const string Guild_HallUpGradeError1 = "公会经验不足";

	public const string Guild_HallUpGradeError2 = "已升至最高等级";

	public const string Guild_HallUpGradeError3 = "公会福利等级不能大于公会等级";

	public const string Guild_TeamBoss_Error1 = "该活动已开启，不能进行章节重置";

	public const string Guild_TeamBoss_Error2 = "通过第一关后解锁";

	public const string Guild_AltarDonation_Error1 = "捐献次数不足";

	public const string Guild_AltarDonation_Error2 = "{0}数量不足";

	public const string Guild_BossTimeOver = "活动结束";

	/// <summary>
	/// Three arguments: the diamond cost, the VIP level and the purchases left. A \n splits the
	/// question from the VIP line.
	/// </summary>
	public const string GUILD_BOSS_BUYTIMES = "是否花费[77e8ef]{0}[-]钻石购买炼狱秘境次数？\n您是[77e8ef]VIP{1}[-]，你还可以购买[77e8ef]{2}[-]次";

	/// <summary>
	/// Two arguments: the inviter's name and the guild name.
	/// </summary>
	public const string GUILDLIST_INVITE_TIPS = "[7eadb8][c7e8ef]{0}[-]邀请您加入[c7e8ef]<{1}>[-]公会。是否立即加入？";

	public const string Guild_ResetLevel_Error = "您没有选择进度重置类型";

	/// <summary>
	/// {0} is the progress threshold for a normal reset. Guild_ResetLevel_Error2 takes the
	/// threshold for a super reset.
	/// </summary>
	public const string Guild_ResetLevel_Error1 = "历史最高进度大于 [2fdcd6]{0}[-] 才能正常重置";

	public const string Guild_ResetLevel_Error2 = "历史最高进度大于 [2fdcd6]{0}[-] 才能超级重置";

	public const string Guild_ResetLevel_Error3 = "公会经验不足";

	public const string Guild_ResetLevel_Error4 = "钻石数量不足";

	public const string Guild_ResetLevel_Error5 = "您已正常重置炼狱秘境boss进度，无需重复重置！";

	public const string Guild_ResetLevel_Error6 = "您已超级重置炼狱秘境boss进度，无需正常重置！";

	public const string Guild_ResetLevel_Error7 = "您已超级重置炼狱秘境boss进度，无需重复重置！";

	/// <summary>
	/// {0} is the guild experience cost. Guild_ResetSuper1 and Guild_ResetSuper2 take a diamond
	/// cost, and all three break the line with \n.
	/// </summary>
	public const string Guild_ResetNormal1 = "是否消耗[2fdcd6]{0}[-]公会经验普通重置\n炼狱秘境boss进度？";

	public const string Guild_ResetSuper1 = "是否消耗[2fdcd6]{0}[-]钻石超级重置\n炼狱秘境boss进度？";

	public const string Guild_ResetSuper2 = "您已经正常重置炼狱秘境，是否还要消耗\n[2fdcd6]{0}[-]钻石超级重置炼狱秘境boss进度？";

	public const string Guild_MercenRankTips = "功能暂未开放，敬请期待！";

	public const string Guild_MercenDonationError1 = "不能对自己的佣兵捐赠请求进行捐赠";

	public const string Guild_MercenDonationError2 = "捐赠数量已满";

	public const string Guild_MercenDonation_NoHave = "您没有{0}，无法捐赠";

	public const string Guild_MercenDonation_NoHave1 = "您没有此佣兵魂，无法捐赠";

	public const string Guild_MercenDonation_Send = "正在冷却中，请稍后再请求";

	public const string Guild_MercenDonation_SendError1 = "剩余疲劳空间不足，无法捐赠此佣兵魂";

	public const string Guild_MercenDonation_SendError2 = "您没有拥有佣兵魂";

	/// <summary>
	/// Two arguments: donations left and the total allowed.
	/// </summary>
	public const string Guild_AltarDonationNum = "[7eadb8]可捐献[-] [c7e8ef]{0}[2fdcd6] / [-]{1} 次";

	public const string Npc_TaskName1 = "主线任务";

	public const string Npc_TaskName2 = "支线任务";

	public const string VIPBUYNUMOVER = "今日可购买次数已用完";

	public const string VIPBUYNUMERROR = "您是[2fdcd6]VIP{0}[-]，没有购买资格";

	public const string IN_TEAM_TIP = "您已在队伍中";

	public const string IN_OTHER_TEAM_TIP = "您已在其他队伍中";

	public const string Team_Exit_Tips = "是否退出队伍并离开组队界面";

	/// <summary>
	/// Two arguments: the inviter and the team or activity name.
	/// </summary>
	public const string HeroList_Invite_Tips = "{0}邀请您加入{1}队伍，是否加入";

	public const string TIMESPACE_BUYTIMES = "是否花费[77e8ef]{0}[-]钻石购买泰坦远征次数，你还可以购买[77e8ef]{1}[-]次";

	public const string ShiLian_BuyTimes = "是否花费[77e8ef]{0}[-]钻石购买进入试炼之地次数，你还可以购买[77e8ef]{1}[-]次";

	/// <summary>
	/// Three arguments: the diamond cost, the activity name and the purchases left.
	/// TIMESPACE_BUYTIMES and ShiLian_BuyTimes fix the activity name in the text and take only cost
	/// and count.
	/// </summary>
	public const string Instance_Buytimes = "是否花费[77e8ef]{0}[-]钻石购买进入{1}的次数，你还可以购买[77e8ef]{2}[-]次";

	public const string TIMESPACE_CANTBUY = "还有剩余次数，为避免浪费，请先使用完再购买";

	public const string Net_wait = "网络状态不佳努力连接中...";

	public const string Instance_Exit_Confirm = "退出关卡，将会丢失所有已经获得物品和经验。是否现在退出？";

	public const string INSTANCE_SHOW_GRADEWINDOW_TIP = "还有[77e8ef]{0}[-]秒进入通关结算";

	public const string EQUIP_MAGIC_DIAMOND_MISS = "钻石不足，无法进行洗练";

	public const string EQUIP_MAGIC_SAVE_SUCCESS = "洗练属性已被替换保存";

	public const string EQUIP_MAGIC_NO_SAVE = "洗练属性未保存，是否马上退出？";

	public const string REOPENLOGINFORSELECTWIN = "是否返回到登录界面";

	/// <summary>
	/// Three arguments with {0} and {1} adjacent: (“经验”, 3, 5) gives "累计获得奖励 经验3/5 次".
	/// </summary>
	public const string BATHHOLYLIGHT = "累计获得奖励 {0}{1}/{2} 次";

	public const string RIFT_scened = "[2fdcd6]{0}[-] [7eadb8]分钟[-]";

	/// <summary>
	/// Six difficulty names, from easiest to hardest. Translate_19 below starts out as a copy of
	/// the first.
	/// </summary>
	public const string RIFT_DIFFICULTY_NAME1 = "简单";

	public const string RIFT_DIFFICULTY_NAME2 = "普通";

	public const string RIFT_DIFFICULTY_NAME3 = "困难";

	public const string RIFT_DIFFICULTY_NAME4 = "专家";

	public const string RIFT_DIFFICULTY_NAME5 = "大师";

	public const string RIFT_DIFFICULTY_NAME6 = "折磨";

	public const string RIFT_TITLE1 = "时空裂隙";

	public const string RIFT_TITLE2 = "时空裂隙组队";

	public const string RIFT_ENTER_ERROR1 = "裂隙处于挑战状态，无法申请防守";

	public const string RIFT_ENTER_ERROR2 = "只有队长才能申请防守";

	public const string RIFT_ENTER_ERROR3 = "你已拥有队伍，无法加入防守队伍";

	public const string RIFT_ENTER_ERROR4 = "没有空余防守位置";

	public const string RIFT_ENTER_ERROR5 = "已发送防守申请，请等待队长同意";

	public const string RIFT_ENTER_ERROR21 = "当前裂隙没有防守方，只能申请防守";

	public const string RIFT_ENTER_ERROR22 = "裂隙处于挑战状态，无法发起挑战";

	public const string RIFT_ENTER_ERROR23 = "只有队长才能发起挑战";

	public const string Lord_player_State1 = "[7eadb8]载入中[-]";

	public const string Lord_player_State2 = "[2fdcd6]已完毕[-]";

	public const string RiftGradeDesc1 = "防守成功";

	public const string RiftGradeDesc2 = "防守失败";

	public const string RiftGradeDesc3 = "挑战成功\n获得裂隙占有权，成为防守方";

	public const string RiftGradeDesc4 = "挑战失败";

	/// <summary>
	/// {0} is the number of seconds before returning to the main city. RiftCloseTime1 counts down
	/// to closing the window instead.
	/// </summary>
	public const string RiftCloseTime = "[2fdcd6]{0}[-] [7eadb8]秒后自动返回主城[-]";

	public const string RiftCloseTime1 = "[2fdcd6]{0}[-] [7eadb8]秒后自动关闭界面[-]";

	public const string RiftStatus1 = "正常";

	public const string RiftStatus2 = "挑战中";

	public const string windesc_error1 = "暂无描述信息";

	public const string Tips_TongGuanWaiting = "还有掉落物品没有拾取,拾取后进行通关结算.";

	public const string Tips_BuyNotNeed = "为避免浪费，请先使用完剩余次数。";

	public const string Tips_BuyMax = "今日购买次数已达上限。";

	/// <summary>
	/// {0} is the VIP level that raises the purchase limit.
	/// </summary>
	public const string Tips_BuyNeedVip = "今日购买次数已经达上限，[2FDCD6]VIP{0}[-]可增加购买次数上限。";

	public const string ButtonTitle_CanGet = "领取";

	public const string ButtonTitle_CanBuy = "购买";

	public const string ButtonTitle_HasGet = "已领取";

	public const string ButtonTitle_HasBuy = "已购买";

	public const string ButtonTitle_Unfinished = "未完成";

	public const string ButtonTitle_Finished = "已完成";

	public const string ToggleTitle_Lock = "未解锁";

	public const string ToggleTitle_UnLock = "已解锁";

	/// <summary>
	/// Two arguments: the diamonds still needed and the VIP level they reach.
	/// </summary>
	public const string VipWindow_ToNextDes = "[7EADB8]再充值 [2FDCD6]{0}[-] 钻石   即可成为  [C7E8EF]VIP {1}";

	public const string VipWindow_MaxNextDes = "您已达到最高等级";

	public const string VipWindow_VipLevelLow = "当前 [C7E8EF]VIP 等级不足";

	public const string VipWindow_DiamonLow = "当前钻石不足";

	public const string YhlbWindow_ButtonTitle = "充值";

	public const string VipWindow_RechargeButton = "前往充值";

	public const string WorldBossGradeWindow_Sucess = "挑战成功";

	public const string WorldBossEntryCountMiss = "今日进入泰坦远征的次数用尽了.";

	public const string WorldBossGradeWindow_UnSucess = "挑战失败";

	public const string Turned_SpellUnlockWindow = "解锁了新的技能";

	public const string Turned_ModelUnLockWindow_Title = "解锁了新的灵魂形态";

	public const string Turned_ModelUnLockWindow_Title_2 = "永久为主角增加";

	public const string QueRomit_BuyDiceTitle = "当前骰子次数已用尽，是否立即购买骰子次数或者离开副本。";

	public const string Peerage_ButtonTips_Upgrade = "爵位升级";

	public const string Peerage_ViewTitle = "下一爵位";

	public const string Peerage_ViewTitle_2 = "查看爵位";

	public const string Peerage_ViewInfo = "无";

	public const string Peerage_ViewDes = "[7EADB8]您已获得了更高等级爵位";

	/// <summary>
	/// Two arguments, days and hours. The _ByDay, _ByHours and _ByMinutes variants each take one
	/// value for a coarser or finer display.
	/// </summary>
	public const string TitleSurplusTimeDes = "[C7E8EF]存在时限[2FDCD6]{0}[-]天[2FDCD6]{1}[-]小时";

	public const string TitleHasTimeDes = "[C7E8EF]剩余[2FDCD6]{0}[-]天[2FDCD6]{1}[-]小时";

	public const string TitleSurplusTimeDes_ByDay = "[C7E8EF]存在时限[2FDCD6]{0}[-]天";

	public const string TitleSurplusTimeDes_ByHours = "[2FDCD6]{0}[-]小时";

	public const string TitleSurplusTimeDes_ByMinutes = "[2FDCD6]{0}[-]分钟";

	public const string Title_Overdue = "[AA1236]过期了";

	public const string Title_Forever = "永久";

	public const string TitleButton_Setting_Show = "启用显示";

	public const string TitleButton_Setting_Property = "启用属性";

	public const string TitleButton_Cancel_Show = "取消显示";

	public const string TitleButton_Cancel_Property = "停用属性";

	/// <summary>
	/// Three arguments: wins, draws and losses, in that order.
	/// </summary>
	public const string JingJiChang_FightLog = "[C7E8EF][2FDCD6]{0}[-] 胜 [2FDCD6]{1}[-] 平 [2FDCD6]{2} [-]负";

	/// <summary>
	/// Two arguments, score and rank. The settlement times of 12:00 and 24:00 are fixed text.
	/// </summary>
	public const string JingJiChang_MyRankingInfo = "[7EADB8]我的积分 [C7E8EF]{0}[-] 我的排名[C7E8EF]{1}[-] 每日 [2FDCD6]12:00[-] [2FDCD6]24:00[-] 时结算";

	public const string JingJiChang_MyRankingHasNot = "暂未上榜";

	public const string WindowTitle_JingJiChang = "勇者对决";

	public const string WindowTitle_JingJiChangRanking = "勇者对决排行榜";

	public const string WindowTitle_ShiLianRanking = "试炼之地排行榜";

	public const string WindowTitle_Normal_Ranking = "排行榜";

	public const string JingJiChang_RankingTitle = "当前排名可领取奖励：";

	public const string JingJiChang_RankingTitle_2 = "第{0}名可获得奖励：";

	public const string JingJiChang_DisConnect_Tips = "网络连接丢失，匹配失败，请重新尝试。";

	/// <summary>
	/// {0} is the number of sixes rolled so far. The target of 66 is fixed text.
	/// </summary>
	public const string QueRomitTitle_Dice666 = "[FFFFFF][7EADB8]掷出[C7E8EF]6[-]点的次数([C7E8EF]{0}[2FDCD6]/[C7E8EF]66[-])";

	public const string QueRomitTitle_Dice666_2 = "[FFFFFF][7EADB8]可获得珍惜称号[C7E8EF] 幸运之星";

	public const string QueRomitGamblingResultTitle = "恭喜您，竞猜成功！";

	public const string QueRomitGamblingResultTitle_2 = "很遗憾，没猜中！";

	public const string QueRomitGamblingResult = "[7EADB8]当前事件为[2FDCD6]{0}[-]，事件完成后可获得双倍奖励。";

	public const string QueRomitGamblingResult_2 = "[7EADB8]当前事件为[2FDCD6]{0}[-]，我们阻挡了厄运降临。";

	/// <summary>
	/// {0} is the challenger's name.
	/// </summary>
	public const string JingJiChangInvitaionDialog = "[7EADB8][C7E8EF]{0}[-]请求与您切磋是否接受邀请？";

	public const string CountDown = "[7EADB8][2FDCD6]{0}[-]秒";

	public const string ElementWindowTitle_Boss = "Boss属性";

	public const string ElementWindowTitle_Mercen = "佣兵属性";

	public const string ElementWindowTitle_Tunred = "元素详解";

	public const string Element_Suppress_Selected = "[7eadb8]你当前的元素属性:[2fdcd6]{0}[-]";

	/// <summary>
	/// {0} is the element the current element is strong against. Element_No_Suppress_Tip replaces
	/// it when no element is set, keeping the same second line.
	/// </summary>
	public const string Element_Suppress_Tip = "[7eadb8](会对[c7e8ef]{0}[-]属性的敌人造成额外相克伤害)[-]\n[7eadb8](点击右边元素图标可以更换)[-]";

	public const string Element_No_Suppress_Tip = "[7eadb8](尚未装配元素属性)[-]\n[7eadb8](点击右边元素图标可以更换)[-]";

	public const string SomethingWindowTitle_Turned = "技能解锁";

	public const string UltimateChallenge_Dialog = "终极挑战连续收到三次伤害就会死亡，通关时战力越低排名越高，确定要进入挑战吗？";

	public const string UltimateChallenge_Window_HasNoPass = "暂未通关";

	public const string TurnedWindow_Dialog_isSet = "是否开启当前预览形态？[AA1236]\n(选择后将不能更换)";

	public const string TurnedWindow_Center_Info = "[C7E8EF]第[2FDCD6]{0}[-]栏位未开启";

	public const string TitleWindow_State_Property = "属性";

	public const string TitleWidnow_State_Show = "显示";

	/// <summary>
	/// The "▪" between the two words is part of the value and joins the two states into one label.
	/// </summary>
	public const string TitleWindow_State_Both = "属性▪显示";

	public const string BianShengTip = "点击变身";

	public const string WorldMap_Tip1 = "有宝箱";

	public const string Dungeon_BattleNotice = "有人袭击了您的地牢！";

	public const string Dungeon_OutputTip1 = "快来收取海量金币吧";

	public const string Spell_UnlockTip1 = "有新的主动技能解锁";

	public const string Spell_UnlockTip2 = "有新的被动技能解锁";

	public const string DungeonTip1 = "佣兵配置已达最大数量，升级地牢等级，可布置更多佣兵！";

	public const string Activity_Unopen = "未开启";

	/// <summary>
	/// {0} is the unlock level. MoreStrongTip1 uses {0} for the level whose recommended power is
	/// shown.
	/// </summary>
	public const string MoreStrongTip2 = "[7eadb8]Lv.[C7E8EF]{0}[-]开启[-]";

	public const string MoreStrongTip1 = "[2FDCD6]{0}[-][7eadb8]级的推荐战力：[-]";

	public const string LiveNessTip1 = "[7eadb8]当前活跃度   [C7E8EF]{0}[-][-]";

	public const string LiveNessTip2 = "关闭";

	public const string LiveNessTip3 = "领取";

	public const string LiveNessTip4 = "参加";

	public const string LiveNessTip5 = "已完成";

	public const string Dungeon_addOutputPerTip1 = "[C7E8EF][2FDCD6]{0}[-]佣兵上阵,金币产出速度大幅提升[-]";

	public const string Dungeon_addOutputPerTip2 = "[C7E8EF]金币产出效率：[-]";

	public const string Dungeon_scoresRewardTip1 = "[C7E8EF]第 [2FDCD6]{0}[-] 名可获得奖励：[-]";

	/// <summary>
	/// Two arguments forming a rank range: (4, 10) gives "第 4-10 名可获得奖励：" inside the tags.
	/// Dungeon_scoresRewardTip1 takes a single rank.
	/// </summary>
	public const string Dungeon_scoresRewardTip2 = "[C7E8EF]第 [2FDCD6]{0}-{1}[-] 名可获得奖励：[-]";

	public const string Dungeon_scoresRewardTip3 = "[C7E8EF]当前排名可以可获得奖励：暂无奖励可以领取[-]";

	public const string Dungeon_scoresRewardTip4 = "[C7E8EF]当前排名可以可获得奖励：";

	public const string Dungeon_scoreRewardTip5 = "暂无积分榜数据";

	public const string Dungeon_NoMessageTip = "暂无";

	/// <summary>
	/// Two arguments: free matches left and the total. \n puts them on the line under the question.
	/// </summary>
	public const string Dungeon_MatchTip = "确认匹配玩家吗？\n免费次数[2FDCD6]{0}[-]/[2FDCD6]{1}[-]";

	public const string Dungeon_MatchTip2 = "免费次数[2FDCD6]{0}[-]/[2FDCD6]{1}[-]";

	public const string Dungeon_MatchTip3 = "今日匹配次数已用完";

	public const string Instance_PassTip1 = "内通关副本";

	public const string Instance_BestPassTip1 = "暂无最佳通关数据";

	public const string MoRiTip5 = "快速通关";

	public const string MoRiTip2 = "[C7E8EF][2FDCD6]Vip{0}[-]开启快速通关功能[-]";

	public const string MoRiTip3 = "副本进入次数已用完！";

	public const string MoRiTip4 = "钻石数量不足,是否充值？";

	/// <summary>
	/// Two arguments: the diamond cost and the stage name.
	/// </summary>
	public const string MoRi_Tip1 = "是否消耗[C7E8EF]{0}[-]钻石快速通关[C7E8EF]{1}[-]关卡";

	public const string DungeonMatch_Tip1 = "暂未匹配到其他玩家";

	public const string DungeonMessageTip1 = "需要选择一个印象标签！";

	public const string Instance_EnterNum = "此关卡今日进入次数已达上限";

	public const string Dungeon_Match = "钻石不足，无法匹配目标！";

	public const string Dungeon_NoDeployMercen = "此房间没有布置佣兵";

	public const string Activity_Open = "活动尚未开启";

	/// <summary>
	/// {0} is the day number on which the reward can be claimed after logging in.
	/// Carnival_GetReward_Frobidden_2 requires a top-up on that day instead.
	/// </summary>
	public const string Carnival_GetReward_Frobidden_1 = "第{0}天登录可领取";

	public const string Carnival_GetReward_Frobidden_2 = "第{0}天充值后可领取";

	public const string QieCuo_Tip1 = "请在主城或其他界面中点击玩家发起切磋";

	public const string Activity_Fund_Vip_Limit = "VIP {0} 以上玩家可购买.";

	public const string Activity_Fund_Vip_Limit_TIp_2 = "活动要求:VIP {0} 以上玩家可以购买.\n是否前往充值?";

	public const string Activity_Fund_Buy_Config = "是否确认花费{0}钻石购买?";

	public const string Activity_Tip_1 = "[7eadb8]您已累计充值 [c7e8ef]{0}[-] 元,点击领取奖励[-]";

	/// <summary>
	/// Two arguments: the amount topped up so far and the target. Activity_Tip_1 takes only the
	/// amount.
	/// </summary>
	public const string Activity_Tip_2 = "[7eadb8]您已经累计充值 [c7e8ef]{0}[2fdcd6] / [-]{1}[-] 元,点击立即充值[-]";

	public const string Time_lose = "已过期";

	public const string ProhibitOperation = "当前场景不允许操作";

	public const string Turn_Lock = "灵魂双生暂未开启";

	public const string Dungeon_NoBattleData = "暂无战况数据";

	public const string Dungeon_NoOutputRankList = "此等级地牢暂无数据";

	public const string Dungeon_Name = "地牢";

	public const string Instance_NoQuickAttack = "扫荡卷不足";

	public const string Instance_NoTiliValue = "体力不足";

	public const string Package_Lack = "背包空间不足，请先清理背包！";

	public const string Instance_Default = "普通";

	public const string Instance_Hard = "精英";

	public const string UnlockConditionDes = "解锁条件：";

	public const string Instance_Lock = "关卡未解锁，请挑战前面关卡";

	public const string InstanceHard_Lock = "尚无精英关卡解锁";

	public const string PowerValue_Low = "战力值不足，关卡难度较高，是否继续？";

	public const string Chapter_Lock = "第{0}章尚未开启";

	public const string DungeonAttack_Tip1 = "确认花费1个定位令攻打玩家吗";

	public const string DungeonAttack_Tip4 = "确认花费1个复仇令攻打玩家吗?";

	/// <summary>
	/// Four spaces sit between the characters here, three in DIALOG_BTN_CANCEL and DIALOG_BTN_OK,
	/// so these texts are not equal to those.
	/// </summary>
	public const string Button_Cancle = "取    消";

	public const string Button_Affirm = "确    认";

	public const string DungeonAttack_Tip2 = "您当前定位令不足，是否需要购买？";

	public const string DungeonAttack_Tip3 = "您当前复仇令不足，是否需要购买？";

	public const string SkillUpgrade_Tip1 = "无法升级！升级要求角色Lv.{0}";

	public const string CantBuyShopItem = "当前商品暂不可购买";

	public const string ChapterName = "第{0}章";

	public const string Welfare_Title = "福利";

	public const string Activity_Title = "活动";

	/// <summary>
	/// The Property_Name_ADD_*_PERCENT entries reuse the text of the base stats, such as "生命" for
	/// both MAX_HP and ADD_MAXHP_PERCENT. The text alone cannot tell a flat stat from a percentage
	/// one.
	/// </summary>
	public const string Property_Name_MAX_HP = "生命";

	public const string Property_Name_CURR_HP = "当前生命";

	public const string Property_Name_MP = "最大魔法";

	public const string Property_Name_CURR_MP = "魔法";

	public const string Property_Name_MAX_SP = "获得体力";

	public const string Property_Name_CURR_SP = "当前体力";

	public const string Property_Name_TURNED_LIFE_TIME = "灵时";

	public const string Property_Name_ELMENT_FIRE = "火属性";

	public const string Property_Name_ELMENT_ICE = "水属性";

	public const string Property_Name_ELMENT_LIGHT = "光属性";

	public const string Property_Name_ELMENT_POISON = "毒属性";

	public const string Property_Name_ELMENT_THUNDER = "电属性";

	public const string Property_Name_ELMENT_WIND = "风属性";

	public const string Property_Name_ATTACK = "攻击";

	public const string Property_Name_DEFENCE = "防御";

	public const string Property_Name_CRT = "暴击";

	public const string Property_Name_CRT_RESISTANCE = "暴击抗性";

	public const string Property_Name_CRT_MAGNIFICATION = "暴伤倍率";

	public const string Property_Name_CRT_MAGNIFICATION_REDUCTION = "暴伤抗性";

	public const string Property_Name_MOVE_SPEED = "移动速度";

	public const string Property_Name_ATTACK_SPEED = "攻击速度";

	public const string Property_Name_POWER_COUNT = "总战力";

	public const string Property_Name_CURR_HONOR = "获得荣誉值";

	public const string Property_Name_CURR_TITLEINTEGRAL = "爵位积分";

	public const string Property_Name_CURR_PVPVIGOR = "pvp精力";

	public const string Property_Name_LIMIT_VIGOR = "最大精力值";

	public const string Property_Name_LEVEL = "等级";

	public const string Property_Name_CURR_EXP = "经验值";

	public const string Property_Name_NEXT_LEVEL_EXP = "下一级经验值";

	public const string Property_Name_CURR_GOLD = "金币";

	public const string Property_Name_CURR_DIAMOND = "钻石";

	public const string Property_Name_GUILD_DONATION = "帮会贡献值";

	public const string Property_Name_QUEROMIT_DICE_TIMES = "剩余骰子数";

	/// <summary>
	/// Has the same text as Property_Name_CURR_DIAMOND, so both diamond kinds show the same word.
	/// </summary>
	public const string Property_Name_CURR_BIND_DIAMOND = "钻石";

	public const string Property_NameVIP_LEVEL = "vip等级";

	public const string Property_Name_ADD_MAXHP_PERCENT = "生命";

	public const string Property_Name_ADD_ATTACK_PERCENT = "攻击";

	public const string Property_Name_ADD_DEFENSE_PERCENT = "防御";

	public const string Property_Name_ADD_CRIT_PERCENT = "暴击";

	public const string Property_Name_ADD_CRIT_RESISTANCE_PERCENT = "暴击抗性";

	public const string Property_Name_ADD_CRIT_MAG_PERCENT = "暴伤倍率";

	public const string Property_Name_ADD_CRIT_MAG_RED_PERCENT = "暴伤抗性";

	public const string Property_Name_ADD_TURNED_TIME_PERCENT = "灵时";

	public const string Exp_Add = "经验值 +[77e8ef]{0}[-]";

	public const string SP_Auto_Recover = "体力值自动恢复[77e8ef]{0}[-]点";

	public const string Occupation_LieMo = "裂魔";

	public const string Occupation_AnYing = "暗影";

	public const string Occupation_MoWu = "漠巫";

	/// <summary>
	/// Eight gem names, numbered 1 to 8. No entry exists for 0 or for any number above 8.
	/// </summary>
	public const string ItemDefine_Gem_Name_1 = "龙火石";

	public const string ItemDefine_Gem_Name_2 = "黑曜石";

	public const string ItemDefine_Gem_Name_3 = "月光石";

	public const string ItemDefine_Gem_Name_4 = "多彩石";

	public const string ItemDefine_Gem_Name_5 = "琥珀石";

	public const string ItemDefine_Gem_Name_6 = "翡翠石";

	public const string ItemDefine_Gem_Name_7 = "日曜石";

	public const string ItemDefine_Gem_Name_8 = "紫罗兰石";

	/// <summary>
	/// Six chapter names, numbered 1 to 6.
	/// </summary>
	public const string ItemDefine_ChapterNameDic_1 = "无光之界";

	public const string ItemDefine_ChapterNameDic_2 = "上古预言";

	public const string ItemDefine_ChapterNameDic_3 = "圣灵之书";

	public const string ItemDefine_ChapterNameDic_4 = "无尽远征";

	public const string ItemDefine_ChapterNameDic_5 = "浴火鏖战";

	public const string ItemDefine_ChapterNameDic_6 = "重返荣耀";

	/// <summary>
	/// Chinese numerals for 1 to 13 only. Writing chapter 7 this way uses ItemDefine_ChinaNumber_7,
	/// "七". There is no entry for 0 or above 13.
	/// </summary>
	public const string ItemDefine_ChinaNumber_1 = "一";

	public const string ItemDefine_ChinaNumber_2 = "二";

	public const string ItemDefine_ChinaNumber_3 = "三";

	public const string ItemDefine_ChinaNumber_4 = "四";

	public const string ItemDefine_ChinaNumber_5 = "五";

	public const string ItemDefine_ChinaNumber_6 = "六";

	public const string ItemDefine_ChinaNumber_7 = "七";

	public const string ItemDefine_ChinaNumber_8 = "八";

	public const string ItemDefine_ChinaNumber_9 = "九";

	public const string ItemDefine_ChinaNumber_10 = "十";

	public const string ItemDefine_ChinaNumber_11 = "十一";

	public const string ItemDefine_ChinaNumber_12 = "十二";

	public const string ItemDefine_ChinaNumber_13 = "十三";

	/// <summary>
	/// {0} is the kind of skill. Skill_Open_2 and Skill_Open_3 fix the kind in the text.
	/// </summary>
	public const string Skill_Open_1 = "恭喜你解锁了新的{0}技能";

	public const string Skill_Open_2 = "恭喜你解锁了新的主动技能";

	public const string Skill_Open_3 = "恭喜你解锁了新的被动技能";

	public const string Ladder_Win = "胜利";

	public const string Ladder_Tie = "平局";

	public const string Ladder_Lose = "失败";

	public const string HolyLight_Active = "您已进入【沐浴圣光】活动范围";

	public const string HolyLight_Forbidden_1 = "今日您已完成任务，无法继续获得奖励";

	public const string HolyLight_Forbidden_2 = "达到{0}级的玩家可在此区域参加【沐浴圣光】活动";

	/// <summary>
	/// The value ends with a space after the emoticon.
	/// </summary>
	public const string signal_Bad = "网络信号不好 :( ";

	public const string PvpVigor_less = "精力值不足，无法进行匹配。";

	/// <summary>
	/// {0} is a name, followed by "的核心": "甲" gives "甲的核心".
	/// </summary>
	public const string Ladder_Core_Name = "{0}的核心";

	public const string Signin_Forbidden_Tip_1 = "请先补签以前的遗漏日期";

	public const string Today = "今天";

	public const string day_of_the_month = "第{0}天";

	public const string FightValue = "战力";

	public const string demon_self = "心魔";

	public const string shadow = "影子";

	public const string robot = "机器人";

	public const string HerosMercen = "的佣兵";

	/// <summary>
	/// Labels for event colors. The White entry's text says it is not to be shown.
	/// </summary>
	public const string ColorNameDict_White = "不用显示";

	public const string ColorNameDict_Red = "除灵事件";

	public const string ColorNameDict_Yellow = "稀有事件";

	public const string ColorNameDict_Blue = "挑战事件";

	public const string ColorNameDict_Green = "奖励事件";

	public const string ColorNameDict_TrongGuan = "前往下一层";

	public const string Event_Finished = "事件完成";

	public const string QueRomit_Name = "梅罗密室";

	public const string QueRomit_Attack_Dice = "攻击骰子";

	public const string QueRomit_Target = "目标";

	public const string QueRomit_Leave = "离开";

	public const string QueRomit_Buy = "购买";

	public const string QueRomit_Dice_Loss = "你已耗尽了所有的骰子次数，只能明日再战了。";

	public const string QueRomit_Event_Tip_1 = "鸿运当头，掷骰子数增加了";

	public const string QueRomit_Event_Tip_2 = "你已死亡,挑战失败";

	public const string QueRomit_Event_Tip_3 = "踩到白色了，什么都没发生";

	public const string QueRomit_Event_Tip_4 = "通关了";

	public const string QueRomit_Event_Tip_5 = "离开这里吧";

	public const string QueRomit_Event_Tip_6 = "捡了东西到下一层";

	public const string QueRomit_Event_Tip_7 = "你被击中了三次,任务失败！";

	/// <summary>
	/// {0} is the number of seconds to survive. The limit of 3 hits is fixed text, as in
	/// QueRomit_Event_Tip_7.
	/// </summary>
	public const string QueRomit_Event_Tip_8 = "在法师攻击下坚持{0}秒且不被击中3次";

	public const string QueRomit_Event_Tip_9 = "驱动密室世界的力量散尽了，现在可自由攻击筛子，但雕像不会前行";

	public const string QueRomit_Event_Tip_10 = "攻击骰子得到点数";

	public const string QueRomit_Event_Tip_11 = "离开这里吧";

	/// <summary>
	/// Ends with "*", so a count appended after it reads as a multiplier: "骰子次数*2".
	/// </summary>
	public const string QueRomit_Event_Tip_12 = "骰子次数*";

	public const string Time_Over = "时间到";

	public const string Time_Second = "秒";

	/// <summary>
	/// Time_Tip1, Time_Tip3 and Time_Tip4 take a number. Time_Tip6 to Time_Tip8 are suffixes with
	/// no placeholder, so the number goes in front: "3" + Time_Tip6 gives "3天前".
	/// </summary>
	public const string Time_Tip1 = "{0}分钟内";

	public const string Time_Tip3 = "{0}分钟前";

	public const string Time_Tip4 = "{0}小时前";

	public const string Time_Tip5 = "昨天";

	public const string Time_Tip6 = "天前";

	public const string Time_Tip7 = "月前";

	public const string Time_Tip8 = "年前";

	public const string OffLine = "离线";

	/// <summary>
	/// {0} is the name of the module that was opened.
	/// </summary>
	public const string Module_Open_Tip_1 = "[5e7479]恭喜您,开启了[77e8ef]{0}[-][-]";

	public const string No_Open = "未开放";

	public const string SystemCard_Tip_1 = "请先加入或\n建立公会";

	public const string SystemCard_Tip_2 = "解锁";

	public const string UltimateChallenge_Tip_1 = "通关条件";

	/// <summary>
	/// Four hit-count states for the ultimate challenge. The counts are fixed in each text.
	/// </summary>
	public const string UltimateChallenge_Tip_2 = "连续受击少于0/3次";

	public const string UltimateChallenge_Tip_3 = "连续受击少于1/3次";

	public const string UltimateChallenge_Tip_4 = "连续受击少于2/3次";

	public const string UltimateChallenge_Tip_5 = "连续受击超过3次";

	/// <summary>
	/// {0} is a number placed into the name "阿尔法{0}号".
	/// </summary>
	public const string UltimateChallenge_Tip_6 = "阿尔法{0}号";

	public const string UltimateChallenge_Fail = "挑战失败";

	/// <summary>
	/// Same pattern as Guild_DonationFatigue: {0} is a color code and {1} the item name. ("ff9900",
	/// "长剑") gives "拾取到:[ff9900]长剑[-]".
	/// </summary>
	public const string Droper_Tip_1 = "拾取到:[{0}]{1}[-]";

	public const string ShenFu_Tip = "恭喜您吃掉神符,现在可以变身了!";

	public const string ItemOperationConfirm_1 = "使用道具";

	/// <summary>
	/// These labels end with a colon. The value is appended after them and not passed through a
	/// placeholder.
	/// </summary>
	public const string ItemOperationConfirm_2 = "金币增加:";

	public const string ItemOperationConfirm_3 = "经验增加:";

	public const string ItemOperationConfirm_4 = "HP增加:";

	public const string ItemOperationConfirm_5 = "MP增加:";

	public const string ItemOperationConfirm_6 = "体力增加:";

	public const string ItemOperationConfirm_7 = "精力增加:";

	public const string ItemOperationConfirm_8 = "出售道具:";

	public const string ItemOperationConfirm_9 = "总售价:";

	public const string matching = "匹配中";

	public const string matching_success = "匹配成功";

	public const string integral = "积分 ：";

	public const string Ladder_employee_Full = "上阵数量已达到最大值，无法再上阵更多";

	public const string LadderBattleLog_Tip1 = "[7eadb8]你挑战[c7e8ef]{0}[-],你[ff0000]失败了[-]，排名不变[-]";

	public const string LadderBattleLog_Tip2 = "[7eadb8]你挑战[c7e8ef]{0}[-],[2fdcd6]平局[-]，排名不变[-]";

	/// <summary>
	/// Two arguments: the opponent's name and the new rank. LadderBattleLog_Tip5 uses the same two
	/// for a rank that drops.
	/// </summary>
	public const string LadderBattleLog_Tip3 = "[7eadb8]你挑战[c7e8ef]{0}[-],你[2fdcd6]胜利[-]了，排名提升至[2fdcd6]{1}[-]名[-]";

	public const string LadderBattleLog_Tip4 = "[7eadb8]你挑战[c7e8ef]{0}[-],你[2fdcd6]胜利[-]了，排名不变[-]";

	public const string LadderBattleLog_Tip5 = "[7eadb8][c7e8ef]{0}[-]挑战你，你[ff0000]失败[-]了，排名跌至第[2fdcd6]{1}[-]名。[-]";

	public const string LadderBattleLog_Tip6 = "[7eadb8][c7e8ef]{0}[-]挑战你,[2fdcd6]平局[-]，排名不变[-]";

	public const string LadderBattleLog_Tip7 = "[7eadb8][c7e8ef]{0}[-]挑战你,你[2fdcd6]胜利[-]了，排名不变[-]";

	/// <summary>
	/// Three arguments: the winner, the loser and the rank taken.
	/// </summary>
	public const string LadderBattleLog_Tip8 = "[7eadb8][c7e8ef]{0}[-]战胜了[c7e8ef]{1}[-]，夺得了第[2fdcd6]{2}[-]名。[-]";

	public const string ResouseCheck_Tip_1 = "点击任意位置跳过";

	public const string ResouseCheck_Tip_2 = "恭喜您,现在可以更新新的关卡了！";

	public const string ResouseCheck_Tip_3 = "版本验证...";

	public const string ResouseCheck_Tip_4 = "机器设备性能不足以支撑游戏运行，请您选择退出游戏！";

	public const string ResouseCheck_Tip_5 = "机型验证...";

	public const string ResouseCheck_Tip_6 = "用户验证...";

	public const string ResouseCheck_Tip_7 = "准备更新正在检测网络环境...";

	public const string ResouseCheck_Tip_8 = "资源更新检测中...";

	public const string ResouseCheck_Tip_9 = "手机内存容量不足,请您清理文件后继续游戏！";

	/// <summary>
	/// The sentence ends in "是" with no placeholder, so the update size is appended after it.
	/// </summary>
	public const string ResouseCheck_Tip_10 = "本次启动需要更新，更新大小是";

	public const string ResouseCheck_Tip_11 = "资源下载完成";

	public const string ResouseCheck_Tip_12 = "游戏资源解压中...";

	public const string ResouseCheck_Tip_13 = "资源重新构建完成";

	public const string common_Exit = "退出";

	public const string common_OK = "确定";

	public const string common_Cancel = "取消";

	public const string PackWinTitle_1 = "选择装备";

	public const string PackWinTitle_2 = "选择材料";

	public const string PackWinTitle_3 = "选择技能石";

	public const string PackWinTitle_4 = "选择宝石";

	/// <summary>
	/// A literal 0 sits between {1} and {2}. ("爵位", "1", "") gives "爵位每日10点重置", so a one-digit {1}
	/// becomes a two-digit hour.
	/// </summary>
	public const string PeerageCard_Tip_1 = "{0}每日{1}0{2}点重置";

	/// <summary>
	/// Two arguments: the subject and the rank title that has not been earned.
	/// </summary>
	public const string PeerageCard_Tip_2 = "{0}未获得{1}爵位无法升级";

	public const string TurnedWindow_Tip_1 = "[7eadb8]（该技能在{0}解锁）";

	/// <summary>
	/// {0} is the cooldown in seconds, shown in the [2fd2d6] color.
	/// </summary>
	public const string TurnedWindow_Tip_2 = "[7eadb8]技能冷却[2fd2d6]{0}[7eadb8]秒";

	public const string TurnedWindow_Tip_3 = "该技能已满级";

	public const string TurnedWindow_Tip_4 = "要求形态: ";

	public const string TurnedWindow_Tip_5 = "[2fd2d6]{0}[-]星";

	public const string TurnedWindow_Tip_6 = "需要到{0}级才能升级";

	public const string TurnedWindow_Tip_7 = "魂石不足";

	public const string TurnedWindow_Tip_8 = "形态等级不足，下一级需要：";

	public const string TurnedWindow_Tip_9 = "金币不足";

	public const string TurnedWindow_Tip_10 = "圣灵精华不足";

	public const string TurnedWindow_Tip_11 = "恶灵遗物不足";

	/// <summary>
	/// Two arguments with three color tags and no [-]: {0} and "星解锁" share the first color and {1}
	/// takes the second.
	/// </summary>
	public const string TurnedWindow_Tip_12 = "[5e7479]{0}[c7e8ef]{1}[5e7479]星解锁";

	public const string TurnedWindow_Tip_13 = "提示：槽位未开启时，可通过左右切换来选择开启自己喜欢的变身。所有已开启的变身带来的属性都会同时叠加到主角身上，变身开启越多，主角属性越高";

	public const string TurnedWindow_Tip_14 = "技能等级不能超过主角等级";

	public const string TurnedWindow_Previedw = "预览";

	public const string TurnedWindow_Cancel = "取消";

	public const string TaskListWindow_Tip_1 = "主线";

	public const string TaskListWindow_Tip_2 = "支线";

	public const string TaskListWindow_Tip_3 = "日常";

	/// <summary>
	/// {0} is the task goal. TaskListWindow_Tip_5 puts its {0} inside angle brackets.
	/// </summary>
	public const string TaskListWindow_Tip_4 = "[77e8ef]任务目标:{0}[-]";

	public const string TaskListWindow_Tip_5 = "[5e7479]需要完成<[77e8ef]{0}[-]>[-]";

	public const string TaskListWindow_Tip_6 = "[5e7479]奖励已领取[-]";

	public const string IconDefine_Tip_1 = "远程能力";

	public const string IconDefine_Tip_2 = "闪避能力";

	public const string IconDefine_Tip_3 = "伤害能力";

	public const string IconDefine_Tip_4 = "操作难度";

	public const string IconDefine_Tip_5 = "近战能力";

	public const string IconDefine_Tip_6 = "回复能力";

	public const string IconDefine_Tip_7 = "防御能力";

	public const string Scene_Name_Ladder = "天梯竞技场";

	public const string Scene_Name_DiLao = "暗影地牢";

	public const string Scene_Name_XueXingZhiDi = "巅峰擂台";

	public const string Scene_Name_XinJiaDeCheng = "新迦德城";

	public const string Scene_Name_ShiLianZhiDi = "试炼之地";

	public const string Scene_Name_LianYuMiJing = "炼狱秘境";

	public const string Scene_Name_TaiTanYuanZheng = "泰坦远征";

	public const string Scene_Name_Rift = "时空裂隙";

	public const string Scene_Name_Rift1 = "剩余时间 : ";

	public const string Scene_Name_Rift2 = "  [7eadb8]难度 :{0}";

	public const string SingleEmailItem_1 = "点击领取";

	public const string SignInRewardItem_Tip_1 = "经验";

	public const string SignInRewardItem_Tip_2 = "金币";

	public const string SignInRewardItem_Tip_3 = "魂值";

	public const string SignInRewardItem_Tip_4 = "钻石";

	public const string SignInRewardItem_Tip_5 = "当前拥有:";

	/// <summary>
	/// Two arguments, the reward multipliers for teams of two and three, on separate lines split by
	/// \n.
	/// </summary>
	public const string WorldBossWindow_Tip_1 = "2人组队，将获得[2fdcd6]{0}[-]倍奖励；\n3人组队，将获得[2fdcd6]{1}[-]倍奖励。";

	/// <summary>
	/// Two arguments: the refresh hour and the name of the next boss.
	/// </summary>
	public const string WorldBossWindow_Tip_2 = "泰坦远征的BOSS每晚{0}[-]点更新，明天的BOSS是{1}。";

	public const string MagicElement_Tip_1 = "已锁定";

	public const string MagicElement_Tip_2 = "未锁定";

	/// <summary>
	/// {0} is the gold cost of the one-click enhancement.
	/// </summary>
	public const string AutoGrowup_Tip_1 = "[7eadb8]是否消耗 [c7e8ef]{0}[-]金币和大量紫色以下品质装备一键强化?[-]";

	public const string Max_text = "最大";

	public const string unknown = "未知";

	/// <summary>
	/// The spaces are part of these button labels, so the two-character and three-character labels
	/// come out wider.
	/// </summary>
	public const string Gift_Tip_1 = "领  取";

	public const string Gift_Tip_2 = "已 领 取";

	public const string BossNameHpWindow_TIp_1 = "【BOSS】";

	public const string BossNameHpWindow_TIp_2 = "【精英】";

	public const string EquipWindow_Tip_1 = "背包";

	public const string EquipWindow_Tip_2 = "时装";

	public const string ItemView_Tip_1 = "永久";

	public const string ItemView_Tip_2 = "当前拥有：";

	public const string ItemView_Tip_3 = "（数量不足）";

	/// <summary>
	/// Tips 1 to 16 alternate a source name and its description. After 16 the pattern changes: tip
	/// 17 is a notice, 20 and 21 are names, and 26 is a level template.
	/// </summary>
	public const string HKUIItemFromWindow_Tip_1 = "末日征伐";

	public const string HKUIItemFromWindow_Tip_2 = "末日征伐所有副本均可掉落";

	public const string HKUIItemFromWindow_Tip_3 = "主线副本";

	public const string HKUIItemFromWindow_Tip_4 = "所有主线副本均可掉落";

	public const string HKUIItemFromWindow_Tip_5 = "佣兵祭坛";

	public const string HKUIItemFromWindow_Tip_6 = "佣兵祭坛抽取佣兵时可获得";

	public const string HKUIItemFromWindow_Tip_7 = "炼狱秘境";

	public const string HKUIItemFromWindow_Tip_8 = "参与炼狱秘境可获得";

	public const string HKUIItemFromWindow_Tip_9 = "泰坦远征";

	public const string HKUIItemFromWindow_Tip_10 = "参加泰坦远征可掉落";

	public const string HKUIItemFromWindow_Tip_11 = "梅罗密室";

	public const string HKUIItemFromWindow_Tip_12 = "通过完成梅罗密室随机事件获得";

	public const string HKUIItemFromWindow_Tip_13 = "暗影地牢";

	public const string HKUIItemFromWindow_Tip_14 = "暗影地牢中占领敌方据点获得";

	public const string HKUIItemFromWindow_Tip_15 = "战备物资";

	public const string HKUIItemFromWindow_Tip_16 = "公会中领取物资奖励获得";

	public const string HKUIItemFromWindow_Tip_17 = "尚未加入公会";

	public const string HKUIItemFromWindow_Tip_18 = "竞技场";

	public const string HKUIItemFromWindow_Tip_19 = "可使用荣誉在竞技场商店中购买";

	public const string HKUIItemFromWindow_Tip_20 = "公会商店";

	public const string HKUIItemFromWindow_Tip_21 = "商城";

	public const string HKUIItemFromWindow_Tip_22 = "通过商城购买获得";

	public const string HKUIItemFromWindow_Tip_23 = "试炼之地";

	public const string HKUIItemFromWindow_Tip_24 = "试炼之地怪物随机掉落";

	public const string HKUIItemFromWindow_Tip_25 = "副本";

	/// <summary>
	/// {0} is the level required to use the item.
	/// </summary>
	public const string HKUIItemFromWindow_Tip_26 = "[7eadb8]使用等级:Lv.[c7e8ef]{0}[-][-]";

	public const string MiJingTanXian_Tip_1 = "[7eadb8]Lv.[-][c7e8ef]{0}[-][7eadb8]解锁[-]";

	public const string MiJingTanXian_Tip_2 = "[2fdcd6]未开放[-]";

	public const string Waiting_TIp_1 = "正在请求角色列表，请稍后";

	public const string Waiting_TIp_2 = "努力的连接中.....";

	public const string WorldBossManager_Tip_1 = "{0}秒后结算";

	public const string GuanQiaPlay_Tip_1 = "还有[77e8ef]{0}[-]秒进入结算";

	/// <summary>
	/// The value starts with a space, and the vitality threshold of 60 is fixed text.
	/// </summary>
	public const string GuanQiaPlay_Tip_2 = " 佣兵活力值不足60，无法出战";

	/// <summary>
	/// Three payment results in order: success, failure and cancel.
	/// </summary>
	public const string AndroidSDK_Pay_State_1 = "支付成功";

	public const string AndroidSDK_Pay_State_2 = "支付失败";

	public const string AndroidSDK_Pay_State_3 = "支付取消";

	public const string SDKUtils_Tip_1 = "此功能在手机上才能使用";

	public const string IOSSDK_Tip_1 = "只有包含SDK的版本才能使用此功能";

	public const string HKDragObjectManager_Tip_1 = "是否要返回主城？";

	public const string HKUIRebornWindow_Tip_1 = "如果现在退出战斗，将获得以下奖励";

	public const string HKUIRebornWindow_Tip_2 = "队友还在浴血奋战，花点钻石复活吧。";

	public const string HKUIRebornWindow_Tip_3 = "胜败乃兵家常事，大侠请花钱复活。";

	public const string HKUIRebornWindow_Tip_4 = "返回城镇将丢失所有本场战斗中获得的奖励。";

	public const string HKUIRebornWindow_Tip_5 = "复活次数用尽,战利品被怪物夺回了,请提高实力后再挑战。";

	public const string HKMercenL_Tip_1 = "你的佣兵已死亡";

	/// <summary>
	/// {0} is the level at which elite mode opens. AutoFightLock uses {0} for the level at which
	/// auto battle opens.
	/// </summary>
	public const string HardChapterLock = "等级不足，{0}级时开启精英模式";

	public const string AutoFightLock = "等级不足，{0}级时开启自动战斗";

	/// <summary>
	/// Holds seven entries and is created with capacity 7. A duplicate key in this initializer
	/// would make Add throw during type initialization. readonly stops the field from being
	/// reassigned, but entries can still be added or changed. Reading a missing key through the
	/// indexer throws KeyNotFoundException.
	/// </summary>
	public static readonly System.Collections.Generic.Dictionary<HKSpriteDefine.HKElementDefine, string> ELEMENT_NAMES = new System.Collections.Generic.Dictionary<HKSpriteDefine.HKElementDefine, string>(7)
	{

		{
			HKSpriteDefine.HKElementDefine.Fire,
			"火属性"
		},

		{
			HKSpriteDefine.HKElementDefine.Ice,
			"水属性"
		},

		{
			HKSpriteDefine.HKElementDefine.Light,
			"光属性"
		},

		{
			HKSpriteDefine.HKElementDefine.None,
			"无属性"
		},

		{
			HKSpriteDefine.HKElementDefine.Poison,
			"毒属性"
		},

		{
			HKSpriteDefine.HKElementDefine.Thunder,
			"电属性"
		},

		{
			HKSpriteDefine.HKElementDefine.Wind,
			"风属性"
		}
	};

	/// <summary>
	/// From here on the entries are static fields, not const. They are read at runtime and can be
	/// assigned new text without rebuilding callers, and each keeps its new value for the rest of
	/// the run.
	/// </summary>
	public static string Translate_1 = "游戏资料载入...";

	public static string Translate_2 = "天堂之圣灵";

	public static string Translate_3 = "确认花费[C7E8EF]{0}[-]钻石匹配玩家吗?";

	public static string Translate_4 = "成功";

	public static string Translate_5 = "防守";

	public static string Translate_6 = "突袭了你的暗影地牢,你被抢夺了";

	public static string Translate_7 = "白银";

	public static string Translate_8 = "请输入目标角色的昵称";

	/// <summary>
	/// The fortress names are split over two sets: Translate_9 to Translate_12 hold the first,
	/// third, fifth and seventh, and the _1 fields hold the second, fourth, sixth and eighth.
	/// Fortress 6 is Translate_11_1.
	/// </summary>
	public static string Translate_9 = "第一据点";

	public static string Translate_10 = "第三据点";

	public static string Translate_11 = "第五据点";

	public static string Translate_12 = "第七据点";

	public static string Translate_9_1 = "第二据点";

	public static string Translate_10_1 = "第四据点";

	public static string Translate_11_1 = "第六据点";

	public static string Translate_12_1 = "第八据点";

	public static string Translate_13 = "我的排名";

	public static string Translate_14 = "掠夺成功";

	/// <summary>
	/// Starts as a copy of RiftGradeDesc2's text, taken during type initialization. Assigning
	/// Translate_15 later leaves RiftGradeDesc2 unchanged.
	/// </summary>
	public static string Translate_15 = HKI18NDefine.RiftGradeDesc2;

	public static string Translate_16 = "已拥有";

	public static string Translate_17 = "需要等级";

	public static string Translate_18 = "领取奖励";

	/// <summary>
	/// Starts as RIFT_DIFFICULTY_NAME1, the first difficulty name.
	/// </summary>
	public static string Translate_19 = HKI18NDefine.RIFT_DIFFICULTY_NAME1;

	public static string Translate_20 = "剩余次数";

	public static string Translate_21 = "请为";

	public static string Translate_22 = "选择一个装配位置";

	public static string Translate_23 = "主动技能";

	public static string Translate_24 = "被动技能";

	public static string Translate_25 = "已装配";

	public static string Translate_26 = "技能冷却";

	public static string Translate_27 = "要求角色";

	public static string Translate_28 = "此主动技能在角色";

	public static string Translate_29 = "后解锁";

	public static string Translate_30 = "突    破";

	public static string Translate_31 = "此被动技能在角色等级到达";

	public static string Translate_32 = "通关";

	public static string Translate_33 = "扫荡";

	public static string Translate_34 = "次";

	public static string Translate_35 = "不限";

	public static string Translate_36 = "关卡未达到三星";

	public static string Translate_37 = "支线关卡不可扫荡";

	public static string Translate_38 = "新任务";

	public static string Translate_39 = "收集";

	/// <summary>
	/// Starts as VIPBUYNUMOVER.
	/// </summary>
	public static string Translate_40 = HKI18NDefine.VIPBUYNUMOVER;

	public static string Translate_41 = "生存";

	public static string Translate_42 = "换个方向再来一次";

	public static string Translate_43 = "可以释放";

	public static string Translate_44 = "示例发行商";

	public static string Translate_45 = "产出效率";

	public static string Translate_46 = "已达到最大等级";

	public static string Translate_47 = "三星通关";

	/// <summary>
	/// The level of 10 for the sweep feature is fixed in the text.
	/// </summary>
	public static string Translate_48 = "10级开启扫荡功能";

	public static string Translate_49 = "副本进入次数已达上限";

	public static string Translate_50 = "新手";

	public static string Translate_51 = "掠夺到金币";

	public static string Translate_52 = "定位令不足！";

	/// <summary>
	/// {0} is the current score. Translate_54 takes the rank in the same layout.
	/// </summary>
	public static string Translate_53 = "[7eadb8] 当前积分[C7E8EF]{0}[-]";

	public static string Translate_54 = "[7eadb8] 我的排名[C7E8EF]{0}[-]";

	public static string Translate_55 = "[7eadb8]       每日[2FDCD6]12:00 24:00[-]刷新 [2FDCD6]24:00[-]发放奖励[-]";

	/// <summary>
	/// The +5 and -3 point values are fixed text and do not follow any argument.
	/// </summary>
	public static string Translate_56 = "[7eadb8] (掠夺成功[C7E8EF]+5[-]分 防守失败[C7E8EF]-3[-]分)[-]";

	/// <summary>
	/// Rank tiers: Translate_57 is 青铜, Translate_7 and Translate_58 are 白银, and Translate_59 is 黄金.
	/// </summary>
	public static string Translate_57 = "青铜";

	/// <summary>
	/// Static fields start in the order they appear, and Translate_7 comes earlier, so Translate_58
	/// receives the text Translate_7 holds at that point. Assigning Translate_7 later does not
	/// change Translate_58.
	/// </summary>
	public static string Translate_58 = HKI18NDefine.Translate_7;

	public static string Translate_59 = "黄金";

	/// <summary>
	/// Leading and trailing spaces keep a day or time set between Translate_60 and Translate_61
	/// apart from them.
	/// </summary>
	public static string Translate_60 = " 每周日 ";

	public static string Translate_61 = " 重置";

	public static string Translate_62 = "已升到最大等级";

	/// <summary>
	/// Starts as Guild_ResetLevel_Error4.
	/// </summary>
	public static string Translate_63 = HKI18NDefine.Guild_ResetLevel_Error4;

	public static string Translate_64 = "立刻前往";

	public static string Translate_65 = "【 困难 】";

	public static string Translate_66 = "主动";

	public static string Translate_67 = "被动";

	public static string Translate_68 = "升 级";

	public static string Translate_69 = "任务";

	public static string Translate_70 = "击杀";

	/// <summary>
	/// {0} is the wave number, colored inside the outer tag.
	/// </summary>
	public static string Translate_71 = "[7eadb8]第[2FDCD6]{0}[-]波[-]";

	/// <summary>
	/// Read as a pair with Translate_73: Translate_72 + name + Translate_73 + amount forms a raid
	/// report from the attacker's side. Translate_6 gives the defender's side.
	/// </summary>
	public static string Translate_72 = "你突袭了";

	public static string Translate_73 = "的暗影地牢,抢夺了";

	public static string HKScene_Loading_Tip_1 = "温馨小提示";

	public static string Translate_74 = "经验：";

	public static string Translate_75 = "新目标！";

	public static string Translate_76 = "目标达成";

	/// <summary>
	/// Appends "尚未解锁" to the given name: ModelOpenTip("公会") gives "公会尚未解锁".
	/// </summary>
	public static string ModelOpenTip(string _functionName)
	{
		// String concatenation treats null as an empty string, so a null name gives just "尚未解锁"
		// and no exception.
		return _functionName + "尚未解锁";
	}

	/// <summary>
	/// Builds the chapter-locked message from a chapter number and a difficulty flag.
	/// </summary>
	public static string ChapterUnlockTip(int _chapterId, bool _hard)
	{
		// false selects Instance_Default ("普通") and true selects Instance_Hard ("精英").
		string difficultyLabel = (!_hard) ? HKI18NDefine.Instance_Default : HKI18NDefine.Instance_Hard;
		// (3, true) gives "第3章精英关卡尚未解锁". The number is formatted as given, so 0 or a negative id
		// shows as is.
		return string.Format("第{0}章{1}关卡尚未解锁", _chapterId, difficultyLabel);
	}

	/// <summary>
	/// Returns true when any character of the text lies in the CJK range tested below, wherever it
	/// appears in the text.
	/// </summary>
	public static bool isHasChineseWorld(string text)
	{
		// Regex.IsMatch searches anywhere in the text, so this is true when the text contains at
		// least one character in U+4E00..U+9FBB. For example, "abc中" and "中abc" both give true.
		// Empty text gives false. Null text makes Regex.IsMatch throw ArgumentNullException.
		if (System.Text.RegularExpressions.Regex.IsMatch(text, "[\\u4e00-\\u9fbb]"))
		{
			return true;
		}
		return false;
	}
}
