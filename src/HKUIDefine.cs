/*
 * Shared UI constants: prefab paths, the numeric window-type enum, activity and root types, popup
 * priorities, font color tags and tween durations. The enum values are keys for the dictionaries
 * and lists below. The color fields hold bracketed six-digit hex tags that are meant to be put in
 * front of label text.
 */
using System.Collections.Generic;

public class HKUIDefine {
    /// <summary>
    /// 窗体路径
    /// </summary>
    public class HKWindowPath {
        public const string WINDOW_PREFAB = "HKUI/Prefab";

        public const string WINDOW_PATH_CREATEROLE = "DrasanexTest/createRole";
    }
	
	/// <summary>
    /// 窗体类型
    /// </summary>
    public enum WindowType {
        None=-1,
        Login,
        SelectRole,
        Lord,
        MainHeroInfo,
        MainCity,
        FightButton,
        ComboWindow,
        GradeWindow,
        FailWindow,
        BagWindow,
        RebornWindow,
        EquIpItemTipsWindow,
        SkillWindow,
        PropertyInfoWindow,
        EquipWindow,
        MapWindow = 17,
        JoyPanel,
        MenuWindow,
        ForgeWindow = 21,
        SocialWindow,
        CommonItemTipsWindow,
        GMWindow,
        TrunedWindow,
        PauseWindow = 27,
        WorldMap,
        Dialogue,
        TaskEventDiscribe,
        Instance_DefaultDiscribe,
        CameraFocus,
        TaskProgressWindow,
        BianShenControlWindow,
        BossNameHPWinow,
        NpcDialogueWindow,
        HeroDetailedInfoWindow = 38,
        CreateHeroWindow = 40,
        ResouseCheckWindow,
        MercenWindow,
        DungeonWindow,
        EventButtonWindow,
        PlotDialogWindow,
        DungeonAttackProgressWindow = 47,
        DungeonMessageWindow,
        JingJiChangWindow, 
        JingJiChang1V1MathWindow,
        JingJiChang1V1FuBenWindow,
        PlayerLevelUpgrade,
        ShiLianZhiDiWindow,
        Fog,
        GameSettingWindow,
        ShiLianProgressWindow,
        LeiTaiSaiTiaoZhanWindow = 58,
        Role3DModelWindow,
        LeiTaiSaiFunBenWindow,
        ZoneGuideWindow,
        MercenListWindow,
        ShopWindow,
        MercenRecruitWindow,
        QueRomitWindow,
        TaskAwardWindow,
        BlackWindow,
        DungeonResultWindow,
        TimeOutWindow,
        GuildGetWindow,
        RankingListWindow,
        SignInWindow,
        GuildManageWindow,
        PlotDialogModalWindow,
        GuildAltarWindow,
        GuildShopWindow,
        TaskListWindow,
        GuildOfflineRewardsWindow,
        TaskUpgradeLevelTipWindow,
        OtherHeroDetailInfo, 
        ItemFromWindow, 
        ItemInfomationWindow,
        ShopBuyItemTips,
        GiftWindow,
        GuanQiaTaskWindow,
        GodBookWindow,
        EquipMagicWindow,
        LadderWindow,
        EmployeeLayoutWindow,
        GuildWelfareWindow,
        GuideTaskWindow,
        LadderSceneUIWindow,
        ShiLianFightButton,
        TeamListWindow,
        GuildTeamWindow,
        WorldBossWindow,
        SceneRankingWindow,
        TeamHeroInfoWindow,
        TimeSpaceGradeWindow,
        DamDebugWindow,
        ReviveMyLife,
		GuildHallWindow,
        JingJiChangShopWindow,
        ResCheackBlackWindow,
        ElementDesWindow,
        CreateNameWindow,
        PathFindWindow,
        FashionEquipWindow,
        TanXianWindow,
        MercenSetGoFight,
        BranchInstanceWindow,
        BathHolyLightWindow,
        HeroListWindow,
        RechargeMenuWindow,
        GetItemWindow,
        YhlbWindow,
        CarnivalWindow,
        ActivityWindow,
        VipRechargeWindow,
        TurnedModelOpenWindow,
        QueromitCityWindow,
        ModuleOpenWindow,
        PeerageWindow,
        SkillOpenWin,
        TitleSettingWindow,
        AutoFightWindow,
        CityRecheckWindow,
        HuntKillWindow,
        HuntKillRoomWindow,
        DownloadResourceWindow,
        FriendsListsWindow,
        ChatWindow,
        LockTargetMenuWindow,
        QueRomitFinishWindow,
        QueRomitGamblingWindow,
        MercenSwitchWindow,
        OtheroHeroEquipItemTipWindow,
        LiveNessWindow,
        MoreStrong,
        ItemMergeWindow,
        LimitTimeShopWindow,
        MercenHunListWindow,
        MercenGetWindow,
        ModuleLockTipWindow,
        SomethingShowWindow,
        ElementPropertyWindow,
        UltimateChanllengeWindow,
        InnerAdWindow,
        GuildMercenDonationWindow,
        /// <summary>
        /// WelfareWindow is set to 500 and then RiftWindow restarts at 150.
        /// GuildMercenDonationWindow is 149, so the run continues without a clash, and
        /// HeroListClassifyWindow through Task_TargetWindow become 151 to 154.
        /// </summary>
        WelfareWindow = 500,
        RiftWindow = 150,
        HeroListClassifyWindow,
        RiftSceneWin,
        RiftProfitTipsWindow,
        Task_TargetWindow,
        /// <summary>
        /// These two aliases share the values of LiveNessWindow (138) and MoreStrong (139). Code
        /// cannot tell an alias from its original, and two switch cases on the same pair will not
        /// compile.
        /// </summary>
        JoinActiveRecommend = LiveNessWindow,    //活跃度(参加活动的来源界面1)
        JoinActiveCenter = MoreStrong,       //我要变强的活动中心(参加活动的来源界面2)
    }

