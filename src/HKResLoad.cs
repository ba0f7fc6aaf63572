/*
 * Loads game assets by name, with asset bundles first and Unity Resources as the fallback, and
 * keeps the loaded objects in per-kind dictionaries. A request looks up its bundle key in
 * assetContentItemDic, then HKResCheckManager.assetBundleDic. LoadAssetBundleByItemInfo loads the
 * bundle and its parents synchronously, files their assets into objectDic, objectControllerDic,
 * configDic or jsonItemMap by sub-item type, and then the bundles are unloaded with their assets
 * kept. The public loaders read those dictionaries after the load, so every bundle load must fill
 * the dictionaries before its callback reads them. Instances made by Load can be tracked in
 * resObjectDic and destroyed together by ReturnMemoryObjectByAssetObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracking record for one asset name: relatedlist holds the instances Load created from that name,
/// so ReturnMemoryObjectByAssetObject can destroy them.
/// </summary>
public class SytelixAssetObject
{
    public string name;
    /// <summary>
    /// Entries may be null, because Load adds instanceObject as GameObject even when the loaded
    /// object is not a GameObject or the load failed.
    /// </summary>
    public List<GameObject> relatedlist = new List<GameObject>();
}

/// <summary>
/// Lazily created singleton reached through GetInstance; its caches live for the process until
/// cleared.
/// </summary>
public class HKResLoad
{
    /// <summary>
    /// Created on the first GetInstance call; the private constructor means GetInstance is the only
    /// way to get an object.
    /// </summary>
    private static HKResLoad instance = null;

    private HKResLoad() { }

    /// <summary>
    /// Despite the name, a list searched linearly by name; a record is only added when an asset
    /// came from Resources, not from a bundle.
    /// </summary>
    public List<SytelixAssetObject> resObjectDic = new List<SytelixAssetObject>();

    /// <summary>
    /// Maps a requested name to the key used in HKResCheckManager.assetBundleDic; a name missing
    /// here makes every bundle loader do nothing, leaving callers to the Resources fallback or
    /// null.
    /// </summary>
    public static Dictionary<string, string> assetContentItemDic = new Dictionary<string, string>();

    /// <summary>
    /// Prefab, scene, texture and audio assets keyed by asset name; a later bundle holding the same
    /// name replaces the earlier entry.
    /// </summary>
    private readonly Dictionary<string, UnityEngine.Object> objectDic = new Dictionary<string, UnityEngine.Object>();
    /// <summary>
    /// Animator controllers keyed by asset name, kept apart so Load with AssetBundleType.Controller
    /// does not see prefab entries.
    /// </summary>
    private readonly Dictionary<string, UnityEngine.Object> objectControllerDic = new Dictionary<string, UnityEngine.Object>();

    /// <summary>
    /// ScriptableObject configs keyed by asset name; ClearObjectDic leaves this cache intact.
    /// </summary>
    private readonly Dictionary<string, ScriptableObject> configDic = new Dictionary<string, ScriptableObject>();
    /// <summary>
    /// Bundles opened during one request, parents included; cleared before each load and unloaded
    /// after it.
    /// </summary>
    private readonly List<AssetBundle> tempUnloadAssetBundle = new List<AssetBundle>();
    /// <summary>
    /// Text and other assets from json sub items, keyed by asset name without extension.
    /// </summary>
    private readonly Dictionary<string, UnityEngine.Object> jsonItemMap = new Dictionary<string, UnityEngine.Object>();
    /// <summary>
    /// Set by the Script branch of LoadAssetBundleByItemInfo and read straight afterwards by
    /// LoadDllAssetBundle.
    /// </summary>
    private TextAsset hotFixTextAsset;

    public static HKResLoad GetInstance()
    {
        if (instance == null)
        {
            instance = new HKResLoad();
        }
        return instance;
    }

    /// <summary>
    /// Empties the object and controller caches, so the next Load of a name reads its bundle again;
    /// configs and json entries stay cached.
    /// </summary>
    public void ClearObjectDic()
    {
        objectDic.Clear();
        objectControllerDic.Clear();
    }

    /// <summary>
    /// Requests the bundle with an empty callback purely for its side effect on hotFixTextAsset;
    /// the first TextAsset of a Script sub item is what comes back.
    /// </summary>
    public TextAsset LoadDllAssetBundle(string _dllName)
    {
        if (string.IsNullOrEmpty(_dllName))
        {
            return null;
        }
        // The hot-fix text is set only when the bundle holds a Script sub item; otherwise
        // null is returned.
        hotFixTextAsset = null;
        LoadAssetBunble(_dllName, () => { }, AssetBundleType.Prefab);
        return hotFixTextAsset;
    }

    /// <summary>
    /// Returns a cached config at once; otherwise loads the name's bundle and reads configDic
    /// again. No Resources fallback, so a name with no bundle entry returns null.
    /// </summary>
    public ScriptableObject LoadConfig(string _name)
    {
        if (string.IsNullOrEmpty(_name))
        {
            return null;
        }

        ScriptableObject resultT = null;
        if (configDic.TryGetValue(_name, out resultT))
        {
            return resultT;
        }

        // Runs after the bundle has filled configDic and before it is unloaded; the loaded config
        // stays valid because Unload(false) keeps loaded assets.
        LoadAssetBunble(_name, () =>
        {
            configDic.TryGetValue(_name, out resultT);
        });
        return resultT;
    }

    /// <summary>
    /// Same pattern as LoadConfig but over jsonItemMap; LoadLocalJson calls this with a name
    /// already stripped of its extension.
    /// </summary>
    public UnityEngine.Object LoadJson(string _name)
    {
        if (string.IsNullOrEmpty(_name))
        {
            return null;
        }

        UnityEngine.Object resultT = null;
        if (jsonItemMap.TryGetValue(_name, out resultT))
        {
            return resultT;
        }
        LoadAssetBunble(_name, () =>
        {
            jsonItemMap.TryGetValue(_name, out resultT);
        });
        return resultT;
    }


    /// <summary>
    /// Collects every cached config whose name contains "HKSpell_Local_", first loading all spell
    /// bundles if any spell bundle key is not yet a configDic key. The check assumes a bundle key
    /// equals the name of the config it holds.
    /// </summary>
    public List<ScriptableObject> LoadAllConfigsByPath()
    {
        List<ScriptableObject> resultT = new List<ScriptableObject>();
        List<string> configList = new List<string>(configDic.Keys);
        bool isHaveLocalSpellConfigInList = true;
        // One missing key is enough to stop scanning and trigger a reload of every spell bundle.
        foreach (string bundleKey in assetContentItemDic.Keys)
        {
            if (bundleKey.Contains("HKSpell_Local_") && !configDic.ContainsKey(bundleKey))
            {
                isHaveLocalSpellConfigInList = false;
                break;
            }
        }
        if (!isHaveLocalSpellConfigInList)
        {
            // The name argument is ignored by the callee, which walks all spell keys itself;
            // configList is rebuilt after it so newly added configs are included.
            LoadLocalSpellAssetBunble(string.Empty, null);
            configList.Clear();
            configList = new List<string>(configDic.Keys); //配置文件累加之后加载这些local配置文件
        }

        for (int i = 0; i < configList.Count; i++)
        {
            // IndexOf >= 0 is a substring test, so the prefix may appear anywhere in the name.
            int index = configList[i].ToString().IndexOf("HKSpell_Local_", 0);
            if (index >= 0)
            {
                ScriptableObject resultScript = null;
                string scriptName = configList[i];

                if (configDic.TryGetValue(scriptName, out resultScript))
                {
                    // Different keys may point at the same config object; Contains compares
                    // references so each object is listed once.
                    if (!resultT.Contains(resultScript))
                    {
                        resultT.Add(resultScript);
                    }
                }
                else
                {
                    LoadLocalSpellAssetBunble(scriptName, () =>
                    {
                        if (configDic.TryGetValue(scriptName, out resultScript))
                        {
                            if (!resultT.Contains(resultScript))
                            {
                                resultT.Add(resultScript);
                            }
                        }
                    });
                }
            }
        }
        return resultT;
    }



    /// <summary>
    /// Main loader: json and controller requests go to their own loaders; other kinds check
    /// objectDic, then the bundle, then Resources.Load. The result is instantiated by
    /// ReturnInstanceObject when asked, and the instance is recorded unless _isAllSave is set.
    /// </summary>
    public UnityEngine.Object Load(string _name,
                         bool _instantiate,
                         AssetBundleType _bundleType = AssetBundleType.Prefab,
                         string _relativePath = null, bool _isAllSave = false)
    {
        if (string.IsNullOrEmpty(_name))
        {
            return null;
        }
        // LoadLocalJson takes the full file name with extension, for example "items.json", and
        // returns the text asset itself, never an instance.
        if (_bundleType == AssetBundleType.json)
        {
            return LoadLocalJson(_name);
        }

        if (string.IsNullOrEmpty(_name))
        {
            return null;
        }

        UnityEngine.Object resultObject = null;

        if (_bundleType == AssetBundleType.Controller)
        {
            return LoadLocalController(_name, _relativePath);
        }

        // A cache hit skips the bundle load; only a miss opens the bundle, which caches every
        // asset in it, not only this name.
        if (!objectDic.TryGetValue(_name, out resultObject))
        {
            LoadAssetBunble(_name, () =>
            {
                objectDic.TryGetValue(_name, out resultObject);
                HKDebug.Log("从AssetBundle读取 name =  " + _name);
            }, _bundleType);
        }

        // Also reached when the bundle exists but holds no asset with this name.
        if (null == resultObject)
        {
            string uri = _name;
            if (!string.IsNullOrEmpty(_relativePath))
            {
                // LastIndexOf("/") >= Length - 1 means the path already ends in a slash: "UI/"
                // with "Icon" gives "UI/Icon", and "UI" with "Icon" also gives "UI/Icon".
                if (_relativePath.LastIndexOf("/") >= _relativePath.Length - 1)
                {
                    uri = _relativePath + _name;
                }
                else
                {
                    uri = _relativePath + "/" + _name;
                }
                HKDebug.Log("load sprite path = " + uri);
            }
            resultObject = Resources.Load(uri);
            // A record is created once per name, even when Resources.Load returned null.
            if (!IsHaveInResObjectDic(_name))
            {
                SytelixAssetObject tempInstance = new SytelixAssetObject();
                tempInstance.name = _name;
                resObjectDic.Add(tempInstance);
                HKDebug.Log("本地加载了资源：" + uri + " 资源是否将要被实例化：" + _instantiate.ToString());
            }
        }

        // Only Prefab and PrefabScene requests with _instantiate are cloned; textures, audio and
        // uninstantiated requests return the cached asset itself.
        UnityEngine.Object instanceObject = ReturnInstanceObject(resultObject, _bundleType, _instantiate, _name);

        // Bundle-loaded names get no record of their own, so their instances are tracked only if
        // an earlier Resources load of the same name created one.
        for (int i = 0; i < resObjectDic.Count; i++)
        {
            if (resObjectDic[i].name == _name && _instantiate && !_isAllSave)
            {
                resObjectDic[i].relatedlist.Add(instanceObject as GameObject);
            }
        }

        return instanceObject;
    }


    /// <summary>
    /// Linear search by exact name; true on the first match.
    /// </summary>
    private bool IsHaveInResObjectDic(string name)
    {
        bool returnValue = false;
        for (int i = 0; i < resObjectDic.Count; i++)
        {
            if (resObjectDic[i].name == name)
            {
                returnValue = true;
                break;
            }
        }
        return returnValue;
    }


    /// <summary>
    /// Clones the asset for instantiated Prefab and PrefabScene requests; any other combination
    /// returns the input unchanged, null included.
    /// </summary>
    private UnityEngine.Object ReturnInstanceObject(UnityEngine.Object resultObject, AssetBundleType _bundleType, bool _instantiate, string _name)
    {
        UnityEngine.Object instanceObject = resultObject;

        if (null != resultObject)
        {
            if ((_bundleType == AssetBundleType.Prefab) && _instantiate)
            {
                instanceObject = UnityEngine.Object.Instantiate(resultObject);
            }

            if (_bundleType == AssetBundleType.PrefabScene && _instantiate)
            {
                GameObject sceneObject = UnityEngine.Object.Instantiate(resultObject) as GameObject;
                // On the web player the scene's second UV set is overwritten from a config named
                // after the scene plus "_Asset". That config must be a SceneUVConfig or absent,
                // since the direct cast throws on other ScriptableObject types.
                if (Application.platform == RuntimePlatform.WindowsWebPlayer)
                {
                    SceneUVConfig currentUvConfig = (SceneUVConfig)GetInstance().LoadConfig(_name + "_Asset");
                    if (currentUvConfig == null)
                    {
                        instanceObject = sceneObject;
                    }
                    else
                    {
                        List<SceneUVInfo> newUvList = new List<SceneUVInfo>();
                        MeshFilter[] mesFilterGoup = sceneObject.GetComponentsInChildren<MeshFilter>();

                        for (int i = 0; i < currentUvConfig.ShopList.Count; i++)
                        {
                            for (int j = 0; j < mesFilterGoup.Length; j++)
                            {
                                // Matches config entries to child mesh filters by GameObject name;
                                // a name shared by several children updates each of them.
                                if (currentUvConfig.ShopList[i].objName == mesFilterGoup[j].gameObject.name)
                                {
                                    if (mesFilterGoup[j] != null && mesFilterGoup[j].sharedMesh != null)
                                    {
                                        if (mesFilterGoup[j].sharedMesh.uv2 != null)
                                        {
                                            if (currentUvConfig.ShopList[i].uvList != null)
                                            {
                                                // Writes to sharedMesh, the mesh asset itself, so
                                                // every object using that mesh sees the new UVs, not
                                                // only this instance.
                                                mesFilterGoup[j].sharedMesh.uv2 = currentUvConfig.ShopList[i].uvList.ToArray();
                                            }
                                        }
                                    }

                                }
                            }

                        }
                    }
                }
                instanceObject = sceneObject;
            }
        }
        return instanceObject;
    }

    /// <summary>
    /// Does nothing when the name has no bundle entry, leaving the callback uncalled and the
    /// caller's result at its default. Otherwise loading, callback and unloading run in that order
    /// on the same thread.
    /// </summary>
    private void LoadAssetBunble(string _name, Action _loadAssetBundleFinish, AssetBundleType _bundleType = AssetBundleType.Prefab)
    {
        string md5 = null;
        if (assetContentItemDic.TryGetValue(_name, out md5))
        {
            HKDebug.Log("有assetbundle信息 ，先加载assetBundle");
            tempUnloadAssetBundle.Clear();
            LoadAssetBundleByItemInfo(md5, _bundleType);
            if (_loadAssetBundleFinish != null)
            {
                _loadAssetBundleFinish.Invoke();
            }
            // Unload(false) releases bundle data but keeps the assets already loaded, so cached
            // objects stay usable.
            UnloadAssetBundle();
        }
    }


    /// <summary>
    /// Loads each bundle whose key contains "HKSpell_Local_", with the default Prefab type, running
    /// the callback once per bundle; the passed name is replaced by each matching key in turn.
    /// </summary>
    private void LoadLocalSpellAssetBunble(string _name, Action _loadAssetBundleFinish)
    {
        string md5 = null;

        List<string> textList = new List<string>(assetContentItemDic.Keys);

        for (int i = 0; i < textList.Count; i++)
        {
            if (textList[i].ToString().Contains("HKSpell_Local_"))
            {
                _name = textList[i];
                if (assetContentItemDic.TryGetValue(_name, out md5))
                {
                    HKDebug.Log("有assetbundle信息 ，先加载assetBundle");
                    tempUnloadAssetBundle.Clear();
                    LoadAssetBundleByItemInfo(md5);
                    if (_loadAssetBundleFinish != null)
                    {
                        _loadAssetBundleFinish.Invoke();
                    }
                    UnloadAssetBundle();
                }
            }
        }

    }



    /// <summary>
    /// Controller path of Load: checks objectControllerDic, then the bundle with the Controller
    /// type, which alone makes LoadAssetBundleByItemInfo read controllers, then Resources with the
    /// same path joining as Load. Never instantiated.
    /// </summary>
    private UnityEngine.Object LoadLocalController(string _name, string _relativePath = null)
    {
        UnityEngine.Object resultObject = null;

        if (!objectControllerDic.TryGetValue(_name, out resultObject))
        {
            LoadAssetBunble(_name, () =>
            {
                objectControllerDic.TryGetValue(_name, out resultObject);
                HKDebug.Log("从AssetBundle读取 name =  " + _name);
            }, AssetBundleType.Controller);
        }

        if (null == resultObject)
        {
            string uri = _name;
            if (!string.IsNullOrEmpty(_relativePath))
            {
                if (_relativePath.LastIndexOf("/") >= _relativePath.Length - 1)
                {
                    uri = _relativePath + _name;
                }
                else
                {
                    uri = _relativePath + "/" + _name;
                }
                HKDebug.Log("load sprite path = " + uri);
            }
            resultObject = Resources.Load(uri);
            if (!IsHaveInResObjectDic(_name))
            {
                SytelixAssetObject tempInstance = new SytelixAssetObject();
                tempInstance.name = _name;
                resObjectDic.Add(tempInstance);
            }
        }

        return resultObject;
    }


    /// <summary>
    /// Strips everything from the first dot: "items.json" gives "items", "a.b.json" gives "a". A
    /// name without a dot gives no key and returns null.
    /// </summary>
    private UnityEngine.Object LoadLocalJson(string _jsonFileName)
    {
        if (string.IsNullOrEmpty(_jsonFileName))
        {
            return null;
        }
        string[] strList = _jsonFileName.Split('.');
        string jsonFseName = null;
        if (strList.Length > 1)
        {
            jsonFseName = strList[0];

        }


        HKDebug.Log("本地调用json");

        UnityEngine.Object resultObject = null;

        // A cached entry is returned through TryGetValue's out value; on a miss the bundle is
        // tried through LoadJson.
        if (!string.IsNullOrEmpty(jsonFseName) && !jsonItemMap.TryGetValue(jsonFseName, out resultObject))
        {
            resultObject = LoadJson(jsonFseName);
            if (resultObject == null)
            {
                // The Resources result is not stored in jsonItemMap, so this fallback runs again
                // on every call for the name.
                resultObject = Resources.Load<TextAsset>("HKJsonText/" + jsonFseName);
            }
        }
        return resultObject;
    }

    /// <summary>
    /// 根据制定的资源销毁逻辑销毁资源
    /// </summary>
    public void ReturnMemoryObjectByAssetObject()
    {
        // Destroys every tracked instance, walking each list backwards, then drops all records;
        // names loaded again later get fresh records.
        for (int i = 0; i < resObjectDic.Count; i++)
        {
            for (int j = resObjectDic[i].relatedlist.Count - 1; j >= 0; j--)
            {
                UnityEngine.Object.Destroy(resObjectDic[i].relatedlist[j]);
            }
        }
        resObjectDic.Clear();
        HKDebug.Log("当前调用的资源销毁的数量是" + resObjectDic.Count);
        HKSingletonMonoBehaviour<HKMemoryManager>.GetInstance().GetMemoryInfo("dev调用资源销毁");
    }


    /// <summary>
    /// Loads one bundle after recursively loading its parents, and files its assets into the caches
    /// by each sub item's type. Parents are loaded with the default Prefab type, so their
    /// controllers are never cached.
    /// </summary>
    private void LoadAssetBundleByItemInfo(string _md5, AssetBundleType _bundleType = AssetBundleType.Prefab)
    {
        HKAssetContentItem info = null;

        if (!HKResCheckManager.assetBundleDic.TryGetValue(_md5, out info))
        {
            return;
        }

        if (info == null)
        {
            return;
        }

        // load parents
        List<string> parentList = info.parentItemList;
        // Parents load before the child so the assets the child depends on are present when its
        // own assets load.
        if (parentList != null && parentList.Count > 0)
        {
            foreach (string pMd5 in parentList)
            {
                LoadAssetBundleByItemInfo(pMd5);
            }
        }

        // load bundle
        string localPath = HKFileHelper.GetLocalPath() + "/" + info.kind + "/" + info.bundleName + "." +
                           HKResCheckManager.outputLocalPathSuffix;
        HKDebug.Log("asset bundle load path = " + localPath);
        if (info.bundleName.Contains("monster_model"))
        {
            HKDebug.Log("");
        }

        // The path is local path, kind folder, bundle name and suffix; a bundle that cannot be
        // opened logs an error and ends this call, and its parents stay loaded.
        AssetBundle bu = AssetBundle.CreateFromFile(localPath);
        if (null == bu)
        {
            HKDebug.Error("无法加载AssetBundle = " + localPath);
            return;
        }

        // Recorded for the UnloadAssetBundle call the requesting method makes after its callback.
        tempUnloadAssetBundle.Add(bu);

        foreach (HKAssetContentItem.SubItemContent item in info.subItemContents)
        {
            if (string.IsNullOrEmpty(item.bundleName))
            {
                continue;
            }

            string[] strList = item.bundleName.Split('.');
            // A sub-item name without a dot ends the method, so the sub items after it are not
            // processed.
            if (strList.Length <= 1)
            {
                return;
            }


            // Each branch calls LoadAll on the whole bundle, not just this sub item, so several
            // sub items of one type file the same assets again.
            if (item.assetBundleType == AssetBundleType.Prefab)
            {
                // load object
                UnityEngine.Object[] allItems = bu.LoadAll(typeof(GameObject));
                foreach (UnityEngine.Object asset in allItems)
                {
                    if (null == asset) { continue; }

                    // Remove then Add lets the most recently loaded bundle win when two bundles
                    // hold assets of the same name.
                    if (objectDic.ContainsKey(asset.name))
                    {
                        objectDic.Remove(asset.name);
                    }
                    objectDic.Add(asset.name, asset);
                }
            }


            else if (item.assetBundleType == AssetBundleType.PrefabScene)
            {
                // load object
                UnityEngine.Object[] allItems = bu.LoadAll(typeof(GameObject));
                foreach (UnityEngine.Object asset in allItems)
                {
                    if (null == asset) { continue; }

                    if (objectDic.ContainsKey(asset.name))
                    {
                        objectDic.Remove(asset.name);
                    }
                    objectDic.Add(asset.name, asset);
                }


                // Only on the web player do scene bundles also supply configs, such as the UV
                // config ReturnInstanceObject reads.
                if (Application.platform == RuntimePlatform.WindowsWebPlayer)
                {
                    // load config
                    UnityEngine.Object[] itemList = bu.LoadAll(typeof(ScriptableObject));
                    foreach (UnityEngine.Object asset in itemList)
                    {
                        if (null == asset || null == asset as ScriptableObject) { continue; }

                        if (configDic.ContainsKey(asset.name))
                        {
                            configDic.Remove(asset.name);
                        }
                        configDic.Add(asset.name, asset as ScriptableObject);
                        HKDebug.Log("Add assetItem to list = " + asset.name + ",,,," + asset);
                    }
                }




            }




            else if (item.assetBundleType == AssetBundleType.Asset)
            {
                // load config
                UnityEngine.Object[] itemList = bu.LoadAll(typeof(ScriptableObject));
                foreach (UnityEngine.Object asset in itemList)
                {
                    if (null == asset || null == asset as ScriptableObject) { continue; }

                    if (configDic.ContainsKey(asset.name))
                    {
                        configDic.Remove(asset.name);
                    }
                    configDic.Add(asset.name, asset as ScriptableObject);
                    HKDebug.Log("Add assetItem to list = " + asset.name + ",,,," + asset);
                }
            }

            else if (item.assetBundleType == AssetBundleType.Script)
            {
                UnityEngine.Object[] itemList = bu.LoadAll(typeof(TextAsset));
                if (itemList.Length > 0)
                {
                    // Only the first TextAsset is kept; a later Script sub item overwrites it.
                    this.hotFixTextAsset = itemList[0] as TextAsset;
                }
            }
            else if (item.assetBundleType == AssetBundleType.Texture)
            {
                // load texture
                UnityEngine.Object[] itemList = bu.LoadAll();
                foreach (UnityEngine.Object asset in itemList)
                {
                    if (null == asset) { continue; }

                    if (objectDic.ContainsKey(asset.name))
                    {
                        objectDic.Remove(asset.name);
                    }
                    objectDic.Add(asset.name, asset);
                }
            }
            else if (item.assetBundleType == AssetBundleType.Controller && _bundleType == AssetBundleType.Controller)
            {
                // load controller
                UnityEngine.Object[] itemList = bu.LoadAll(typeof(RuntimeAnimatorController));
                // Reached only when the request itself was for a controller, so other requests do
                // not fill objectControllerDic.
                foreach (UnityEngine.Object asset in itemList)
                {
                    if (null == asset) { continue; }

                    if (objectControllerDic.ContainsKey(asset.name))
                    {
                        objectControllerDic.Remove(asset.name);
                    }
                    objectControllerDic.Add(asset.name, asset);
                }
            }
            else if (item.assetBundleType == AssetBundleType.Audio)
            {
                // load audio

                UnityEngine.Object[] itemList = bu.LoadAll(typeof(AudioClip));

                foreach (UnityEngine.Object asset in itemList)
                {
                    if (null == asset) { continue; }

                    if (objectDic.ContainsKey(asset.name))
                    {
                        objectDic.Remove(asset.name);
                    }
                    objectDic.Add(asset.name, asset);
                }
            }
            else if (item.assetBundleType == AssetBundleType.json)
            {
                // load json

                UnityEngine.Object[] itemList = bu.LoadAll();
                // LoadAll without a type, so any asset kind in the bundle is stored under its
                // name.
                foreach (UnityEngine.Object asset in itemList)
                {
                    if (null == asset) { continue; }
                    if (jsonItemMap.ContainsKey(asset.name))
                    {
                        jsonItemMap.Remove(asset.name);
                    }
                    jsonItemMap.Add(asset.name, asset);
                }
            }
        }


    }

    /// <summary>
    /// Loads only the named bundle, without parents, and registers only its ScriptableObjects
    /// whatever sub items it declares; a name with no bundle entry does nothing.
    /// </summary>
    public void LoadAssetBundleByOneAssetBundle(string _name)
    {
        string md5 = null;
        if (assetContentItemDic.TryGetValue(_name, out md5))
        {
            HKDebug.Log("有assetbundle信息 ，先加载assetBundle");
            tempUnloadAssetBundle.Clear();
            HKAssetContentItem info = null;

            if (!HKResCheckManager.assetBundleDic.TryGetValue(md5, out info))
            {
                return;
            }

            if (info == null)
            {
                return;
            }

            // load bundle
            string localPath = HKFileHelper.GetLocalPath() + "/" + info.kind + "/" + info.bundleName + "." + HKResCheckManager.outputLocalPathSuffix;
            HKDebug.Log("asset bundle load path = " + localPath);
            if (info.bundleName.Contains("monster_model"))
            {
                HKDebug.Log("");
            }

            AssetBundle bu = AssetBundle.CreateFromFile(localPath);
            if (null == bu)
            {
                HKDebug.Error("无法加载AssetBundle = " + localPath);
                return;
            }

            tempUnloadAssetBundle.Add(bu);

            // Unlike LoadAssetBundleByItemInfo, there is no check of sub-item types here.
            UnityEngine.Object[] itemList = bu.LoadAll(typeof(ScriptableObject));
            foreach (UnityEngine.Object item in itemList)
            {
                if (null == item || null == item as ScriptableObject) { continue; }

                if (configDic.ContainsKey(item.name))
                {
                    configDic.Remove(item.name);
                }
                configDic.Add(item.name, item as ScriptableObject);
                HKDebug.Log("Add assetItem to list = " + item.name + ",,,," + item);
            }


            // Runs after the configs are cached; the early returns above happen before any bundle
            // is opened, so nothing is left to unload then.
            UnloadAssetBundle();
        }

    }

    /// <summary>
    /// Unloads the bundles of the last request but leaves the list filled until the next load
    /// clears it.
    /// </summary>
    private void UnloadAssetBundle()
    {
        if (tempUnloadAssetBundle.Count > 0)
        {
            foreach (AssetBundle item in tempUnloadAssetBundle)
            {
                if (null != item)
                {
                    HKDebug.Log("unload asset bundle name = " + item);
                    item.Unload(false);
                }
            }
        }
    }

    /// <summary>
    /// Rebinds each renderer's first shared material to the shader Shader.Find returns for the same
    /// name. Because sharedMaterial is the material asset, every renderer using it changes too.
    /// </summary>
    public void RefreshShader(GameObject _go)
    {
        if (null == _go)
        {
            return;
        }

        MeshRenderer[] newList = _go.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer item in newList)
        {
            if (null != item && null != item.sharedMaterial)
            {
                string name = item.sharedMaterial.shader.name;

                // Shader.Find returns null for a name not found at run time, which would leave the
                // material without a shader.
                item.sharedMaterial.shader = Shader.Find(name);
            }
        }
    }

    /// <summary>
    /// Turns shadow receiving off on the object and its active children with SkinnedMeshRenderer;
    /// inactive children are not returned by GetComponentsInChildren by default.
    /// </summary>
    public void RemoveShadowReceives(GameObject _spriteGameObject)
    {
        if (null == _spriteGameObject)
        {
            return;
        }
        SkinnedMeshRenderer[] itemList = _spriteGameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer item in itemList)
        {
            if (null == item) { continue; }

            item.receiveShadows = false;
        }
    }
}
