using UnityEngine;

/// <summary>
/// Shared table of numeric event codes. Each value must stay unique across the whole table, because
/// a code is the only thing that tells one event apart from another.
/// </summary>
public class HKEventCodeDefine
{
	//自有事件
	public static int CODE_1001 = 1001;     //创建房间
	public static int CODE_1002 = 1002;     //用户连接
	public static int CODE_1003 = 1003;     //用户重新连接
	public static int CODE_1004 = 1004;     //房间解散
	public static int CODE_1005 = 1005;     //进入房间
	public static int CODE_1006 = 1006;     //头像下载
	public static int CODE_1007 = 1007;     //邀请听牌用户展示听牌
	/// <summary>
	/// From here on the codes are const. The compiler copies a const value into every place that
	/// uses it, so changing a number means rebuilding every assembly that refers to it.
	/// </summary>
	public const int CODE_1008 = 1008;      //战绩结算界面
	public const int CODE_1009 = 1009;      //总结算界面
	public const int CODE_1010 = 1010;      //api获取语音
	public const int CODE_1011 = 1011;      //api获取音频文件
	public const int CODE_1012 = 1012;      //api获取音频文件返回
	public const int CODE_1013 = 1013;      //通过时间换房间id
	public const int CODE_1015 = 1015;      //刷新剩余牌张数
	public const int CODE_1016 = 1016;      //第一手出牌
	public const int CODE_1017 = 1017;      //收到出牌消息，开始处理
	public const int CODE_1019 = 1019;      //用户断线
	public const int CODE_1020 = 1020;      //玩家出牌
	public const int CODE_1021 = 1021;      //切换牌局
	public const int CODE_1022 = 1022;      //用户听牌
	public const int CODE_1023 = 1023;      //播动画表情
	public const int CODE_1024 = 1024;      //播音效表情
	public const int CODE_1025 = 1025;      //更新音效开关
	public const int CODE_1026 = 1026;      //触摸到界面空白处
	public const int CODE_1027 = 1027;      //滑动手牌
	public const int CODE_1028 = 1028;      //自己已经上线，玩家回来

	public const int CODE_1029 = 1029;      //收到DealMsg
	public const int CODE_1030 = 1030;      //摸牌
	public const int CODE_1031 = 1031;      //普通指示
	public const int CODE_1032 = 1032;      //开始计时
	public const int CODE_1033 = 1033;      //下个玩家编号
	public const int CODE_1034 = 1034;      //播放动画
	public const int CODE_1035 = 1035;      //显示出牌面板
	public const int CODE_1036 = 1036;      //切换出牌是否可行
	public const int CODE_1038 = 1038;      //显示头像
	public const int CODE_1039 = 1039;      //移除等待文字
	public const int CODE_1040 = 1040;      //下载头像
	public const int CODE_1041 = 1041;      //下载头像回调
	public const int CODE_1042 = 1042;      //播放背景音乐
	public const int CODE_1043 = 1043;      //播放碰杠胡音效
	public const int CODE_1044 = 1044;      //播放语音
	public const int CODE_1045 = 1045;      //微信api初始化
	public const int CODE_1046 = 1046;      //进入战绩详情房间
	public const int CODE_1047 = 1047;      //玩家放大镜点开详情
	public const int CODE_1048 = 1048;      //解散请求
	public const int CODE_1049 = 1049;      //对方发送解散请求
	public const int CODE_1050 = 1050;      //不同意解散
	public const int CODE_1052 = 1052;      //其他玩家响应解散
	public const int CODE_1053 = 1053;      //发出听牌请求
	public const int CODE_1054 = 1054;      //重置听牌状态
	/// <summary>
	/// 1134 sits out of numeric order here. Its position in the file has no effect; only the value
	/// counts.
	/// </summary>
	public const int CODE_1134 =1134;       //玩家是否开启投票
	public const int CODE_1055 = 1055;      //收到玩家准备指令
	public const int CODE_1056 = 1056;      //房间开始语音
	public const int CODE_1057 = 1057;      //语音解散更改状态
	public const int CODE_1058 = 1058;      //混牌已出更改状态
	public const int CODE_1059 = 1059;      //显示混牌已出面板
	public const int CODE_1074 = 1074;      //更新听牌状态

    /// <summary>
    /// 1118 and 1106 are also declared out of order. Before adding a new code, search the whole
    /// file so the number is not already taken.
    /// </summary>
    public const int CODE_1118 = 1118;      //重置切换持续判断
    public const int CODE_1106 = 1106;      //准备报警音

    public const int CODE_1060 = 1060;      //更新玩家结算
    /// <summary>
    /// 1061 has the same description as 1038, but the two are separate codes. Raising one does not
    /// raise the other.
    /// </summary>
    public const int CODE_1061 = 1061;      //显示头像
    public const int CODE_1062 = 1062;      //语音播放语音
    public const int CODE_1063 = 1063;      //语音播放语音完毕
    public const int CODE_1064 = 1064;      //播放碰杠胡
    public const int CODE_1065 = 1065;      //播放语音
    public const int CODE_1066 = 1066;      //拍卖结束
    public const int CODE_1067 = 1067;      //武汉
    public const int CODE_1068 = 1068;      //正常杠
    public const int CODE_1069 = 1069;      //拍卖杠
    public const int CODE_1070 = 1070;      //补杠
    /// <summary>
    /// 1071 to 1073 carry no description, but the values are still reserved. Do not reuse them.
    /// </summary>
    public const int CODE_1071 = 1071;
    public const int CODE_1072 = 1072;
    public const int CODE_1073 = 1073;