    /// <summary>
    /// 活动类型，数值即活动数据的type  1：福利    2：返利   3：资源下载
    /// </summary>
    public enum activityType
    {
        WELFARE = 1,
        FANLI = 2,
        DOWNLOADRESOURCE = 3,
    }

    /// <summary>
    /// 窗体UI挂点类型
    /// </summary>
    public enum RootType
    {
        /// <summary>
        /// These members have implicit values 0 to 5. Each is also a key of HKUiRootPath.
        /// </summary>
        CityUI,
        CommonUI,
        DialogUI,
        GuanQiaUI,
        NoGameUI,
        ProcessUI
    }


    /// <summary>
    /// Six window types each get a distinct rank from 0 to 5. Any other type has no entry, so the
    /// indexer throws KeyNotFoundException, and callers must use TryGetValue or ContainsKey.
    /// </summary>
    public static Dictionary<WindowType, int> ModelWindowPriority = new Dictionary<WindowType, int>()
    {
        {WindowType.GetItemWindow,      0 },
        {WindowType.TaskAwardWindow,        1 },
        {WindowType.PlayerLevelUpgrade , 2},
        {WindowType.ModuleOpenWindow    , 3},
        {WindowType.TurnedModelOpenWindow    , 4},
        {WindowType.SkillOpenWin    , 5},
    };

    /// <summary>
    /// This list holds five window types, and its membership is checked by value. Aliases match
    /// their originals.
    /// </summary>
    public static List<WindowType>          OpenWindow_DontStopNavList = new List<WindowType>()
    {
        WindowType.TaskProgressWindow,WindowType.JoyPanel,WindowType.MainCity, WindowType.MainHeroInfo,
        WindowType.BathHolyLightWindow,
    };

    /// <summary>
    /// 不同颜色的字体。
    /// </summary>
    public static Dictionary<HKSpriteDefine.HKElementDefine , string> ElementsFontColor = new Dictionary<HKSpriteDefine.HKElementDefine, string>()
    {
        { HKSpriteDefine.HKElementDefine.None ,string.Empty },
        { HKSpriteDefine.HKElementDefine.Ice ,"[0787b8]" },
        { HKSpriteDefine.HKElementDefine.Fire ,"[ff6812]" },
        { HKSpriteDefine.HKElementDefine.Light ,"[fffc58]" },
        { HKSpriteDefine.HKElementDefine.Poison ,"[abfa0e]" },
        { HKSpriteDefine.HKElementDefine.Thunder ,"[9245e2]" },
        { HKSpriteDefine.HKElementDefine.Wind ,"[71ccc3]" },
    };
    /// <summary>
    /// 英雄受伤 颜色值
    /// </summary>
    public static string HeroInjuredFontColor = "[aa1236]";
    /// <summary>
    /// 英雄加血颜色  
    /// </summary>
    public static string AddHpFontColor = "[1affa1]";

    /// <summary>
    /// 颜色值。
    /// </summary>
    public static string DefalueFontColor = "[d6d6d7]";

    /// <summary>
    /// Maps each of the six RootType members to a string equal to its own name, so a lookup for any
    /// member succeeds.
    /// </summary>
    public static Dictionary<RootType, string> HKUiRootPath = new Dictionary<RootType, string>()
    {
        {RootType.CityUI,"CityUI" },
        {RootType.CommonUI,"CommonUI" },
        {RootType.DialogUI,"DialogUI" },
        {RootType.GuanQiaUI,"GuanQiaUI" },
        {RootType.NoGameUI,"NoGameUI" },
        {RootType.ProcessUI,"ProcessUI" }
    };

    public static float tweenDuration_CityMain = 0.3f; 
    public static float tweenDuration_HeroDetailInfo = 0.2f; 
}
