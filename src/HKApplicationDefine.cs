/*
 * Holds the client's shared definitions: enums for resource update progress, event ids, server
 * state, reconnect stage and navigation mode, scene name constants, step-marker strings, and
 * static flags and counters. Every mutable member is static, so all callers read and write one
 * shared copy. ClearData resets part of that state. FirstLoadOver, autoPutOnEquip,
 * UpgradeLevel_Watting_1004011, Hero_Level_Max, OpenRiftWinForNPCId, GuideFlag, QuickCreateRole
 * and TitleIdDic keep their values across it.
 */
using System.Collections.Generic;

public class HKApplicationDefine
{
    /// <summary>
    /// Members take implicit values 0 to 3 in declared order, so a default value of this type is
    /// READY.
    /// </summary>
    public enum ResouseUpdateType
    {
        READY,
        CHECKING ,
        UPDATEING,
        UPDATEOVER,
    }

    public enum HKSystemEvent
    {
        RefinerlyItemDataBack,
        ItemDataChange
    }

    /// <summary>
    /// 技能与属性刷新事件id (HKEventSystem.broadcastEvent)
    /// </summary>
    public enum EventKey
    {
        E_SpellUIRefresh = 1261,                        //主动技能数据刷新
        E_SpellUpgradedIcomeIn = 1262,                  //技能升级返回(参数 HKSpellItemData)
        E_PassiveSpellUIRefresh = 1263,                 //被动技能数据刷新
        E_RefreshBattleAttrs = 1264,                    //主角战斗属性变化
        E_RefreshOpenFunction_CityMainWindow = 1265,    //升级后刷新主界面开放的按钮
    }

    /// <summary>
    /// AcrossServer is 0, so an unassigned or default HKServerFlag reads as AcrossServer, not
    /// STOPED.
    /// </summary>
    public enum HKServerFlag
    {
        AcrossServer = 0,
        GameServer= 1,
        STOPED = -1,    //游戏没链接
    }

    /// <summary>
    /// NONE is 0, so it is the default of this type; the other stages count up from 1 in declared
    /// order.
    /// </summary>
    public enum NetReconnectionType
    {
        NONE = 0,
        RECONNECT_SCOKET_ING = 1,
        RECONNECT_LONGIN_ING = 2,
        RECONNECT_FAILURE = 3

    }

    /// <summary>
    /// Plain mutable holder; the program shares the single instance created in autoPutOnEquip
    /// below.
    /// </summary>
    public class AutoPutOnEquip
    {
        public bool isAutoPutOnIng = false;
        public int beforePower = 0;
    }

    public class HKSceneName
    {
        public const string SCENE_RES_CHECK = "HKScene_ResCheck";
        public const string SCENE_LOGIN = "HKScene_Login";
        public const string SCENE_MAINCITY = "HKScene_MainCity";
        public const string SCENE_INSTANCE = "HKScene_C4S4";
        public const string SCENE_GAMEINSTANCE = "HKScene_GameInstance";
        public const string SCENE_1V1TEST = "HKScene_1V1Test";
        public const string SCENE_LEITAISAI = "HKScene_LeiTaiSai";
        public const string SCENE_LADDER = "HKScene_PveTianTi";
        public const string SCENE_INSTANCE_5005 = "HKScene_C5S5";


        public const string HKScene_ShiLianZhiDi = "HKScene_ShiLianZhiDi";
        /// <summary>
        /// This value starts with HKInstance_ rather than HKScene_, and it is a different string
        /// from HKScene_Experience, so the two constants are not interchangeable.
        /// </summary>
        public const string SCENE_EXPERIENCE = "HKInstance_C5S5";
        public const string SCENE_LOADING = "HKScene_Loading";
        public const string SCENE_DUNGEON = "HKScene_Dungeon";
        public const string HKScene_Experience = "HKScene_Experience";

        public const string HKScene_QueRomit = "HKScene_QueRomit";
        public const string HKScene_WorldBoss01 = "HKScene_WorldBoss01";
        public const string HKScene_WorldBoss02 = "HKScene_WorldBoss02";
        public const string HKScene_LieShaMiShi = "HKScene_LieShaMiShi";
        public const string HKScene_XueXingZhiDi = "HKScene_XueXingZhiDi";

        //时空裂隙
        public const string HKScene_Rift = "HKScene_ShiKongLieXi";
    }





    /// <summary>
    /// 体验副本
    /// </summary>
    public const int Level_CloseGuideLayer = 50;
    public const string KEY_EXPERIENCE_INSTANCE = "experience_instance";

