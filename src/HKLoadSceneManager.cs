/*
 * Drives a two-step scene switch. A request records the target name, opens the progress UI and
 * first loads a light loading scene, preferring its asset bundle. The "LoadingSceneEnter" event
 * then exits the current state and loads the target, either from a bundle found by its "_AB" key
 * or from the build. The "SceneLoadEnd" event loads the scene's model, effect and gear prefabs and
 * raises the progress target. Update animates the bar toward that target; at full progress
 * LoadEndEvent enters the matching state object and clears the shared nextSceneName and the
 * in-progress flag.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Linq;
using System;

/// <summary>
/// 封装unity场景切换流程.卸载上一个场体并且加载下一个场景
/// </summary>
public class HKLoadSceneManager : HKSingletonMonoBehaviour<HKLoadSceneManager>
{
    #region 变量
    /// <summary>
    /// Static guard that is set once a named load starts and cleared in LoadEndEvent. While it is
    /// set, LoadSceneByLoadingScene returns at once, so new requests are dropped, not queued.
    /// </summary>
    private static bool IsLoadSceneProgress = false;

    private HKSceneStateBaseModel currentSceneState;

    /// <summary>
    /// 下一个场景名
    /// </summary>
    public string nextSceneName;
    /// <summary>
    /// True when the target came from the build rather than from a bundle. It tells the
    /// "SceneLoadEnd" handler to skip the model, effect and gear prefabs, and that handler resets
    /// it to false.
    /// </summary>
    public bool isResourceLoad = false;

    public System.Action<float> currentLoadSceneProgressCallBack;

    /// <summary>
    /// Loading window opened on first use by InitLoadingProgressContent and then kept. Progress
    /// targets are recorded and animated only while it exists.
    /// </summary>
    private HKLordWindow loadWindow;

    /// <summary>
    /// Maps scene keys to reusable state objects. LoadEndEvent looks up the next scene here, so a
    /// name missing from this table enters no state.
    /// </summary>
    private readonly Dictionary<string, HKSceneStateBaseModel> sceneStateBaseModels = new Dictionary<string, HKSceneStateBaseModel>();

    /// <summary>
    /// Bundle of the target scene, held until the next "SceneLoadEnd" so it can be unloaded once
    /// that scene is up.
    /// </summary>
    private AssetBundle currentLoadSceneBundle;
    /// <summary>
    /// Bundle of the loading scene. It is created on the first bundled load and reused afterwards
    /// instead of reading the file again.
    /// </summary>
    private AssetBundle currentLoaingLoadSceneBundle;
    #endregion

    #region IMonoBase实现
    public HKSceneStateBaseModel CurrentSceneState
    {
        get { return currentSceneState; }
        set { currentSceneState = value; }
    }

    void Awake()
    {
        // Clearing first keeps Dictionary.Add from throwing on a duplicate key if the table
        // already holds entries.
        sceneStateBaseModels.Clear();
        sceneStateBaseModels.Add("HKScene_Login", new HKScene_Login());
        sceneStateBaseModels.Add("HKScene_MainCity", new HKScene_MainCity());
        // LoadEndEvent routes every scene whose name contains "HKInstance" to this one state
        // object and then sets its sceneName to the real name.
        sceneStateBaseModels.Add("HKScene_GameInstance", new HKScene_Instance());
        sceneStateBaseModels.Add("HKScene_Dungeon", new HKScene_Dungeon());
        sceneStateBaseModels.Add("HKScene_1V1Test", new HKScene_1V1Test());
        sceneStateBaseModels.Add("HKScene_ShiLianZhiDi", new HKScene_ShiLianZhiDi());
        sceneStateBaseModels.Add("HKScene_LeiTaiSai", new HKScene_LaiTaiSai());
        sceneStateBaseModels.Add("HKScene_Experience", new HKScene_Experience());
        sceneStateBaseModels.Add("HKScene_QueRomit", new HKScene_QueRomit());
        sceneStateBaseModels.Add("HKScene_WorldBoss01", new HKScene_WorldBoss01());
        sceneStateBaseModels.Add("HKScene_WorldBoss02", new HKScene_WorldBoss02());
        sceneStateBaseModels.Add("HKScene_PveTianTi", new HKScene_Ladder());
        sceneStateBaseModels.Add("HKScene_LieShaMiShi", new HKScene_LieShaMiShi());
        sceneStateBaseModels.Add("HKScene_XueXingZhiDi", new HKScene_XueXingZhiDi());
        sceneStateBaseModels.Add("HKScene_ShiKongLieXi", new HKScene_Rift());
        
        //注册进入sceneprefab加载 HUI
        HKSingletonMonoBehaviour<HKEventController>.GetInstance().AddGlobleEventListener<object>(this, "LoadingSceneEnter", o =>
        {
            LoadSceneByNextSceneName(true);
        });

        HKSingletonMonoBehaviour<HKEventController>.GetInstance().AddGlobleEventListener<string>(this, "SceneLoadEnd", o =>
        {
            // Unload(false) releases the previous target bundle's file data but leaves objects
            // already loaded from it in place, including the open scene.
            if (null != currentLoadSceneBundle)
            {
                currentLoadSceneBundle.Unload(false);
            }
            // The per-scene configuration names the optional model, effect and gear prefabs.
            // Without it the handler stops here, before any progress target is raised.
            HKSceneInfoItem sceneItem = HKSingletonMonoBehaviour<HKSceneInfoManager>.GetInstance().GetSceneInfoByName(nextSceneName);
            if (sceneItem == null)
            {
                HKDebug.Error("无法获取场景配置信息");
                return;
            }
            //加载场景必要资源start 

            if (!String.IsNullOrEmpty(sceneItem.sceneModel) && !isResourceLoad)
            {
                LoadSceneModel(sceneItem.sceneModel);
            }
            // The prefab loads return their objects directly, so all three steps finish within
            // this one call. The bar then catches up to 0.3, 0.5 and 1.0 over later frames in
            // Update.
            UpdateLoadingProgress(0.3f);
            if (!String.IsNullOrEmpty(sceneItem.sceneFX) && !isResourceLoad)
            {
                LoadSceneFxModel(sceneItem.sceneFX);
            }
            UpdateLoadingProgress(0.5f);
            if (!String.IsNullOrEmpty(sceneItem.sceneGear) && !isResourceLoad)
            {
                LoadSceneGear(sceneItem.sceneGear);
            }
            UpdateLoadingProgress(1.0f);
            // The login scene is finished here directly. Other scenes finish from Update, and once
            // LoadEndEvent has cleared nextSceneName, later calls from Update return early.
            if (nextSceneName == "HKScene_Login")
            {
                LoadEndEvent();
            }
            isResourceLoad = false;
            //加载场景必要资源end 
            System.GC.Collect();
            HKDebug.Log("场景加载结束 = " + o,"g");
        });
    }
    #endregion

    #region //循环调用加载场景函数
    /// <summary>
    /// Leaves the current state, then loads nextSceneName. If the content table has
    /// "&lt;name&gt;_AB" (for example "HKScene_MainCity_AB"), its value is used as the bundle key.
    /// Otherwise the scene is loaded from the build by its plain name.
    /// </summary>
    public void LoadSceneByNextSceneName(bool isShowLoadingTips)
    {
        if (CurrentSceneState != null)
        {
            CurrentSceneState.ExitScene();
        }

        System.GC.Collect();
        if (isShowLoadingTips)
        {
            InitLoadingProgressContent();
            HKDebug.Log("目前要加载的场景是："+ nextSceneName, "g");
        }
        string loadingAssetName = nextSceneName + "_AB";
        string sceneMd5;
        if (HKResLoad.assetContentItemDic.TryGetValue(loadingAssetName, out sceneMd5))
        {
            AssetBundleLoadScene(sceneMd5);
        }
        else
        {
            isResourceLoad = true;
            LocalLoadScene(nextSceneName);
        }
    }

    #endregion

    #region //update 方法
    void Update()
    {
        if (null != loadWindow)
        {
            // The bar grows 0.05 per frame until the bar plus simulationProgress reaches the
            // target. For example, going from 0.5 toward 1.0 with no simulation offset takes
            // roughly ten frames. Only after that, and with a target of 1.0 or more, does the load
            // finish.
            if ((loadWindow.progressBar.value + HKApplicationEvent.simulationProgress) < currentShowProgress)
            {
                loadWindow.progressBar.value += 0.05f;
            }
            else if (currentShowProgress >= 1.0f)
            {
                ProgressFinsih();
            }
        }
    }
    #endregion

    #region//  缺省方式
    /// <summary>
    /// Public entry for a scene change; every path returns null. It records the target, resets the
    /// progress target and the bar, shows the process UI and the load window, and loads the loading
    /// scene. An empty name still shows the loading scene but does not set the guard.
    /// </summary>
    public HKSceneStateBaseModel LoadSceneByLoadingScene(string _loadSceneName, System.Action<float> _loadProgressAction = null)
    {
        //标记进入其他副本直接离开
        if (IsLoadSceneProgress)
        {
            return null;
        }
        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().HidePowerMsg();
        nextSceneName = _loadSceneName;
        UpdateLoadingProgress(0f);
        if (null != loadWindow)
        {
            loadWindow.progressBar.value = 0f;
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.ProcessUI);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.Lord, false);

        LoadLoadingScene();
        if (string.IsNullOrEmpty(_loadSceneName))
        {
            return null;
        }
        // The guard is set only after the loading scene has been asked to load.
        IsLoadSceneProgress = true;
        
        // 根据场景名字判断是否是要开始场景和切换循环 
        if (_loadSceneName == "HKScene_Experience")   //开场动画
        {
            HKToolsUtil.GaeaStageEvent("Loading-Exprience-Begin");
        }
        if (_loadSceneName == "HKInstance_C1S1")     //进入游戏
        {
            HKToolsUtil.GaeaStageEvent("Loading-C1S1-Begin");
        }
        if (_loadSceneName == "HKScene_MainCity")
        {
            HKToolsUtil.GaeaStageEvent("Loading-MainCity-Begin");
        }
        return null;
    }
    /// <summary>
    /// Loads the loading scene from a bundle when "HKScene_Loading_AB" is in the content table, and
    /// from the build as "HKScene_Loading" otherwise. If the key is present but empty, or its
    /// bundle entry is missing, nothing is loaded.
    /// </summary>
    public void LoadLoadingScene()
    {
        string loadingname = "HKScene_Loading_AB";
        string loadingmd5;
        if (HKResLoad.assetContentItemDic.TryGetValue(loadingname,out loadingmd5))
        {
            if (string.IsNullOrEmpty(loadingmd5))
            {
                return;
            }

            if (currentLoaingLoadSceneBundle !=null)
            {
                Application.LoadLevel(loadingname);
                return;
            }
            HKAssetContentItem md5item;
            if (HKResCheckManager.assetBundleDic.TryGetValue(loadingmd5, out md5item))
            {
                // The bundle path is built as local root / kind / bundle name . suffix, from the
                // entry found by the key.
                string loadingpath = String.Concat(HKFileHelper.GetLocalPath(), "/", md5item.kind, "/", md5item.bundleName, ".", HKResCheckManager.outputLocalPathSuffix);
                 currentLoaingLoadSceneBundle = AssetBundle.CreateFromFile(loadingpath);
                 Application.LoadLevel(loadingname);
            }
        }
        else
        {          
            Application.LoadLevel("HKScene_Loading");
        }
    }

    /// <summary>
    /// Loads the scene's model prefab from "HKScene/&lt;scene&gt;/&lt;model&gt;", then statically
    /// batches it and refreshes its shaders.
    /// </summary>
    void LoadSceneModel(string _sceneModelName)
    {
        if (string.IsNullOrEmpty(_sceneModelName))
        {
            HKDebug.Error("场景模型路径为空，无法加载");
            return;
        }

        var obj = HKResLoad.GetInstance().Load(_sceneModelName, true, AssetBundleType.PrefabScene, string.Format("HKScene/{0}/{1}",nextSceneName,_sceneModelName));
        GameObject tempGameObject = obj as GameObject;
        if (null != tempGameObject)
        {
            HKDebug.Log("next scene =" + nextSceneName + "    sceneModel" + _sceneModelName + "加载成功","g");
        }
        if (null != tempGameObject)
        {
            // GetComponentsInChildren includes the root itself, so the root is batched too unless
            // it carries HKRotateThis.
            Transform[] trans = tempGameObject.GetComponentsInChildren<Transform>();
            List<Transform> transList = new List<Transform>(trans);
            List<GameObject> goList = new List<GameObject>();
            for (int i = 0; i < transList.Count; i++)
            {
                // Objects with HKRotateThis are left out because statically batched geometry can
                // no longer move or rotate.
                if (transList[i].GetComponent<HKRotateThis>() == null)
                {
                    goList.Add(transList[i].gameObject);
                }            
            }
            StaticBatchingUtility.Combine(goList.ToArray(), tempGameObject);
            HKResLoad.GetInstance().RefreshShader(tempGameObject);
        }
    }

    /// <summary>
    /// Loads the effect prefab from the same per-scene path; unlike the model, it gets no batching
    /// and no shader refresh.
    /// </summary>
    void LoadSceneFxModel(string _fxModelName)
    {
        if (string.IsNullOrEmpty(_fxModelName))
        {
            return;
        }
       var obj = HKResLoad.GetInstance().Load(_fxModelName, true, AssetBundleType.Prefab, string.Format("HKScene/{0}/{1}", nextSceneName, _fxModelName));
       GameObject tempGameObject = obj as GameObject;
    }
    /// <summary>
    /// Loads the gear prefab from the per-scene path and refreshes its shaders, without static
    /// batching.
    /// </summary>
    void LoadSceneGear(string _gearModelName)
    {
        if (string.IsNullOrEmpty(_gearModelName))
        {
            return;
        }
       var obj = HKResLoad.GetInstance().Load(_gearModelName, true, AssetBundleType.Prefab, string.Format("HKScene/{0}/{1}", nextSceneName, _gearModelName));
       GameObject tempGameObject = obj as GameObject;

        HKResLoad.GetInstance().RefreshShader(tempGameObject);
    }
    #endregion

    #region //客户端load场景封装
    /// <summary>
    /// Loads a scene from the build synchronously and records it as nextSceneName; empty names are
    /// ignored.
    /// </summary>
    public void LocalLoadScene(string _sceneName)
    {
        if (string.IsNullOrEmpty(_sceneName))
        {
            return;
        }
        nextSceneName = _sceneName;
        Application.LoadLevel(_sceneName);
    }

    // 异步加载方法
    public AsyncOperation LocalLoadSceneAsny(string _sceneName)
    {
        if (string.IsNullOrEmpty(_sceneName))
        {
            return null;
        }
        nextSceneName = _sceneName;

        return Application.LoadLevelAsync(_sceneName);
    }

    /// <summary>
    /// 读取场景bundle包
    /// </summary>
    /// <param name="_assetMd5"></param>
    public void AssetBundleLoadScene(string _assetMd5)
    {
        if (string.IsNullOrEmpty(_assetMd5))
        {
            return;
        }

        HKAssetContentItem md5item;

        if (HKResCheckManager.assetBundleDic.TryGetValue(_assetMd5, out md5item))
        {
            string path = String.Concat(HKFileHelper.GetLocalPath(), "/", md5item.kind, "/", md5item.bundleName, ".", HKResCheckManager.outputLocalPathSuffix);
            currentLoadSceneBundle = AssetBundle.CreateFromFile(path);
            Application.LoadLevel(nextSceneName+"_AB");
        }
    }
    #endregion

    #region //加载进度文件方法
    private void ProgressFinsih()
    {
        LoadEndEvent();
    }

    /// <summary>
    /// Finishes a switch: picks and enters the state for nextSceneName, then clears the name and
    /// the guard. It returns at once when no switch is pending, so repeated calls from Update end
    /// early.
    /// </summary>
    public void LoadEndEvent()
    {
        #region 使用新Instance的方式
        if (string.IsNullOrEmpty(nextSceneName))
        {
            return;
        }
        HKSceneStateBaseModel sceneStateBaseModel = null;
        string sceneKey = null;
        // For example, "HKInstance_C1S1" contains "HKInstance" and so uses the shared
        // "HKScene_GameInstance" state, whose sceneName becomes "HKInstance_C1S1".
        if (nextSceneName.Contains("HKInstance"))
        {
            sceneKey = "HKScene_GameInstance";
        }
        else
        {
            sceneKey = nextSceneName;
        }
        if (sceneStateBaseModels.TryGetValue(sceneKey, out sceneStateBaseModel))
        {
            sceneStateBaseModel.sceneName = nextSceneName;
            currentSceneState = sceneStateBaseModel;
            // The callback sets progress to full. Unless the team hero list is to be shown, it
            // also closes the process UI half a second later.
            currentSceneState.EnterScene(null, () =>
            {
                UpdateLoadingProgress(1.0f);
                if (!CommonTools.IsShowTeamHeroListForLord())
                {
                    vp_Timer.In(0.5f, () =>
                    {
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseRoot(HKUIDefine.RootType.ProcessUI);
                    });
                }
            });
        }
        #endregion

        // Copied before nextSceneName is cleared, because the delayed callback runs later, when
        // the field is null or already holds a new target.
        string oldScenName = nextSceneName;
        nextSceneName = null;
        IsLoadSceneProgress = false;

        // Half a second later, for any scene except login, opens the common UI and lets the hero
        // info window restyle itself for the scene just entered.
        vp_Timer.In(0.5f, () =>
        {
            if (string.IsNullOrEmpty(oldScenName) || oldScenName == "HKScene_Login")
            {
                return;
            }
            
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
            //changestyle
            GameObject heroInfoWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainHeroInfo);
            if (null != heroInfoWindow)
            {
                HKHeroInfoWindow heroWindow = heroInfoWindow.GetComponent<HKHeroInfoWindow>();
                if (null != heroWindow)
                {
                    heroWindow.ChangeStyle(oldScenName);
                    HKDebug.Log("Chagne Style", "g");
                }
            }
        });
    }

    /// <summary>
    /// The first call opens the load window and initialises it with the tip and a fixed background;
    /// later calls only replace the tip text. An empty tip is replaced by a random one.
    /// </summary>
    public void InitLoadingProgressContent(string _tip = null)
    {
        if (string.IsNullOrEmpty(_tip))
        {
            _tip = GetRandomTip();
        }
        if (null == loadWindow)
        {
            GameObject loadWindowObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.Lord, false);
            loadWindow = loadWindowObj.GetComponent<HKLordWindow>();
            if (null != loadWindow)
            {
                loadWindow.Init(null, null, _tip, "UI_loading_BG_Maincity");
            }
        }
        else
        {
            if (loadWindow.TipsLabel != null)
            {
                loadWindow.TipsLabel.text = _tip;
            }
        }
    }
    /// <summary>
    /// Target that Update animates the bar toward; a value of 1.0 or more ends the load.
    /// </summary>
    private float currentShowProgress = 0;
    /// <summary>
    /// Ignored while no load window exists, so the target cannot advance without the window.
    /// </summary>
    public void UpdateLoadingProgress(float _progress)
    {
        if (null != loadWindow)
        {
            currentShowProgress = _progress;
        }
    }

    /// <summary>
    /// Picks a random tip from "tips.json", read as a JSON array. Heroes at level 25 or below draw
    /// from the first 10 tips, levels 26 to 35 from the first 25, and higher levels or no hero from
    /// all of them. For example, level 30 with 40 tips gives indexes 0 to 24, since Random.Range
    /// with ints excludes the upper bound.
    /// </summary>
    private string GetRandomTip()
    {
        TextAsset xmlText = HKResLoad.GetInstance().Load("tips.json", false, AssetBundleType.json, "HKJsonText") as TextAsset;
        JsonData xmlJson = JsonMapper.ToObject(xmlText.ToString());
        int tipsLength = xmlJson.Count;
        if (null != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
        {
            if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level <= 25)
            {
                tipsLength = 10;
            }
            else if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level > 25 && HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level <= 35)
            {
                tipsLength = 25;
            }
        }
        // Caps the range at the real count; for example, a level 20 hero with only 6 tips draws
        // from indexes 0 to 5.
        if (xmlJson.Count < tipsLength)
        {
            tipsLength = xmlJson.Count;
        }
        int tipIndex = UnityEngine.Random.Range(0, tipsLength);
        return xmlJson[tipIndex].ToString();
    }
    #endregion
}