    public const int CODE_1075 = 1075;      //查花猪
    public const int CODE_1076 = 1076;      //转庄
    public const int CODE_1077 = 1077;      //亮牌
    public const int CODE_1078 = 1078;      //隐藏等待
    public const int CODE_1079 = 1079;      //退款
    public const int CODE_1080 = 1080;      //扣罚

    public const int CODE_1082 = 1082;      //退税
    public const int CODE_1083 = 1083;      //退税提示
    public const int CODE_1084 = 1084;      //退税扣税
    public const int CODE_1085 = 1085;      //移除头像监听
    public const int CODE_1086 = 1086;      //gps状态信息
    public const int CODE_1087 = 1087;      //多吃
    public const int CODE_1088 = 1088;      //提示音
    public const int CODE_1089 = 1089;      //添加头像
    public const int CODE_1090 = 1090;      //解散房间
    public const int CODE_1091 = 1091;      //可以买马
    public const int CODE_1092 = 1092;      //听牌提示
    /// <summary>
    /// 1093 has no description and is kept reserved like the others.
    /// </summary>
    public const int CODE_1093 = 1093;
    public const int CODE_1094 = 1094;      //语音静音
    public const int CODE_1095 = 1095;      //显示飘分小表情
    public const int CODE_1096 = 1096;      //留多少张牌
    public const int CODE_1097 = 1097;      //自摸暗杠判断
    public const int CODE_1098 = 1098;      //奖励分
    /// <summary>
    /// 1099 and 1144 share a description but have different values. Senders and listeners must use
    /// the same one of the two.
    /// </summary>
    public const int CODE_1099 = 1099;      //音乐大厅播放直播地址
    public const int CODE_1100 = 1100;      //战绩界面更改奖励按钮,策划要求加入礼物出现界面
    public const int CODE_1101 = 1101;      //跑马灯播放结束
    public const int CODE_1102 = 1102;      //显示游戏结束
    public const int CODE_1103 = 1103;      //关闭button alpha alpha
    public const int CODE_1104 = 1104;      //红中癞子显示吉
    public const int CODE_1105 = 1105;      //播开始游戏音效
    public const int CODE_1107 = 1107;      //房间大厅按钮
    public const int CODE_1108 = 1108;      //晃动床铺
    public const int CODE_1109 = 1109;      //游戏结束刷新一下gps
    public const int CODE_1110 = 1110;      //比赛分播开始游戏音效
    public const int CODE_1111 = 1111;      //更改选择房间大厅按钮状态
    public const int CODE_1112 = 1112;      //选择房间大厅按钮确定或取消
    public const int CODE_1113 = 1113;      //选择房间大厅按钮断线
    public const int CODE_1114 = 1114;      //更改语音播放状态
    public const int CODE_1115 = 1115;
    public const int CODE_1116 = 1116;      //刷新一下头像
    public const int CODE_1117 = 1117;      //上下轮重置剩余张数
    public const int CODE_1119 = 1119;      //复盘信息
    /// <summary>
    /// 1120 is skipped, as are 1014, 1018, 1037, 1051 and 1081. None of those numbers is defined
    /// anywhere in this table.
    /// </summary>
    public const int CODE_1121 = 1121;      //繁体转简体
    public const int CODE_1122 = 1122;      //聊天信息过滤
    public const int CODE_1123 = 1123;      //全局统一提示音音效
    public const int CODE_1124 = 1124;      //关闭界面提示
    public const int CODE_1125 = 1125;      //进入房间拉起语音
    public const int CODE_1126 = 1126;      //红中癞子显示鸡
    public const int CODE_1127 = 1127;      //玩家语音通讯
    public const int CODE_1128 = 1128;      //通知奖励分数
    public const int CODE_1129 = 1129;      //合牌出牌
    public const int CODE_1130 = 1130;      //预言卡切牌
    public const int CODE_1131 = 1131;      //花钱动画
    public const int CODE_1132 = 1132;      //分享数据到结算界面
    public const int CODE_1133 = 1133;      //修饰翻倍动画 红中癞子分数显示
    public const int CODE_1135 = 1135;      //间隙游戏变化
    public const int CODE_1136 = 1136;      //播无麻自摸
    public const int CODE_1137 = 1137;      //首胡表情
    public const int CODE_1138 = 1138;      //抢杠胡
    public const int CODE_1139 = 1139;      //二次挂机检测（打字，表情，语音）
    public const int CODE_1140 = 1140;      //癞子变牌动画
    public const int CODE_1144 = 1144;      //音乐大厅播放直播地址
    public const int CODE_1145 = 1145;      //音乐大厅复制直播地址
    public const int CODE_1146 = 1146;      //第一手碰听
    /// <summary>
    /// 1141 to 1143 are declared after 1146. Only the numeric values matter, not the order they
    /// appear in.
    /// </summary>
    public const int CODE_1141 = 1141;      //海报页面
    public const int CODE_1142 = 1142;      //可胡牌列表
    public const int CODE_1143 = 1143;      //出牌停牌提示
    public const int CODE_1147 = 1147;      //长沙可过胡
    public const int CODE_1148 = 1148;      //长沙跳过动画
    public const int CODE_1149 = 1149;      //二次挂机
}