    //COMPLETE_INFO--创角
    public const string Login_Begin = "Login-Begin";
    /// <summary>
    /// Most markers separate words with hyphens, but Loading_Exprience_End and
    /// Download_MainCity_Process use underscores, so any code matching them must compare the exact
    /// strings.
    /// </summary>
    public const string Login_End = "Login-End";
    public const string Create_Role_Begin = "Create-Role-Begin";
    public const string Create_Role_End = "Create-Role-End";
    public const string Loading_Exprience_Begin = "Loading-Exprience-Begin";
    public const string Loading_Exprience_End = "Loading_Exprience_End";
    public const string Learn_Attack = "Learn-Attack";
    public const string Learn_Move = "Learn-Move";
    public const string Learn_SoulSplit = "Learn-SoulSplit";
    public const string Loading_MainCity_Begin = "Loading-MainCity-Begin";
    public const string Loading_MainCity_End = "Loading-MainCity-End";
    public const string Learn_Menu = "Learn-Menu";
    public const string Learn_Assembly_Skill = "Learn-Assembly-Skill";
    public const string Back_Menu = "Back-Menu";
    public const string Task_Main_Start = "Task-Main-Start";
    public const string Loading_C1S1_Begin = "Loading-C1S1-Begin";
    public const string Loading_C1S1_End = "Loading-C1S1-End";
    public const string Learn_Upgrade_Skill = "Learn-Upgrade-Skill";
    public const string Learn_Dress_Equips = "Learn-Dress-Equips";
    public const string Learn_Strengthen_Equip = "Learn-Strengthen-Equip";
    public const string Learn_Enter_ShuangSheng = "Learn-Enter-ShuangSheng";
    public const string Learn_Enter_MoRiZhengFa = "Learn-Enter-MoRiZhengFa";
    public const string Learn_ShuangSheng_UpStar = "Learn-ShuangSheng-UpStar";
    public const string Learn_Difficult_Qia = "Learn-Difficult-Qia";
    public const string Learn_SecondStage_Skill = "Learn-SecondStage-Skill";
    public const string Learn_Enter_1V1 = "Learn-Enter-1V1";
    public const string Learn_JingJiChangShop = "Learn-JingJiChangShop";
    public const string Learn_Send_Mercen = "Learn-Send-Mercen";
    public const string Learn_Recruit_Diamond_Mercen = "Learn-Recruit-Diamond-Mercen";
    public const string Learn_Mercen_UpGrade = "Learn-Mercen-UpGrade";

    public const string Logo_Show_End = "Logo-Show-End";

    public const string CG_End = "CG-End";
    public const string Download_MainCity_Start = "Download-MainCity-Start";
    public const string Download_MainCity_Process = "Download_MainCity_Process";
    public const string Download_MainCity_End = "Download-MainCity-End";

    //获取当前语言类型
    public enum LeaguageType
    {
        League_Default = 0,
        League_Cn=1,
        League_En=2
    }
    /// <summary>
    /// Being const, its value is compiled into every place that reads it, so changing the language
    /// needs a rebuild rather than a runtime assignment.
    /// </summary>
    public const LeaguageType CurrentLeaguageType = LeaguageType.League_Cn;

    public static bool FirstLoadOver = false;
    /// <summary>
    /// Created once when the type is first used; ClearData does not replace it, so its fields carry
    /// over a reset.
    /// </summary>
    public static AutoPutOnEquip autoPutOnEquip = new AutoPutOnEquip();

    //1004011 字按钮解锁等待
    public static bool UpgradeLevel_Watting_1004011 = false;

    public static bool UpgradeLevelInBattle = false;

    //正在任务收取战斗奖励的标记
    public static bool UpgradeLevelInTask = false;

    /// <summary>
    /// This flag and the counter below are set independently, and ClearData returns them together
    /// to false and 0.
    /// </summary>
    public static bool HasEnteredMainCity = false;
    public static int EnterMainCityNum = 0;
    /// <summary>
    /// Starts at 1 rather than 0, and ClearData restores 1.
    /// </summary>
    public static int CurrentChapterId = 1;

    /// <summary>
    /// 副本切记
    /// </summary>
    public static int LastTimeChapterId = -1;

    /// <summary>
    /// Starts at -1 like LastTimeChapterId, and ClearData sets both back to -1.
    /// </summary>
    public static int LastTimeDifficulty = -1;

    /// <summary>
    /// Static but not const, so it can be changed at runtime, and ClearData leaves it as is.
    /// </summary>
    public static int Hero_Level_Max = 60;

    /// <summary>
    /// 是否是通过按钮打开的大世界地图
    /// </summary>
    public static bool OpenWorldMapByButton = false;

    //时空裂隙奖励，出现4个裂隙的时候，NPC编号
    public static int OpenRiftWinForNPCId = 27;

    /// <summary>
	/// 引导开关
	/// </summary>
    public static bool GuideFlag = true;
    /// <summary>
    /// 是否开启闪拆创角
    /// </summary>
    public static bool QuickCreateRole = false;

    /// <summary>
    /// Holds keys 1 to 6 only; reading any other key through the indexer throws
    /// KeyNotFoundException, so use TryGetValue for unchecked ids.
    /// </summary>
    public static Dictionary<int,int> TitleIdDic=new Dictionary<int,int>(){{1,105},{2,106},{3,107},{4,108},{5,109},{6,143}};

    //导航寻路类型
    public enum NavToNpcType {
        /// <summary>
        /// Run is -1 and Nav is 0; the later members count up from 1, so Task = 1 and FindNpc = 6.
        /// Because default(NavToNpcType) is Nav, m_navToNpcType is initialized to Run explicitly.
        /// </summary>
        Run=-1, //正常行走
        Nav=0, //使用A先寻路
        Task,//任务
        Task_Daily,//日常任务
        ItemFrom,//道具获取途径
        LiveNess,//活跃度
        MoreStrong,//变强
        FindNpc//查找NPC
    }
    //点击寻路的状态
    public static NavToNpcType m_navToNpcType= NavToNpcType.Run;


    /// <summary>
    /// Puts the listed fields back to the same values as their initializers. Since they are static,
    /// the reset applies to every caller at once.
    /// </summary>
    public static void ClearData()
    {
        UpgradeLevelInBattle = false;
        UpgradeLevelInTask = false;
        OpenWorldMapByButton = false;
        CurrentChapterId = 1;
        LastTimeChapterId = -1;
        LastTimeDifficulty = -1;
        EnterMainCityNum = 0;
        HasEnteredMainCity = false;
        m_navToNpcType = NavToNpcType.Run;
    }
}
