/*
 * Bootstraps the client once per process and then serves as a static hub for session-wide state.
 * Start runs one-time setup behind the static InitFinish flag, Update pumps the network manager
 * every frame, and OnApplicationPause re-applies the resolution downscale on resume. The relogin
 * and hero-reselect paths tear down UI roots and send the player to the login scene; where
 * requested they also close the server connection and wipe cached game data through
 * CleraGameHeroData. The scene checks compare the running scene's name against fixed scene names.
 * HKDontDestroy is a separate component that keeps its object alive across scene loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using DG.Tweening;
using jaldatec.events;

/// <summary>
/// 游戏入口，初始化全局数据
/// 提供清空游戏全局数据、重新登录、场景判断等功能
/// </summary>
public class HKApplicationEvent : HKSingletonMonoBehaviour<HKApplicationEvent>
{
    
    /// <summary>
    /// Created in Start only if still null, so a dispatcher assigned earlier is kept.
    /// </summary>
    public static EventDispatcher         eventDispatcher;
    /// <summary>
    /// Static, so it survives scene reloads; once Start has set it, later instances skip all of
    /// their setup.
    /// </summary>
    public static bool  InitFinish =false;
    public static int GameServerId_from_Server;
    public static int GameServerId = 1;     //1为主服务器 从gameConnectionFileManager读入
    public static GameObject              spritePoolManager = null; //注意!!!you must asure release ##!!
    public static GameObject              fxPoolManager = null; //注意!!!you must asure release ##!!
    public static string                  GameName    = HKI18NDefine.Translate_2;
    public static string                  CompanyName = HKI18NDefine.Translate_44;
    public static bool                    isSwithHero = false;
    public static bool                    isAutoPlaySpell = false;
    public static HKApplicationDefine.HKServerFlag gameConnectionFlag = HKApplicationDefine.HKServerFlag.GameServer;

    public static float                  simulationProgress = 0.02f;
    /// <summary>
    /// Cache written by GetLocalVersionFile, which clears and reloads it on each call.
    /// </summary>
    public static HKLocalVersion         localVersion = null;
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened instance.
    /// </summary>
    public static HKApplicationEvent     applicationEvent;

    public static List<GameObject>       AllDataManager         = new List<GameObject>();

    public static string                 sdkUserId              = null;   //用于SDK登录成功后的弹出二次登录

    public static int                    worldBossSpellPlayId   = -1;
    /// <summary>
    /// pingValue starts at -1 and is not written in this class; pingLastTime is stamped by
    /// SendPing.
    /// </summary>
    public static int pingValue                    = -1;
    public static float pingLastTime                = 0.0f;
    public static float SendLastTime                = 0.0f;
    public static bool isStartPing                  = false;

    public static HKSpriteDefine.HKPlayerState createState = HKSpriteDefine.HKPlayerState.None;

    // 用于放置公共的池子物体
    public static Transform commonPoolTransform = null;
    public static bool bathHolyLightActivity = false;
    public static int currentPlayerCount = 0;

    /// <summary>
    /// Unity runs every Awake in a loaded scene before any Start, so other objects' Start methods
    /// can already reach this instance through applicationEvent.
    /// </summary>
    void Awake()
    {
        applicationEvent = this;
    }

    void Start()
    {
        HKDebug.LogBlue("Application Event Name = " + this.gameObject.name, "HKDEBUG");

        // Static guard: a second copy of this component, for example after a scene reload, logs
        // its name above but repeats none of the setup below.
        if (InitFinish) { return; }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Makes Mono's serializers use reflection instead of generated code, which iOS
            // ahead-of-time compilation cannot run.
            System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        }

        // Keeps the device screen from dimming or locking while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // 主人公自动实例化的开关用于平台服，平台服会特殊处理
        PlayerPrefs.SetString("IsHeroAutoInstance", false.ToString());
        HKDebug.IsDebug = false;
        // The returned instance is not kept; only the call itself matters here.
        HKSingletonMonoBehaviour<HKAddSceneRobotUtil>.GetInstance();
        HKDebug.Log("Application Init Event !!!","g","HKDEBUG");

        // Set before the remaining steps, so if a later step throws, another Start will not retry
        // the setup.
        InitFinish = true;
        DOTween.Init();
        if (eventDispatcher == null) { eventDispatcher = new EventDispatcher(); }
        // Compiles all loaded shaders up front, so their first use does not stall a frame.
        Shader.WarmupAllShaders();
        //初始化当前音乐播放器
        GameObject HK_AC_UI = Instantiate(Resources.Load("HKAudioManagePrefab/HKAC_UI")) as GameObject;
        // Renamed so the instance does not keep the "(Clone)" suffix that Instantiate adds.
        if(null != HK_AC_UI)
        {
            HK_AC_UI.name = "HKAC_UI";
        }
        //初始化公共池子
        GameObject commonPoolInit =HKResLoad.GetInstance().Load("HKCommonPool",true, AssetBundleType.Prefab, "HKOther", true) as GameObject;
        if(null != commonPoolInit)
        {
            commonPoolInit.name = "HKCommonPool";
            // commonPoolTransform stays null if the pool prefab fails to load.
            commonPoolTransform = commonPoolInit.transform;
        }
        // Copied once at startup; this field does not follow later changes to the setting by
        // itself.
        isAutoPlaySpell = HKCommondSetting.IsAutoPlaySpell;
        
        // Caps rendering at 30 frames per second.
        Application.targetFrameRate = 30;
    }

    void OnGUI()
    {

    }

    void Update()
    {
        // The network manager is driven from here, once per frame of this component.
        HKNetManager.GetInstance().Update();
    }
    public static void Xbox360Shake(float shakeTime)
    {
        if (Input.GetJoystickNames().Length == 0)
        {
            return;
        }
    }
    public bool IsDevicePlatform()
    {
        // Counts the Windows editor as a device alongside Android and iOS players, so play mode in
        // that editor takes the device path; standalone Windows builds and every other platform
        // return false.
        return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WindowsEditor;
    }
    // 重新选择主人公的回调
    public static void ReSelectedHero()
    {
        isSwithHero = true;
        HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance().Hide(false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().DelRoot(HKUIDefine.RootType.CityUI);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().DelRoot(HKUIDefine.RootType.DialogUI);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().DelRoot(HKUIDefine.RootType.GuanQiaUI);
        // CommonUI is deleted and then reopened as a fresh root, while the other three roots stay
        // deleted.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().DelRoot(HKUIDefine.RootType.CommonUI);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI, true);
		// Unlike ReloginWindow, this path always wipes the hero data but does not close the server
		// connection.
		HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene("HKScene_Login", null);
        //最好是置空
        CleraGameHeroData();
    }
    // 重新登录
    public static void ReloginWindow(bool isCloseSession = false)
    {
        string curSceneName = HKToolsUtil.GetCurrentSceneNameByRuntime();
        // In the login scene there is no city UI to tear down, so only the role-selection or
        // hero-creation window is handled.
        if (curSceneName == "HKScene_Login")
        {
            ReLoginWinForNoCity();
            return;
        }

        if (HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance().isOpen())
        {
            HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance().Hide(false);
        }
        // The camera on the UIDiaLog layer is raised to depth 7, so it draws above cameras with
        // lower depth; the step is skipped when no such camera exists.
        Camera cam = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraByLayer("UIDiaLog");
        if (cam != null)
        {
            cam.depth = 7;
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
        HKAi_Behavior.MonsterAi = true;
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
        // Resets the reconnection tracker to its idle values, so a stale disconnect reason or
        // state does not carry into the next session.
        HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().netCutresReason = 0;
        HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().joyPanelIsOpen = 0;
        HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().state = HKApplicationDefine.NetReconnectionType.NONE;
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().UnInstall();

        // These are the same four roots that ReSelectedHero deletes, but here CommonUI is not
        // reopened.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().DelRoot(HKUIDefine.RootType.CityUI);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().DelRoot(HKUIDefine.RootType.DialogUI);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().DelRoot(HKUIDefine.RootType.GuanQiaUI);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().DelRoot(HKUIDefine.RootType.CommonUI);

        HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene("HKScene_Login", null);
        
        // With the default false, the connection and all cached game data are kept; only true
        // closes the connection and wipes the data.
        if (isCloseSession)
        {
            HKNetManager.GetInstance().closeServer();
        //最好是置空
            CleraGameHeroData();
        }
    }
    // 重新登录
    // in non city relogin
    public static void ReLoginWinForNoCity()
    {
        // The windows are checked in order: an active role-selection window wins over the
        // hero-creation window, and if neither is active nothing happens.
        GameObject obj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.SelectRole, false);
        if (obj != null && obj.activeInHierarchy)
        {
            HKUISelectRoleWindow scelctRole = obj.GetComponent<HKUISelectRoleWindow>();
            // If the window lacks the expected component, the method still returns without
            // starting a relogin.
            if (scelctRole != null)
            {
                scelctRole.SetLoginSencen(true);
                ReloginWindowForSelectRole();
            }
            return;
        }
        obj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.CreateHeroWindow, false);
        if (obj != null && obj.activeInHierarchy)
        {
            HKCreateRoleWindow_New createRole = obj.GetComponent<HKCreateRoleWindow_New>();
            if (createRole != null)
            {
                createRole.SetLoginSencen(true);
                ReloginWindowForSelectRole();
            }
            return;
        }
        
    }
    // 重新登录
    // SelectHeroRole
    public static void ReloginWindowForSelectRole()
    {
        // Repeats ReloginWindow's reconnection reset, but this path always closes the server
        // connection and leaves cached game data untouched.
        HKAi_Behavior.MonsterAi = true;
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
        HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().netCutresReason = 0;
        HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().joyPanelIsOpen = 0;
        HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().state = HKApplicationDefine.NetReconnectionType.NONE;

        HKNetManager.GetInstance().closeServer();
        // Both role windows are closed whichever one triggered the relogin, and then the login
        // window is opened.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.CreateHeroWindow, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.SelectRole, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.Login, false);
    }
    // 清空游戏中的数据
    public static void CleraGameHeroData()
    {
        HKDebug.Log("开始清空游戏内的数据!!","g","HKDEBUG");

        HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().virgin = true;
        //技能数据
        HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().ClearData();
        //副本数据
        HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().ClearData();
        //活跃度
        HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().ClearData();
        //副本宝箱
        HKSingletonMonoBehaviour<HKInstanceStarsBoxNetDataManager>.GetInstance().ClearData();
        //佣兵
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().ClearData();
        //队伍
        HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().ClearData();
        // 任务列表
        HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().ClearData();

        //章节数据
        HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().ClearData();

        //其他零散数据
        HKApplicationDefine.ClearData();

        //清楚任务数据
        HKSingletonMonoBehaviour<HKTaskDataManager>.GetInstance().ClearNetData();

        //提示数据
        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().clearMsg();

        //关怡数据
        HKGuanQiaPlay.Instance.ClearGuanQia();

        //清除新手任务
        HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().ClearData();

        //清除商店数据
        HKSingletonMonoBehaviour<HKShopManager>.GetInstance().ClearData();
        // 清除VIP数据缓存
        HKSingletonMonoBehaviour<HKVipDataManager>.GetInstance().ClearData();

        //爵位数据
        HKSingletonMonoBehaviour<HKPeerageDataManager>.GetInstance().ClearData();

        //称号数据
        HKSingletonMonoBehaviour<HKTitleDataManager>.GetInstance().ClearData();

        //清除城镇数据
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ClearData();

        //聊天数据
        HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().ClearData();

        //好友数据
        HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().ClearData();

        //活动数据
        HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().ClearData();

        // Reads Hero.LocalId, so this line has to run before Hero is set to null below, and it
        // needs a hero to exist when it runs.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteById(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.LocalId, true);
        HKSingletonMonoBehaviour<HKSpriteDataManager>.GetInstance().ClearAllSpriteData();
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().heroStates.Clear();
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero = null;
        // The static selected occupation lives outside the sprite manager instance, so it is reset
        // separately.
        HKSpriteManager.selectedHeroOcc = HKSpriteDefine.HKPlayerState.None;

        HKGuanQiaPlay.Instance.ToState(GuanQiaState.Procing);

        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().ClearData();
        HKSingletonMonoBehaviour<HKGuideModelDataManager>.GetInstance().ClearData();

        HKDebug.Log("结束清空游戏内的数据!!","g","HKDEBUG");
        // Pools are deleted after the closing log line, as the very last step.
        HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().DeleteAllPools();
    }
    public static void HKGC()
    {
        // Forces a full, blocking garbage collection across all generations.
        System.GC.Collect();
    }
    public static bool InCity()
    {
        if(CommonTools.IsInMainCity())
        {
            return true;
        }
        return false;
    }
    
    //获取版本信息
    public static HKLocalVersion GetLocalVersionFile()
    {
        // The cache is cleared first, so each call reloads the asset from Resources and the null
        // check below always passes.
        localVersion = null;
        if (null == localVersion)
        {
            // Returns null if no HKLocalVersion asset exists at this Resources path.
            localVersion = Resources.Load<HKLocalVersion>("DataBaseTables/HKLocalVersion");
        }
        return localVersion;
    }

    public static void SendPing()
    {
        // Stamps Time.time, the seconds since startup, immediately before the delay-test request
        // is sent.
        pingLastTime = Time.time;
        HKRequestManager.getInstance().reqNetDealyTest();
    }
    /// <summary>
    /// 判断是否在pvp场景
    /// </summary>
    /// <returns></returns>
    public static bool IsInPvpScene()
    {
        // Robot matches in either PvP scene are not counted as PvP.
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_1V1Test" && !HKScene_1V1Test.isRobot)
        {
            return true;
        }
        else if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_LeiTaiSai" && !HKScene_LaiTaiSai.isRobot)
        {
            return true;
        }
        return false;
    }
    public static bool IsInPvpScene(string _sceneName)
    {
        // Unlike the parameterless overload, this one ignores the robot flags and matches by name
        // alone.
        if (_sceneName == "HKScene_1V1Test")
        {
            return true;
        }
        else if (_sceneName == "HKScene_LeiTaiSai")
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 判断是否在多人PVE 场景
    /// </summary>
    /// <returns></returns>
    public static bool IsInMultiPVEScene()
    {
        // Also true inside a rift, which the string overload below does not check.
        if (HKApplicationEvent.IsInWorldBossScene() || HKApplicationEvent.IsInGuildBossScene() || CommonTools.IsInRift())
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 判断是否在单人副本场景
    /// </summary>
    /// <returns></returns>
    public static bool IsInSignleInstance()
    {
        // This is a case-sensitive substring test, so any scene name containing "Instance" or
        // "instance" matches.
        return HKToolsUtil.GetCurrentSceneNameByRuntime().Contains("nstance");
    }

    
    /// <summary>
    /// 是否在行会boss场景
    /// </summary>
    /// <returns></returns>
    public static bool IsInGuildBossScene()
    {
        // WorldBoss01 is the guild boss scene here; the world boss activity check below uses
        // WorldBoss02.
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_WorldBoss01")
        {
            return true;
        }
        return false;
    }
    // 是否在世界boss活动副本场景
    public static bool IsInWorldBossScene()
    {
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_WorldBoss02")
        {
            return true;
        }
        return false;
    }
    // 判断指定场景是否为多人PVE 场景
    public static bool IsInMultiPVEScene(string _sceneName)
    {
        // Only the two boss scenes match, so a rift name returns false here.
        if (_sceneName == "HKScene_WorldBoss01")
        {
            return true;
        }
        if (_sceneName == "HKScene_WorldBoss02")
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 设置设计分辨率
    /// </summary>
    private int scaleWidth = 0;
    /// <summary>
    /// Computed once by setDesignContentScale and reused afterwards; while both fields stay 0,
    /// nothing has been stored.
    /// </summary>
    private int scaleHeight = 0;
    public void setDesignContentScale()
    {
        // currentResolution is the display's resolution rather than the game window's size.
        int tmpWidth  = Screen.currentResolution.width;
        int tmpHeight = Screen.currentResolution.height;
        HKDebug.Log("szwtest: width is "+tmpWidth+" height is "+tmpHeight,"g","HKDEBUG");
        // A portrait reading is logged as an error and leaves the resolution unchanged.
        if (tmpHeight > tmpWidth)
        {
            HKDebug.Error("高大于宽是竖屏,横竖屏设置不对","HKDEBUG");
            return;
        }
        // Screens 1280 pixels wide or narrower stay at their native resolution.
        if(tmpWidth <= 1280)
        {
            HKDebug.Log("手机配置分辨率处于合适范围不需要启用硬件缩放","g","HKDEBUG");
            return;
        }
        int designWidth  = 1280;
        int designHeight = 720;
        // Stretches 1280x720 along one axis to match the screen's aspect ratio. For example, on a
        // 2400x1080 screen the screen ratio of 2.22 exceeds 1.78, so designWidth becomes floor(720
        // × 2.2222223) = 1600.
        if (scaleWidth == 0 && scaleHeight == 0)
        {
            float tmpRatio  = (float)designWidth / (float)designHeight;
            float curRatio = (float)tmpWidth / (float)tmpHeight;
            if (tmpRatio < curRatio)
            {
                designWidth = Mathf.FloorToInt((float)designHeight * curRatio);
            }
            else if (tmpRatio > curRatio)
            {
                designHeight = Mathf.FloorToInt((float)designWidth / curRatio);
            }
            // A value of chu below 1 means the design width is smaller than the screen width:
            // 1600/2400 ≈ 0.67 stores 1600x720. A 1600x720 screen also gives designWidth 1600, but
            // chu is then exactly 1, so nothing is stored and no downscale happens.
            float chu = (float)designWidth / tmpWidth;
            if (chu < 1)
            {
                scaleWidth = designWidth;
                scaleHeight = designHeight;
            }
        }

        if (scaleWidth > 0 && scaleHeight > 0)
        {
            // Flips the width's parity on every call: 1600 becomes 1601 here, and because the
            // field keeps that value, the next call turns it back to 1600.
            if (scaleWidth % 2 == 0)
            {
                scaleWidth++;
            }
            else {
                scaleWidth--;
            }

            // Passing true requests fullscreen at the downscaled size.
            Screen.SetResolution(scaleWidth,scaleHeight, true);
        }
    }

    public void ClosePopupWindowsOfCity()
    {
        HKUIDefine.WindowType[] wingTypes = {
                                               HKUIDefine.WindowType.ChatWindow,
                                               HKUIDefine.WindowType.GuideTaskWindow,
                                               HKUIDefine.WindowType.PeerageWindow,
                                               HKUIDefine.WindowType.ShopWindow,
                                               HKUIDefine.WindowType.RechargeMenuWindow,
                                               HKUIDefine.WindowType.GameSettingWindow,
                                               HKUIDefine.WindowType.WorldMap,
                                               HKUIDefine.WindowType.TaskListWindow,
                                               HKUIDefine.WindowType.YhlbWindow,
                                               HKUIDefine.WindowType.ActivityWindow,
                                               HKUIDefine.WindowType.RankingListWindow,
                                               HKUIDefine.WindowType.SignInWindow,
                                               HKUIDefine.WindowType.HeroDetailedInfoWindow,
                                               HKUIDefine.WindowType.SkillWindow,
                                               HKUIDefine.WindowType.TrunedWindow,
                                               HKUIDefine.WindowType.MercenWindow,
                                               HKUIDefine.WindowType.MercenRecruitWindow,
                                               HKUIDefine.WindowType.GuildGetWindow,
                                               HKUIDefine.WindowType.JingJiChangWindow,
                                               HKUIDefine.WindowType.PlotDialogWindow,
                                               HKUIDefine.WindowType.JoyPanel
                                            };
        // Only the window types listed above are closed; any other open window stays open.
        for (int i = 0; i < wingTypes.Length; i++)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(wingTypes[i], true);
        }
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            //预留，暂停逻辑
        }
        else
        {
            // Only resuming triggers the resolution recompute; pausing does nothing.
            setDesignContentScale();
        }
    }
}
/// <summary>
/// 切换场景时不销毁所挂载的物体
/// </summary>
public class HKDontDestroy : MonoBehaviour
{

    /// <summary>
    /// Marks the whole GameObject, not just this component, to persist across scene loads; Unity
    /// honours this only for root objects.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

}
