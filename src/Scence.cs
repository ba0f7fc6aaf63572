/*
 * Scene states built on HKSceneStateBaseModel. Apart from HKScene_MainCity and HKScene_QueRomit,
 * each class declares only an empty constructor and takes all entry and exit behaviour from the
 * base model. The main-city state's EnterScene first calls the base. It then restores the hero,
 * camera, audio, UI and NPCs, and picks the opening window from sign-in, task and guide state. Its
 * ExitScene clears NPCs and, unless the next scene is login, records where the hero stood. The
 * QueRomit state loads a level, then after a delay runs a timed camera sequence. A shared isSkip
 * flag lets OnSkip cut that sequence short and run its own shortened version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.HKBaseRes.HKArtScripts;
#region 苏醒
/// <summary>
/// Adds nothing to HKSceneStateBaseModel, so entering and leaving this scene run only the base
/// model's behaviour.
/// </summary>
public class HKScene_Sleep : HKSceneStateBaseModel
{
    public HKScene_Sleep() { }
}
#endregion

#region 登录入口

public class HKScene_LandingEntry : HKSceneStateBaseModel
{
    public HKScene_LandingEntry() { }
}
#endregion

#region  Home

public class HKScene_Home : HKSceneStateBaseModel
{
    public HKScene_Home() { }
}
#endregion

#region 租码小岛

public class HKScene_IslandAllocated : HKSceneStateBaseModel
{
    public HKScene_IslandAllocated() { }
}
#endregion

#region Boss关卡

public class HKScene_BossLevel : HKSceneStateBaseModel
{
    public HKScene_BossLevel() { }
}
#endregion

#region 兑换场景
public class HKScene_ExchangeScene : HKSceneStateBaseModel
{
    public HKScene_ExchangeScene() { }
}
#endregion

#region 绑定场景
public class HKScene_BindScene : HKSceneStateBaseModel
{
    public HKScene_BindScene() { }
}
#endregion

public class HKScene_MainCity : HKSceneStateBaseModel
{

    //进入场景位置
    public static Vector3 hero_Postion = new Vector3(283.5f, 103.1218f, 198.9f);
    /// <summary>
    /// Static cache for the bath light effect object found by name in EnterScene. Because the field
    /// is typed GameObject, Unity's null comparison also treats a destroyed object as null, so the
    /// lookup runs again once the scene object it pointed to is gone.
    /// </summary>
    public static GameObject bathHolyLightFX = null;
    /// <summary>
    /// Calls the base EnterScene first, then restores the city in order: UI roots, hero state,
    /// camera, music, NPCs, the opening-window choice, physics layers, the caller's callback, and
    /// finally effects and the resource check. Several steps only schedule delayed work (1.5 s
    /// reminders, 0.3 s sign-in, 0.5 s instance return), so that work lands after this method
    /// returns.
    /// </summary>
    public override void EnterScene(string _nextName = null, Action _loadEndEvent = null)
    {
        base.EnterScene(_nextName, _loadEndEvent);
        // Counts every entry into the main city, including repeat visits in the same run.
        HKApplicationDefine.EnterMainCityNum++;
        HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKUI/Prefab/UI Root (3D)");
        // Turns the camera toward the hero's transform as it is now, before HeroEnterMap below
        // moves the hero to hero_Postion.
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject().transform.LookAt(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.transform);
        HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKAudioManagePrefab/HKAC_MainCity");
        //加载主城UI
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        //渐显
        HKUIBlackWindow.SetBlackWindow(1f, true);

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.CityUI);
        // The city clears the level-play data, whereas the QueRomit scene assigns a fresh
        // GuanQiaPlayData on entry.
        HKGuanQiaPlay.Instance.data = null;
        string s = HKToolsUtil.GetCurrentSceneNameByRuntime();
        // The dungeon attack-progress window is closed unless the runtime scene name is the
        // dungeon scene.
        if (s != HKDefine.Scene_HKScene_Dungeon)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.DungeonAttackProgressWindow, true);
        }
        HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().SetProgressWindow();

        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().HeroEnterMap(hero_Postion);
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.power = HKSpriteDefine.HKSpritePower.Friendly;
        HKRequestManager.getInstance().reqOpenOrCloseView(true);

        //打开英雄
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ShowOrHideByMeshRender(true);

        // The hero is revived when flagged dead or when hp, cast to int, is zero or less. The
        // revive branch also removes buff 1999 and the Banlock disable action; otherwise the hero
        // just plays the idle stand action.
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.IsDead() || (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp <= 0)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SpriteRevive();
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SpriteBuff.RemoveBuff(1999);
            //消除禁锢状态
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
            HKDebug.Log("英雄进入城市复活","r","HKDEBUG");
        }
        else
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ActionPlayAction.PlayActionByName("STATE_IDLE.stand");
        }
        // Runs on both branches, so the hero always enters the city at full hp.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp_max;

        // Cleared here and set to true when the QueRomit scene is entered.
        HKUIXiHun.isWork = false;


        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().InitWindow(HKUIDefine.WindowType.BianShenControlWindow);

        // City follow-camera distance, height and damping are applied only when a follow component
        // exists; the field of view below is set regardless.
        HKSmoothFollow smoothFollow = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
        if (null != smoothFollow)
        {
            //主城镜头
            smoothFollow.distance = 10.33f;
            smoothFollow.height = 7.66f;
            smoothFollow.heightDamping = 15.0f;
            smoothFollow.rotationDamping = 15.0f;
        }

        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().fieldOfView = 39;
        if (null != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.cameraAnchor)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.cameraAnchor.localPosition = new Vector3(0, 1.271f, 0);
        }

        // Music is restarted only when that track is not already playing, so returning to the city
        // keeps the track running. The stored effect and music volumes are applied only on this
        // path.
        if (!HKAudio.IsPlaying("Sound_BGM_03"))
        {
            HKAudio.SetAudioEffectVolum(HKCommondSetting.AduioVolum);
            HKAudio.SetBgmVolum(HKCommondSetting.BgmVolume);
            HKAudio.PlayMusic("Sound_BGM_03",0.50f);
        }

        //加载主城npc
        LoadNpc();

        // A new HKHeroMianCityPointToServer component is added on every entry. ExitScene destroys
        // it when leaving for any scene other than login.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject.AddComponent<HKHeroMianCityPointToServer>();

        // Marks that the first load has finished once the city has been set up at least once.
        HKApplicationDefine.FirstLoadOver = true;

        //重置英雄属性
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        // Resets the hero for city play: refreshes following mercenaries, clears every disable
        // action and buff, and turns gravity back on.
        if (null != hero)
        {
            hero.RefreshFollowMercen();
            hero.ClearAllDisableActions();
            hero.SpriteBuff.RemoveAllBuff();
            hero.isGravity = true;
        }
        // Applies the stored quality setting each time the city is entered.
        HKSingletonMonoBehaviour<HKGameQualitySetting>.GetInstance().SetGameQualityLevel((GameQualityLevel)HKCommondSetting.GameQuality);
        //延迟检测推荐是为了显示气泡提示能置顶所以推迟时间
        vp_Timer.In(1.5f, () =>
        {
            HKSingletonMonoBehaviour<HKRemindManage>.GetInstance().ExecutiveRemind();
            HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().StartShowTip();
        });

        // Runs the city-main checks before the opening window is chosen.
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckAll();

        // First-entry branch. The flag is cleared at once, so this branch runs only until
        // something sets virgin back to true.
        if (HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().virgin)
        {
            HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().virgin = false;

            HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().CheckToSendFiveStartsActivityToServer();
            HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().CheckToSendFiveStartsActivityToServer();

            // Runs only when the SDK channel name equals EyougameChannelStr and the player runs on
            // iPhone. It then sends pending in-app purchases and stores 1 under the auto-login
            // key.
            if (string.Equals(HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ChannelName, HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().EyougameChannelStr) && Application.platform == RuntimePlatform.IPhonePlayer)
            {
                HKSingletonMonoBehaviour<HKPayHelper>.GetInstance().CheckIAPToSendServer();
                PlayerPrefs.SetInt(HKSDKUtils.galrinexAutoLoginKey, 1);
            }
            // Priority order for the first entry: an uncommitted story task opens only the city
            // UI. A constraint guide also broadcasts the guide event and sets recommendWinInit. A
            // sign-in not yet done today leads to the sign-in flow. Otherwise the city UI opens
            // with ShowRecommendWin.
            if (HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().HaveNoCommitTask_Story())
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenCityMainUI(1.5f);
            }
            else if (HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().HaveConstraintGuide())
            {
                HKEventSystem.getInstance().broadcastEvent(HKEventSystem.HKEventID.GUIDEDIALOGTYPE, true);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenCityMainUI(1.5f);
                HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().recommendWinInit = true;
            }
            else if (!HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().GetCurrDayState())
            {
                // On the first build the flag is cleared and only the city UI opens, so the
                // sign-in window waits for a later entry.
                if (HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().firstBuild)
                {
                    HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().firstBuild = false;
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenCityMainUI(1.5f);
                }
                else
                {
                    // WillShowLayer is set right away. After 0.3 s all windows are closed and
                    // SignInWindow opens. SignInWindow is then passed to AddReopenWindow with the
                    // five listed window types.
                    HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().WillShowLayer = true;
                    HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.3f, () =>
                    {
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.SignInWindow, false);
                        List<HKUIDefine.WindowType> closes = new List<HKUIDefine.WindowType>();
                        closes.Add(HKUIDefine.WindowType.MainCity);
                        closes.Add(HKUIDefine.WindowType.MenuWindow);
                        closes.Add(HKUIDefine.WindowType.MainHeroInfo);
                        closes.Add(HKUIDefine.WindowType.JoyPanel);
                        closes.Add(HKUIDefine.WindowType.TaskProgressWindow);
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.SignInWindow, closes, false);
                    });
                }
            }
            else
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenCityMainUI(1.5f);
                HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().ShowRecommendWin(HKUIDefine.WindowType.None);
            }
        }
        else
        {
            // Branch for later entries. A level-up during battle only broadcasts
            // UPGRADELEVELINBATTLE and opens no city UI here.
            if (HKApplicationDefine.UpgradeLevelInBattle)
            {
                HKEventSystem.getInstance().broadcastEvent(HKEventSystem.HKEventID.UPGRADELEVELINBATTLE, null);
            }
            else if (HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().HaveNoCommitTask_Story()) // 有未完成的强制任务则打开主城界面,等后端指引完成再弹窗,否则弹出主城界面会覆盖窗口
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenCityMainUI(1.5f);
            }
            else if (HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().HaveConstraintGuide() && !HKSingletonMonoBehaviour<HKUIManager>.GetInstance().HasOpenModelWindow())
            {
                HKEventSystem.getInstance().broadcastEvent(HKEventSystem.HKEventID.GUIDEDIALOGTYPE, true);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenCityMainUI(1.5f);
            }
            else
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenCityMainUI(1.5f);
                // The instance-return window waits half a second behind the city UI. The
                // branch-instance page jumps only when lastInstanceId is not -1; its value is taken
                // here, as the field is reset below straight after scheduling.
                int lastInstanceId = HKSingletonMonoBehaviour<HKBranchInstanceManager>.GetInstance().lastInstanceId;
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, () =>
                   {
                       HKSingletonMonoBehaviour<HKInstanceToCityManager>.GetInstance().InstanceToCityOpenWin();
                       // open branchinstance
                       HKBranchInstanceWindow branchInstanceWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKBranchInstanceWindow>(HKUIDefine.WindowType.BranchInstanceWindow, false);
                       if (branchInstanceWindow != null && lastInstanceId != -1)
                       {
                           branchInstanceWindow.JumpPageByInstanceId(lastInstanceId);
                       }
                   });
            }
        }
        // This reset runs before the half-second delay fires; the delayed jump uses the value
        // taken before it.
        HKSingletonMonoBehaviour<HKBranchInstanceManager>.GetInstance().lastInstanceId = -1;
        // Turns off collisions hero–hero, hero–mercenary and mercenary–mercenary. These Physics
        // settings are global and stay in force after leaving the city.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("HKHeroLayer"), LayerMask.NameToLayer("HKHeroLayer"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("HKHeroLayer"), LayerMask.NameToLayer("HKMercenLayer"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("HKMercenLayer"), LayerMask.NameToLayer("HKMercenLayer"));
        // Undoes any slow or paused time scale left by the previous scene.
        Time.timeScale = 1.0f;
        // The caller's load-end callback runs synchronously here, before the bath effect and
        // resource download steps below. QueRomit instead calls it after a 0.5 s delay.
        if (null != _loadEndEvent)
        {
            _loadEndEvent();
        }
        // Passes false to IgnoreHeroAndMosterLayer on every city entry.
        HKToolsUtil.IgnoreHeroAndMosterLayer(false);

        HKToolsUtil.GaeaStageEvent("Loading-MainCity-End");
        //刷新一次玩家的装备模型
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RefershEquipmentFX();
        // Set to false on entry; ExitScene sets it back to true.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.DictionArrowSwitch(false);
        //加载温泉可交光特效
        if (null == bathHolyLightFX)
        {
            // Only when the cache is empty: the scene object is found by name and hidden. The
            // BathHolyLightCollider prefab is loaded and parented at zero local offset under it.
            // The object's real active state is set further down from
            // HKApplicationEvent.bathHolyLightActivity.
            bathHolyLightFX = GameObject.Find("FX_Evn_Shenguang");
            if (null != bathHolyLightFX)
            {
                bathHolyLightFX.SetActive(false);
                GameObject bathHolyLightPrefab = HKResLoad.GetInstance().Load("BathHolyLightCollider", true, AssetBundleType.Prefab, "HKOther", false) as GameObject;
                if (null != bathHolyLightPrefab && null != bathHolyLightFX)
                {
                    bathHolyLightPrefab.transform.parent = bathHolyLightFX.transform;
                    bathHolyLightPrefab.transform.localPosition = Vector3.zero;
                }
            }
        }
        // Initialises the hero's UI with the hero itself after the city setup above.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ui.Init(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero);
        //检测是否需要下载主城资源
        if (HKSingletonMonoBehaviour<HKDefaultSceneResCheck>.GetInstance().isOpenNineDownload && (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level >= 9
            && !HKSingletonMonoBehaviour<HKResCheckManager>.GetInstance().IsSceneDownloadSuck())
        {
            // Runs only when isOpenNineDownload is on, the hero is level 9 or above, and the scene
            // download is not yet reported as done. A level 8 hero skips it even with the switch
            // on.
            HKSingletonMonoBehaviour<HKResCheckManager>.GetInstance().SceneAssetBundleDownloadValidate();
        }
        if (null != bathHolyLightFX)
        {
            bathHolyLightFX.SetActive(HKApplicationEvent.bathHolyLightActivity);
        }
        //进城以后设置特效显示
        List<GameObject> fx_FXNormal = PigeonCoopToolkit.AllTheTags.Tags.FindChildrenWithTag(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject, HKTags.TAG_FX_NORMAL_BIND);
        // Of the effects on the hero tagged TAG_FX_NORMAL_BIND, only those carrying HKSelfDestroy
        // are despawned; the others stay attached.
        for (int i = 0; i < fx_FXNormal.Count; i++)
        {
            GameObject _gameObject = fx_FXNormal[i] as GameObject;
            if (null != _gameObject)
            {
                HKSelfDestroy _selfDestroy = _gameObject.GetComponent<HKSelfDestroy>();
                if (null != _selfDestroy)
                {
                    HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(_gameObject);
                }
            }
        }
        // Stops sending attack messages once the hero is in the city.
        HKSingletonMonoBehaviour<HKAttackMessageSendManager>.GetInstance().StopSendAttackMessage();
    }

    /// <summary>
    /// Creates each main-city NPC from the table returned by GetAllMainCityNpcs and registers it in
    /// the sprite manager under its id as a string. Rows with a null value, an empty avatar or a
    /// model that fails to load are skipped, the last with a log line.
    /// </summary>
    public void LoadNpc()
    {
        Dictionary<int, global::Table_NpcModel> npcs = HKSingletonMonoBehaviour<HKNpcDataManager>.GetInstance().GetAllMainCityNpcs();
        // A null or empty table returns without loading anything.
        if (npcs == null || npcs.Count <= 0)
            return;
        foreach (var kvp in npcs)
        {
            if (kvp.Value == null)
            {
                continue;
            }
            if (string.IsNullOrEmpty(kvp.Value.avatar))
            {
                continue;
            }
            GameObject gameObject = HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByName(kvp.Value.avatar, SpriteLoadType.NPC);
            if (gameObject == null)
            {
                HKDebug.LogOrange("找不到NPC模型 = " + kvp.Key, "HKDEBUG");
                continue;
            }
            // Position, rotation and scale come straight from the table row and are set as local
            // values.
            gameObject.transform.localPosition = kvp.Value.local_postion;
            gameObject.transform.localEulerAngles = kvp.Value.local_rotation;
            gameObject.transform.localScale = kvp.Value.local_scale;
            global::HKNpcL hkNpcL = gameObject.AddComponent<HKNpcL>();

            // For a key already present, only the new and existing NPC names are logged; the code
            // then still calls Add with that key.
            if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().NPCs.ContainsKey(kvp.Key.ToString()))
            {
                HKDebug.Log("要加的id:" + kvp.Key + " ,value:" + kvp.Value.m_name_i18n, "g", "HKDEBUG");
                HKDebug.Log("存在的value:" + HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().NPCs[kvp.Key.ToString()].Data.m_name_i18n, "g", "HKDEBUG");
            }

            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().NPCs.Add(kvp.Key.ToString(), hkNpcL);
            // The NPC is initialised with its row and its id turned into a string, such as 12
            // becoming "12".
            hkNpcL.Init(kvp.Value, kvp.Key + string.Empty);
            hkNpcL.RemoveBoxCollider();
            if (null != hkNpcL)
            {
                hkNpcL.SetSpriteRootMotion(false);
            }
        }
    }
    /// <summary>
    /// Calls the base ExitScene first, then empties the NPC registry so the next LoadNpc starts
    /// from nothing. When the next scene is login it stops there. Otherwise it stores the hero
    /// position for instance entry, removes the position-sending component, turns the arrow back on
    /// and clears main-city players.
    /// </summary>
    public override void ExitScene()
    {
        base.ExitScene();
        HKDebug.Log("退出主城....." + "准备进入"+ HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().nextSceneName,"g","HKDEBUG");
        // Runs even when leaving for login, before the early return.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().NPCs.Clear();
        if (HKDefine.Scene_HKScene_Login.Equals(HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().nextSceneName))
        {
            return;
        }

        // Stores the hero's current city position through ChangeEnterInstancePos.
        HKHeroL.ChangeEnterInstancePos(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position);
        HKDebug.Log("主角在主城中的位置 : " + HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position,"g","HKDEBUG");

        //真正退出场景之前做的事件

        //添加退出主城后打掉主角身上的发送消息脚本,修复由于复活发送之前的点的BUG
        HKHeroMianCityPointToServer hkHeroMianCityPointToServer = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject.GetComponent<HKHeroMianCityPointToServer>();
        if (hkHeroMianCityPointToServer != null)
        {
            UnityEngine.Object.Destroy(hkHeroMianCityPointToServer);
        }
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.DictionArrowSwitch(true);
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ClearMainCityPlayer();
    }
}

#region 默认场景
/// <summary>
/// Like the other plain states, this adds no code of its own beyond the constructor.
/// </summary>
public class HKScene_Default : HKSceneStateBaseModel
{
    public HKScene_Default() { }
}
#endregion

#region 卓越之空
public class HKScene_ZYZK : HKSceneStateBaseModel
{
    public HKScene_ZYZK() { }
}
#endregion

#region 卓越之地

public class HKScene_ZYZD : HKSceneStateBaseModel
{
    public HKScene_ZYZD() { }
}
#endregion

public class HKScene_QueRomit : HKSceneStateBaseModel
{
    /// <summary>
    /// Shared by the delayed callbacks in SetCamera and by OnSkip. Once OnSkip sets it, pending
    /// tweens stop writing camera values and pending delayed steps return at once.
    /// </summary>
    private bool isSkip = false;
    /// <summary>
    /// Follow-camera distance and height saved by SetCamera before it overrides them. The closing
    /// tweens and OnSkip restore the camera to these values, so they are only meaningful after
    /// SetCamera has run.
    /// </summary>
    private float oldSmoothDisatance;
    private float oldSmoothHeight;

    public HKScene_QueRomit() { }
    /// <summary>
    /// Calls the base, assigns fresh level-play data, clears the level and loads level 5016, and
    /// sets HKUIXiHun.isWork. After 0.5 s it sets the elevators and wires the "next" trap to
    /// OpenNextDoor. It then empties and re-inits the manager's traps, places the hero, starts the
    /// camera sequence and finally calls _loadEndEvent.
    /// </summary>
    public override void EnterScene(string _nextName = null, Action _loadEndEvent = null)
    {
        base.EnterScene(_nextName, _loadEndEvent);
        //加载主角UI
        HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKUI/Prefab/UI Root (3D)");
        HKGuanQiaPlay.Instance.data = new GuanQiaPlayData();
        HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().ClearGuanQia();
        HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().LordGuanQia(5016);
        HKUIXiHun.isWork = true;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, () =>
        {
            SetElevator();
            HKGuanQiaPlay.Instance.RegistTrapCallback("next", QueRomitManager.GetInstance().OpenNextDoor);
            // Traps are emptied before Init so entries from an earlier visit are not kept.
            QueRomitManager.GetInstance().Traps.Clear();
            QueRomitManager.GetInstance().Init();
            QueRomitManager.GetInstance().InitRolePostion();
            //主角UI
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ui.Init(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero);
            SetCamera();
            if (null != _loadEndEvent)
            {
                _loadEndEvent();
            }
        });
    }

    /// <summary>
    /// Saves the current follow values, then pulls the camera far out (distance 60, height 21.2)
    /// onto the trap fetched with GetTrap("touzi", 5). It registers OnSkip and opens the plot
    /// dialog with its skip button. After 0.5 s it starts the fly-back whose length depends on the
    /// room level.
    /// </summary>
    private void SetCamera()
    {
        HKAudio.PlayMusic("Sound_BGM_06");
        HKSmoothFollow smooth = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
        oldSmoothDisatance = smooth.distance;
        oldSmoothHeight = smooth.height;
        smooth.distance = 60.0f;
        smooth.height = 21.2f;
        smooth.target = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().GetTrap("touzi", 5).transform;
        isSkip = false;
        // The trap callback's argument is ignored; any "OnSkip" trigger just calls OnSkip.
        HKGuanQiaPlay.Instance.RegistTrapCallback("OnSkip", (i) =>
        {
            OnSkip();
        });
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.PlotDialogWindow, false);
        HKPlotDialogWindow plotwindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKPlotDialogWindow>(HKUIDefine.WindowType.PlotDialogWindow, false);
        plotwindow.SetSkipButton(17);
        HKUIBlackWindow.SetBlackWindow(0.5f, true);
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, () =>
         {
             // Fly-back length in seconds falls as the room level rises: level 1 gives 2*(7-1)=12,
             // level 6 gives 2*(7-6)=2.
             int time = 2 * (7 - QueRomitManager.GetInstance().Map.CurrentRoomLevel);
             HKDebug.Log("镜头移动时间:" + time + " = 2 * (7 - " + QueRomitManager.GetInstance().Map.CurrentRoomLevel + ")","g","HKDEBUG");
             HKToolsUtil.CameraFllowToTarget(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.transform, time);


             // Over that time, height eases from 21.2 to the saved height plus 5 and distance from
             // 60 to the saved distance plus 10. Each frame's write is dropped once isSkip is set.
             HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(21.2f, oldSmoothHeight + 5, (float)time, (_currentValue) =>
             {
                 if (!isSkip)
                 {
                     smooth.height = _currentValue;
                 }
             });
             HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(60f, oldSmoothDisatance + 10, (float)time, (_currentValue) =>
             {
                 if (!isSkip)
                 {
                     smooth.distance = _currentValue;
                 }
             });
             // When the fly-back ends, distance and height ease from their current values back to
             // the saved ones over 1 s, unless skipped.
             HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(time, () =>
             {
                 if (isSkip)
                 {
                     return;
                 }
                 QueRomitTrap current = QueRomitManager.GetInstance().GetTrap(QueRomitManager.GetInstance().Map.CurrentIndex);
                 HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(smooth.distance, oldSmoothDisatance, 1f, (_currentValue) =>
                {
                    if (!isSkip)
                    {
                        smooth.distance = _currentValue;
                    }
                });
                 HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(smooth.height, oldSmoothHeight, 1, (_currentValue) =>
                                  {
                                      if (!isSkip)
                                      {
                                          smooth.height = _currentValue;
                                      }
                                  });

             });
             // Also at the end of the fly-back, unless skipped: hides the skip button and calls
             // InitPiece(false).
             HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(time, () =>
             {
                 if (isSkip)
                 {
                     return;
                 }
                 plotwindow.SkipButton.SetActive(false);
                 //弹骰子界面
                 QueRomitManager.GetInstance().InitPiece(false);
             });
             //玩家骰子点数播种子
             HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(time + 7, () =>
                {
                    // Fires 7 s after the fly-back ends, so at level 1 this is 12 + 7 = 19 s after
                    // the inner callback started.
                    if (isSkip)
                    {
                        return;
                    }
                    //骰子层出现
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.MainHeroInfo);
                    // MainHeroInfo is banned while QueRomitWindow opens, then unbanned and opened
                    // directly. After that the joystick, fight button and BianShenControlWindow
                    // are opened, and BianShenControlWindow is initialised.
                    GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.QueRomitWindow, false);
                    HKUIQueRomitInfoWindow win = go.GetComponent<HKUIQueRomitInfoWindow>();
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.MainHeroInfo);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo, false);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton, false);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BianShenControlWindow, false);

                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().InitWindow(HKUIDefine.WindowType.BianShenControlWindow);
                    //修改任务进度信息
                    QueRomitManager.GetInstance().ChangeTaskInfo("目标", "攻击骰子得到点数");
                    QueRomitManager.GetInstance().ChangeGQTaskInfo();
                    // The finished text is shown only at room level 6 and index 20. The skip path
                    // tests index 20 together with QueRomitManager.IsFinish instead.
                    if (QueRomitManager.GetInstance().Map.CurrentRoomLevel == 6 && QueRomitManager.GetInstance().Map.CurrentIndex == 20)
                    {
                        QueRomitManager.GetInstance().ChangeTaskInfo("通关了", "离开这里吧");
                    }
                });
        });
    }




    /// <summary>
    /// Sets isSkip so every pending SetCamera step and tween stands down, then starts a 3 s black
    /// fade. After 1 s it puts back the saved camera values, closes the plot dialog and calls
    /// InitPiece(false). It then runs the window setup after a further 7 s.
    /// </summary>
    private void OnSkip()
    {
        isSkip = true;
        HKUIBlackWindow.SetBlackWindow(3.0f, true);
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1, () =>
        {
            HKSmoothFollow smooth = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
            smooth.height = oldSmoothHeight;
            smooth.distance = oldSmoothDisatance;
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.PlotDialogWindow, false);
            //弹骰子界面
            QueRomitManager.GetInstance().InitPiece(false);
            //玩家骰子点数播种子
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(7, () =>
                              {
                                  //骰子层出现
                                  HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.MainHeroInfo);
                                  GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.QueRomitWindow, false);
                                  HKUIQueRomitInfoWindow win = go.GetComponent<HKUIQueRomitInfoWindow>();
                                  HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.MainHeroInfo);
                                  HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo, false);
                                  HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
                                  HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton, false);
                                  HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BianShenControlWindow, false);

                                  HKSingletonMonoBehaviour<HKUIManager>.GetInstance().InitWindow(HKUIDefine.WindowType.BianShenControlWindow);
                                  //修改任务进度信息
                                  QueRomitManager.GetInstance().ChangeTaskInfo("目标", "攻击骰子得到点数");
                                  QueRomitManager.GetInstance().ChangeGQTaskInfo();
                                  // At index 20 the finished text is shown if IsFinish is true;
                                  // otherwise EnterTrigger is called.
                                  if (QueRomitManager.GetInstance().Map.CurrentIndex == 20)
                                  {
                                      if (QueRomitManager.IsFinish)
                                      {
                                          QueRomitManager.GetInstance().ChangeTaskInfo("通关了", "离开这里吧");
                                      }
                                      else
                                      {
                                          QueRomitManager.GetInstance().EnterTrigger();
                                      }
                                  }
                              });
        });
    }

    /// <summary>
    /// Places elevators to match the current room: every HKGearConfig with gearId 7 has its
    /// Animator play "idle" plus the room level, e.g. "idle3" at level 3. At level 1 no state is
    /// played. Finding no HKGearConfig at all logs an error and returns.
    /// </summary>
    private static void SetElevator()
    {
        //关卡中有电梯需要设置为刚进来的位置
        HKGearConfig[] items = GameObject.FindObjectsOfType<HKGearConfig>();
        if (items.Length == 0)
        {
            HKDebug.Error("没有找到关卡中的机关配置.报告错误.","HKDEBUG");
            return;
        }
        foreach (HKGearConfig go in items)
        {
            if (go.gearId == 7)
            {
                Animator animator = go.GetComponent<Animator>();
                if (QueRomitManager.GetInstance().Map.CurrentRoomLevel > 1)
                {
                    animator.Play("idle" + QueRomitManager.GetInstance().Map.CurrentRoomLevel);
                }
            }
        }
    }

    /// <summary>
    /// QueRomitWindow is initialised before the base ExitScene runs.
    /// </summary>
    public override void ExitScene()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().InitWindow(HKUIDefine.WindowType.QueRomitWindow);
        base.ExitScene();
    }
}

#region 公会Boss
/// <summary>
/// Another plain state: entering and leaving use only what HKSceneStateBaseModel provides.
/// </summary>
public class HKScene_GuildBoss : HKSceneStateBaseModel
{
    public HKScene_GuildBoss() { }
}
#endregion

#region BOSS之家卡
public class HKScene_WorldBoss : HKSceneStateBaseModel
{
    public HKScene_WorldBoss() { }
}
#endregion

#region 学院3
public class HKScene_College : HKSceneStateBaseModel
{
    public HKScene_College() { }
}
#endregion

#region 死亡梯
/// <summary>
/// Declares only its constructor; all behaviour comes from HKSceneStateBaseModel.
/// </summary>
public class HKScene_DeadTower : HKSceneStateBaseModel
{
    public HKScene_DeadTower() { }
}
#endregion
