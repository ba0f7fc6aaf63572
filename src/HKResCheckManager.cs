/*
 * Runs the startup resource check and update. It writes the configured version to a local marker,
 * then runs a chain of BestHTTP requests: the GM whitelist query, the device-model deny list and
 * the server type. After that it downloads a top-level version text, plus one compressed version
 * file per ResKind, to fill downloadList. Queued bundles are streamed one at a time into ".szw"
 * files and logged to a download list file. A coroutine then decompresses them per kind and
 * rebuilds the bundle-name-to-MD5 map. Progress reaches the caller only through PushState and the
 * handler given to StartResCheck, and InitRootPath must fill the URL and path fields before any
 * version or bundle download runs.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using Random = UnityEngine.Random;
using LitJson;
using System.Text;
using BestHTTP;

/// <summary>
/// 资源校验的管理器
/// </summary>
public class HKResCheckManager : HKSingletonMonoBehaviour<HKResCheckManager>
{
    /// <summary>
    /// Completion callback passed to DownloadAndDecompress; the callers here only use it to log.
    /// </summary>
    public delegate void DownloadAndDecompressFinshHandle();

    /// <summary>
    /// Receives each stage, a progress fraction from 0 to 1 and a display text; PushState forwards
    /// every update to the handler stored in resheckStateEvent.
    /// </summary>
    public delegate void ResCheckStateHandle(ResCheckStage _updateType, float _progress, string _info);

    /// <summary>
    /// 需要下载文件的总大小
    /// </summary>
    public long downloadAllSize;
    /// <summary>
    /// 当前已经下载的大小
    /// </summary>
    public long currentDownloadSize;
    /// <summary>
    /// 服务器当前状态
    /// </summary>
    public static string IsHasNewVersionStr = string.Empty;

    /// <summary>
    /// 下载的跟路径
    /// </summary>
    public static string downLoadRootPath = "http://203.0.113.10:8080/android";

    /// <summary>
    /// 设置资源下载的版本文件名称
    /// </summary>
    public static string downloadResVerswionFileName = "NetCheck.txt";
    /// <summary>
    /// 描述文件的文件名
    /// </summary>
    public static string NetCheckDownListName = "/NetCheckDownList.txt";
    /// <summary>
    /// 多线程文件
    /// </summary>
    public static string NetCheckTheardDownListName = "/NetChecTheardkDownList.txt";

    /// <summary>
    /// 资源更新公告的文件名
    /// </summary>
    public static string downloadNetNoticeFileName = "UpdateLog.txt";
    /// <summary>
    /// 服务器返回类型txt
    /// </summary>
    public static string downloadServerTypeFileName = "ServerType.txt";

    /// <summary>
    /// 服务器列表
    /// </summary>
    public static string downloadServerType = string.Empty;

    /// <summary>
    /// 是否为白名单用户  0:非白名单  1:为白名单
    /// </summary>
    public static int whiteManNo = 0;

    #region 时间的定义设置根据需求进行调整
    public static int bigtimeout = 20;
    /// <summary>
    /// Seconds; becomes the whole-request Timeout of the server type, top-level version, per-kind
    /// version and bundle requests.
    /// </summary>
    public static int timeout = 10;
    public static int smalltimeout = 10;
    /// <summary>
    /// Seconds; whole-request Timeout for the model deny-list and whitelist requests.
    /// </summary>
    public static int leastimeout = 10;
    /// <summary>
    /// Seconds; connect timeout for the per-kind version file and bundle requests.
    /// </summary>
    public static int connecttime = 10;
    public static int retryNumber = 3;
    #endregion

    /// <summary>
    /// Local name of each kind's version file; the server copy is fetched as "HKVersion." +
    /// downloadSuffix, i.e. "HKVersion.assetBundle.compress".
    /// </summary>
    public static string versionFileName = "HKVersion.assetBundle";
    public static string compressSuffix = ".compress";
    /// <summary>
    /// Appended after "bundleName." to form a bundle's server URL.
    /// </summary>
    public static string downloadSuffix = "assetBundle.compress";
    /// <summary>
    /// Appended after "bundleName." to form a bundle's local path; ".szw" is added to that path
    /// while the file is still compressed.
    /// </summary>
    public static string outputLocalPathSuffix = "assetBundle";
    /// <summary>
    /// MD5 to item map filled by RebuildMapKeyPrefabNameValueAssetBundleInfo; it only adds missing
    /// keys, so the first item seen for an MD5 is kept.
    /// </summary>
    public static Dictionary<string, HKAssetContentItem> assetBundleDic = new Dictionary<string, HKAssetContentItem>();

    // 本地路径
    public Dictionary<ResKind, string> localPaths = new Dictionary<ResKind, string>();
    // 资源服路径
    public Dictionary<ResKind, string> serverResPath = new Dictionary<ResKind, string>();

    /// <summary>
    /// Builds the version-specific platform folder. For example, a config version "v1" gives
    /// "v1/android" on Android, the Windows editor and any other platform, and "v1/ios" on iPhone
    /// or the macOS editor.
    /// </summary>
    public static string DownloadRootPath
    {
        get
        {
            StringBuilder downloadRootPath = new StringBuilder(AssetServerConfig.AssetServerConfigVersion);
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
            {
                downloadRootPath = downloadRootPath.Append("/android");
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
            {
                downloadRootPath = downloadRootPath.Append("/ios");
            }
            else
            {
                downloadRootPath = downloadRootPath.Append("/android");
            }
            return downloadRootPath.ToString();
        }
    }

    /// <summary>
    /// Whitelisted users (whiteManNo not 0) get "WhiteMan/" appended to the server root. The value
    /// is re-read on every access, so URLs built after UserValidate follow its result and URLs
    /// built earlier do not.
    /// </summary>
    public static string SytelixResServerRoot
    {
        get
        {
            if (HKResCheckManager.whiteManNo != 0)
            {
                StringBuilder downloadRootPath = new StringBuilder(AssetServerConfig.AssetServerRoot);
                return downloadRootPath.Append("WhiteMan/").ToString();
            }
            else
            {
                return AssetServerConfig.AssetServerRoot;
            }
        }
    }



    /// <summary>
    /// The query ends with "serverType=", so a caller must append the server type value.
    /// </summary>
    public static string ServerListUrl
    {
        get
        {
            StringBuilder serverListUrl = new StringBuilder(AssetServerConfig.GMServerRoot);
            serverListUrl = serverListUrl.Append("web/GetServerListByPlatformId.action?serverType=");
            return serverListUrl.ToString();
        }
    }

    /// <summary>
    /// GM服务器根节点 白名单验证
    /// GMServerRoot/web/ResponseIpTypeServlet.action;
    /// </summary>
    public static string sytelixResGMServerWhiteManReturn
    {
        get
        {
            StringBuilder sytelixResGMServerWhiteManReturn = new StringBuilder(AssetServerConfig.GMServerRoot);
            sytelixResGMServerWhiteManReturn = sytelixResGMServerWhiteManReturn.Append("web/ResponseIpTypeServlet.action");
            return sytelixResGMServerWhiteManReturn.ToString();
        }
    }

    /// <summary>
    /// GM服务器根节点 返回资源更新公告
    /// GMServerRoot/web/ResponseMaintainNoticeServlet.action
    /// </summary>
    public static string sytelixResGMServerNoticeReturn
    {
        get
        {
            StringBuilder sytelixResGMServerNoticeReturn = new StringBuilder(AssetServerConfig.GMServerRoot);
            sytelixResGMServerNoticeReturn = sytelixResGMServerNoticeReturn.Append("web/ResponseMaintainNoticeServlet.action");
            return sytelixResGMServerNoticeReturn.ToString();
        }
    }

    /// <summary>
    /// 资源下载放置的的根目录
    /// </summary>
    public static string DownloadResVersionFileFolder
    {
        get
        {
            // Callers prefix this with SytelixResServerRoot, e.g. root + "v1/android/HKNetCheck/"
            // + "NetCheck.txt".
            StringBuilder returnVersionfolder = new StringBuilder(DownloadRootPath);
            returnVersionfolder.Append("/HKNetCheck/");
            return returnVersionfolder.ToString();
        }
    }

    /// <summary>
    /// Empty until InitRootPath runs, so DownLoadAssetByHttp only has a usable URL after
    /// ServerTypeBack has called it.
    /// </summary>
    public string downloadNetCheckUrl = string.Empty;
    /// <summary>
    /// Guards InitRootPath; a second run would call Add again on localPaths and serverResPath with
    /// keys they already hold, and Dictionary.Add throws on that.
    /// </summary>
    private bool IsInitPath = false;
    /// <summary>
    /// True while the slow-network dialog is open; the next successful bundle download closes it.
    /// </summary>
    private bool mDialogWindowIsShow = false;
    /// <summary>
    /// 检测更新状态的回调事件
    /// </summary>
    public ResCheckStateHandle resheckStateEvent;

    /// <summary>
    /// Queue of bundles still to fetch. CompareRes appends to it, ReadyDownListCompare and
    /// DownLoadListCheack remove from it, and each finished download removes its head.
    /// </summary>
    public List<HKAssetContentItem> downloadList = new List<HKAssetContentItem>();
    /// <summary>
    /// Every ResKind in enum order; DownloadVersionFile walks it by index to fetch one version file
    /// per kind.
    /// </summary>
    public List<ResKind> versionDownloadList = new List<ResKind>();
    public Dictionary<string, int> retryList = new Dictionary<string, int>();
    /// <summary>
    /// Keyed by MD5 with bytes done as value, so its count is the number of distinct MD5s queued;
    /// downloading stops once abDownloadSuccessDic reaches that count.
    /// </summary>
    public Dictionary<string, int> tempeDownloadPrgressDic = new Dictionary<string, int>();
    /// <summary>
    /// MD5s of finished bundles; two queued items sharing an MD5 count once in both dictionaries.
    /// </summary>
    public Dictionary<string, int> abDownloadSuccessDic = new Dictionary<string, int>();
    public Dictionary<string, int> abDownloadFailDic = new Dictionary<string, int>();
    public Dictionary<ResKind, bool> resKindVersionFileDownloadResult = new Dictionary<ResKind, bool>();
    /// <summary>
    /// Keyed by the local bundle path without ".szw". DecompressAllAssetBundle looks each ".szw"
    /// file up here, and only registered files whose size matches get decompressed. ServerTypeBack
    /// does not clear it, so entries from earlier runs remain.
    /// </summary>
    public Dictionary<string, HKAssetContentItem> assetBundleCompressDataDic = new Dictionary<string, HKAssetContentItem>();
    /// <summary>
    /// Second field of the server type text; forced to 0 in either editor.
    /// </summary>
    public static int netLoginType = 0;

    /// <summary>
    /// 开始资源检测
    /// </summary>
    public void StartResCheck(ResCheckStateHandle _resCheckStateEvent)
    {
        // A null argument keeps whatever handler was stored before.
        if (_resCheckStateEvent != null)
        {
            resheckStateEvent = _resCheckStateEvent;
        }

        // Runs synchronously; everything after it is driven by request callbacks.
        VersionValidate();

        // Chain: whitelist request, then ModelValidate, then Init, then the server type request,
        // then ServerTypeBack, which starts the version downloads.
        UserValidate(ModelValidate, Init);
    }


    #region 服务器拉取
    private void GetServerTypeByInternet(Action maction)
    {
        // Built at call time from the whitelist-dependent root, so it reflects the UserValidate
        // result.
        downloadServerType = SytelixResServerRoot + DownloadResVersionFileFolder + downloadServerTypeFileName;
        var request = new HTTPRequest(new Uri(downloadServerType), (req, resp) =>
        {

            // On failure the no-network tip is shown and maction is not called, so the check chain
            // stops here.
            if (!CheackBestHttpState(req, resp))
            {
                HKSingletonMonoBehaviour<HKDefaultSceneResCheck>.GetInstance().ShowNoNetTips();
                HKDebug.Log("ServerType获取失败！error is " + req.State + " url is " + downloadServerType);
                return;
            }
            else
            {
                if (!string.IsNullOrEmpty(resp.DataAsText))
                {
                    // Expected form "type#loginType"; for example "A#1" sets ServerTypeStr to "A"
                    // and netLoginType to 1, and any fields after the second are ignored.
                    if (resp.DataAsText.Contains("#"))
                    {
                        string[] tempeServerType = resp.DataAsText.Split(new char[] { '#' });
                        if (tempeServerType.Length >= 2)
                        {
                            HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ServerTypeStr = tempeServerType[0];
                             netLoginType = int.Parse(tempeServerType[1]);

                            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                            {
                                netLoginType = 0;
                            }
                        }
                       
                    }
                    else
                    { 
                        // Without '#' the whole text becomes the server type and netLoginType
                        // keeps its previous value.
                        HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ServerTypeStr = resp.DataAsText;
                    }

                }
                else
                {
                    HKDebug.Error("txt config server type is null", "HKDEBUG");
                }
               
            }
            // Also reached when the body is empty, so the chain continues with the old server
            // type.
            maction();

        });

        request.Timeout = TimeSpan.FromSeconds(timeout);
        request.DisableCache = true;
        request.Send();
    }
    #endregion


    /// <summary>
    /// Only the presence of the marker counts; its content is not read.
    /// </summary>
    bool IsOpenDownloadScene()
    {
        bool isOpen = false;
        string mDescompressbySelfVersionPath = HKFileHelper.GetLocalPath() + "/IsOpenDownloadScene.szw";
        if (File.Exists(mDescompressbySelfVersionPath))
        {
            isOpen =true;
        }
        return isOpen;
    }

    /// <summary>
    /// When the nine-download option is on and the scene marker has not been written yet, removes
    /// every Scene-kind item from downloadList and records whether any were removed. The loop runs
    /// backwards so that removing an item does not shift entries it has not visited yet.
    /// </summary>
    public void DownLoadListCheack()
    {
        if (HKSingletonMonoBehaviour<HKDefaultSceneResCheck>.GetInstance().isOpenNineDownload &&!IsOpenDownloadScene())
        {
            bool deletescene=false;
            for (int i = HKSingletonMonoBehaviour<HKResCheckManager>.GetInstance().downloadList.Count-1; i >=0; i--)
            {
                if (HKSingletonMonoBehaviour<HKResCheckManager>.GetInstance().downloadList[i].kind == ResKind.Scene)
                {
                    deletescene =true;
                    HKSingletonMonoBehaviour<HKResCheckManager>.GetInstance().downloadList.Remove(HKSingletonMonoBehaviour<HKResCheckManager>.GetInstance().downloadList[i]);
                }
            }
            // Writes "hasscene" + bool.ToString(), so one or more removed scenes give
            // "hassceneTrue" and none gives "hassceneFalse"; the validate methods compare against
            // that exact text.
            WriteSceneAssetBundleDownloadValidate("/SceneAssetBundleDownloadValidate.szw","hasscene"+deletescene.ToString());
        }
    }

    /// <summary>
    /// Reads the marker written by DownLoadListCheack. If scenes were held back, it shows a dialog,
    /// and confirming writes the IsOpenDownloadScene marker and starts a new check; otherwise it
    /// writes the marker and broadcasts an event.
    /// </summary>
    public void SceneAssetBundleDownloadValidate()
    {
        if (HKSingletonMonoBehaviour<HKDefaultSceneResCheck>.GetInstance().isOpenNineDownload)
        {
            string mDescompressbySelfVersionPath = HKFileHelper.GetLocalPath() + "/SceneAssetBundleDownloadValidate.szw";
            if (File.Exists(mDescompressbySelfVersionPath))
            {
                // Exact string comparison against the raw file content, so any extra characters
                // read from the file make it fall to the else branch.
                if (ReadStartVersionFileByIO(mDescompressbySelfVersionPath) == "hassceneTrue")
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel,true);
                    HKToolsUtil.GaeaStageEvent("Download-MainCity-Start");
                    HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openoOneButtonDialogWindow((i) =>
                    {
                        // The marker is written before Init, so DownLoadListCheack no longer
                        // filters Scene items and the new run queues them.
                        WriteSceneAssetBundleDownloadValidate("/IsOpenDownloadScene.szw", "opendownloadscene");
                        HKToolsUtil.GaeaStageEvent("Download_MainCity_Process");
                        HKSingletonMonoBehaviour<HKDefaultScene_ResCheck>.GetInstance().Init();
                    }, "恭喜您,现在可以更新新的关卡了！");

                }
                else
                {
                    WriteSceneAssetBundleDownloadValidate("/IsOpenDownloadScene.szw", "opendownloadscene");
                    HKEventSystem.getInstance().broadcastEvent(1089, true);
                }
            }
        }

    }

    /// <summary>
    /// Same flow as the parameterless overload but with no dialog: it starts the new check
    /// immediately and, on Android or the Windows editor, also sends the reward request. The force
    /// parameter is not read.
    /// </summary>
    public void SceneAssetBundleDownloadValidate(bool force)
    {        
        if (HKSingletonMonoBehaviour<HKDefaultSceneResCheck>.GetInstance().isOpenNineDownload)
        {
            string mDescompressbySelfVersionPath = HKFileHelper.GetLocalPath() + "/SceneAssetBundleDownloadValidate.szw";
            if (File.Exists(mDescompressbySelfVersionPath))
            {
                if (ReadStartVersionFileByIO(mDescompressbySelfVersionPath) == "hassceneTrue")
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
                    HKToolsUtil.GaeaStageEvent("Download-MainCity-Start");
                    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
                    {
                        HKRequestManager.getInstance().ReqGetActivityReward(500000);
                    }
                    WriteSceneAssetBundleDownloadValidate("/IsOpenDownloadScene.szw", "opendownloadscene");
                    HKToolsUtil.GaeaStageEvent("Download_MainCity_Process");
                    HKSingletonMonoBehaviour<HKDefaultScene_ResCheck>.GetInstance().Init();
                }
                else
                {
                    WriteSceneAssetBundleDownloadValidate("/IsOpenDownloadScene.szw", "opendownloadscene");
                    HKEventSystem.getInstance().broadcastEvent(1089,true);
                }
            }

        }
    }

    /// <summary>
    /// Sends the same reward request once the scene marker exists, on Android or the Windows editor
    /// only.
    /// </summary>
    public void DownloadSendAdvance()
    {
        if (HKSingletonMonoBehaviour<HKDefaultSceneResCheck>.GetInstance().isOpenNineDownload)
        {
            string mDescompressbySelfVersionPath = HKFileHelper.GetLocalPath() + "/IsOpenDownloadScene.szw";
            if (File.Exists(mDescompressbySelfVersionPath))
            {
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
                {
                    HKRequestManager.getInstance().ReqGetActivityReward(500000);
                }
            }
        }
    }

    /// <summary>
    /// Same test as IsOpenDownloadScene: true exactly when the scene marker file exists.
    /// </summary>
    public bool IsSceneDownloadSuck()
    {
        bool isDown = false;
        string mDescompressbySelfVersionPath = HKFileHelper.GetLocalPath() + "/IsOpenDownloadScene.szw";
        if (File.Exists(mDescompressbySelfVersionPath))
        {
            isDown = true;
        }
        return isDown;
    }

    /// <summary>
    /// File.WriteAllBytes replaces the whole content, so the file afterwards holds only statestr
    /// encoded with Encoding.Default.
    /// </summary>
    public void WriteSceneAssetBundleDownloadValidate(string path, string statestr)
    {
        string mWriteVersionPath = HKFileHelper.GetLocalPath() + path;
        if (!File.Exists(mWriteVersionPath))
        {
            using (File.Create(mWriteVersionPath)) { }
        }
        string content = statestr;
        byte[] bytes = Encoding.Default.GetBytes(content);
        File.WriteAllBytes(mWriteVersionPath, bytes);
    }

    /// <summary>
    /// 版本验证
    /// </summary>
    public void VersionValidate()
    {
        // Creates or refreshes DesCompressBySelf.szw so that it holds the current config version;
        // the file is left alone when its content already matches.
        string mWriteVersionPath = HKFileHelper.GetLocalPath() + "/DesCompressBySelf.szw";
        if (File.Exists(mWriteVersionPath))
        {
            if (ReadStartVersionFileByIO(mWriteVersionPath) != AssetServerConfig.AssetServerConfigVersion)
            {
                string content = AssetServerConfig.AssetServerConfigVersion;
                byte[] bytes = Encoding.Default.GetBytes(content);
                File.WriteAllBytes(mWriteVersionPath, bytes);
            }
        }
        else
        {
            string content = AssetServerConfig.AssetServerConfigVersion;
            byte[] bytes = Encoding.Default.GetBytes(content);
            File.WriteAllBytes(mWriteVersionPath, bytes);
        }

        // First progress step, 0.1 of the overall bar.
        PushState(ResCheckStage.VersionValidate, 0.1f, "版本验证...");
    }

    /// <summary>
    /// Reads the whole file into one buffer sized to the file length and decodes it as UTF-8; the
    /// loop ends when Read returns 0, which after a full read is the second call.
    /// </summary>
    string ReadStartVersionFileByIO(string mVersionPath)
    {
        using (var fs = new FileStream(mVersionPath, FileMode.Open))
        {
            //创建实用可变字符串
            var strbuilder = new StringBuilder();
            //创建缓冲区域
            byte[] source = new byte[fs.Length];
            //声明一个UTF8编码
            UTF8Encoding u8 = new UTF8Encoding(true);
            //循环读取文件的每行内容
            while (fs.Read(source, 0, source.Length) > 0)
            {
                strbuilder.Append(u8.GetString(source));//读取每行添加到可变字符串
            }
            fs.Close();
            return strbuilder.ToString();
        }

    }


    /// <summary>
    /// For each ResKind directory that exists, deletes its files and, recursively, its
    /// subdirectories, but keeps the kind directory itself.
    /// </summary>
    private void DeleteOldAssetBundleDirectory()
    {
        List<ResKind> kinds = new List<ResKind>();
        foreach (ResKind value in Enum.GetValues(typeof(ResKind)))
        {
            kinds.Add(value);
        }

        for (int i = 0; i < kinds.Count; i++)
        {
            if (!Directory.Exists(HKFileHelper.GetLocalPath() + "/" + kinds[i].ToString()))
            {
                continue;
            }
            var oldFileInfo = new DirectoryInfo(HKFileHelper.GetLocalPath() + "/" + kinds[i].ToString());
            if (oldFileInfo == null)
            {
                continue;
            }
            FileInfo[] fis = oldFileInfo.GetFiles();
            for (int j = 0; j < fis.Length; j++)
            {
                fis[j].Delete();
            }
            DirectoryInfo[] dias = oldFileInfo.GetDirectories();
            for (int n = 0; n < dias.Length; n++)
            {
                dias[n].Delete(true);
            }
        }
    }

    string UnableModelsURL = string.Empty;
    string unbleModels = "UnableModels.txt";
    /// <summary>
    /// 机型验证
    /// </summary>
    private void ModelValidate(Action ModelValidateBack)
    {
        // Built when the request is made, so it uses the whitelist-dependent root.
        UnableModelsURL = SytelixResServerRoot + DownloadResVersionFileFolder + unbleModels;
        var request = new HTTPRequest(new Uri(UnableModelsURL), (req, resp) =>
        {
            // A failed request does not block startup; the chain simply continues.
            if (!CheackBestHttpState(req, resp))
            {
                ModelValidateBack();
            }
            else
            {
                // 数组里面 是不能下载的机型
                string[] inableArray = resp.DataAsText.Split(new char[] { '#' });
                List<string> inableList = new List<string>(inableArray);
                if (inableList.Contains(HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().IOSSpecificModelsStr))
                {
                    // The chain stops here; the only action left is the dialog's quit button.
                    HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openoOneButtonDialogWindow((i) =>
                    {
                        Application.Quit();
                    }, "机器设备性能不足以支撑游戏运行，请您选择退出游戏！");

                    HKDebug.Log("机器设备性能不足以支撑游戏运行,游戏退出");
                }
                else
                {
                    ModelValidateBack();
                }
            }
        });
        request.Timeout = TimeSpan.FromSeconds(leastimeout);
        request.DisableCache = true;
        request.Send();
        // Pushed right after Send, before the response; because UserValidate calls this from its
        // callback, the 0.3 step always follows the 0.2 step.
        PushState(ResCheckStage.ModelValidate, 0.3f, "机型验证...");
    }
    /// <summary>
    /// 用户验证
    /// </summary>
    private void UserValidate(Action<Action> UserValidateBack, Action ActionBack)
    {
        // UserValidateBack is ModelValidate and ActionBack is Init, so this answer gates the rest
        // of the check.
        var request = new HTTPRequest(new Uri(sytelixResGMServerWhiteManReturn), (req, resp) =>
        {
            if (!CheackBestHttpState(req, resp))
            {
                // A failed request treats the user as not whitelisted and carries on.
                whiteManNo = 0;
                UserValidateBack(ActionBack);
            }
            else
            {
                // The body must be an integer; for example "1" sets whiteManNo to 1, which makes
                // SytelixResServerRoot append "WhiteMan/". Unparsable text leaves it at 0.
                if (!Int32.TryParse(resp.DataAsText, out whiteManNo))
                {
                    whiteManNo = 0;
                    HKDebug.Error("白名单用户类型获取失败", "HKDEBUG");
                }
                UserValidateBack(ActionBack);
            }
        });
        request.Timeout = TimeSpan.FromSeconds(leastimeout);
        request.DisableCache = true;
        request.Send();
        // Uses the ModelValidate stage with 0.2, the same stage ModelValidate pushes later with
        // 0.3.
        PushState(ResCheckStage.ModelValidate, 0.2f, "用户验证...");
    }


    /// <summary>
    /// 解析配置表
    /// </summary>
    private void Init()
    {
        GetServerTypeByInternet(ServerTypeBack);
    }
    /// <summary>
    /// Resets the per-run queues and counters and rebuilds the kind list, then starts the top-level
    /// version download; InitRootPath must run first because that download reads
    /// downloadNetCheckUrl.
    /// </summary>
    private void ServerTypeBack()
    {
        InitRootPath();
        // 清除下载列表
        downloadList.Clear();
        currentDownloadSize = 0;
        // 清除状态字典
        tempeDownloadPrgressDic.Clear();
        abDownloadSuccessDic.Clear();
        // 版本文件状态字典
        resKindVersionFileDownloadResult.Clear();
        // 下载版本列表
        versionDownloadList.Clear();
        // 重试次数清除
        retryList.Clear();
        // The Contains check keeps each value once even if the enum has several names for one
        // value.
        foreach (ResKind type in Enum.GetValues(typeof(ResKind)))
        {
            if (!versionDownloadList.Contains(type))
            {
                versionDownloadList.Add(type);
            }
        }
        PushState(ResCheckStage.Ready, 0.4f, "准备更新正在检测网络环境...");
        //开始进行网络下载资源对象
        DownLoadAssetByHttp();
    }




    /// <summary>
    /// 得到服务器上所有的文件的总大小
    /// </summary>
    void GetDownloadSize()
    {
        // Sums downloadSize over the queue, skipping null entries; the result drives the
        // free-space check and the progress text.
        downloadAllSize = 0;
        foreach (HKAssetContentItem contentItem in downloadList)
        {
            if (contentItem == null)
            {
                continue;
            }
            downloadAllSize += contentItem.downloadSize;
        }
        HKDebug.Log("需要下载的总大小为 = " + downloadAllSize);
    }


    /// <summary>
    /// Scales the size by 0.92, truncates it to a whole number, then formats it. For example,
    /// 2,000,000 becomes 1,840,000 and shows as "1.75 M", and 1000 becomes 920 and shows as "920.00
    /// Byte".
    /// </summary>
    public string CountSize(long Size)
    {
        string strSize = string.Empty;
        long counter = 0; ;
        counter = (long)(Size*0.92f);
        if (counter < 1024)
        {
            strSize = counter.ToString("F2") + " Byte";
        }
        else if (counter >= 1024 && counter < 1048576)
        {
            strSize = (counter / 1024.0).ToString("F2") + " K";
        }
        else if (counter >= 0x100000L && counter < 0x40000000L)
        {
            strSize = (counter / 1024.0 / 1024.0).ToString("F2") + " M";
        }
        else if (counter >= 0x40000000L)
        {
            strSize = (counter / 1024.0 / 1024.0 / 1024.0).ToString("F2") + " G";
        }
        return strSize;
    }


    /// <summary>
    /// 检查现在是否还是不联网的状态
    /// </summary>
    /// <param name="isYes">If set to <c>true</c> is yes.</param>
    /// <param name="param">Parameter.</param>
    private void IsUpdateCallback(bool isYes, object param)
    {
        // isYes starts the update; any other answer quits the application.
        if (isYes)
        {
            UpdateCallbackIsYes();
        }
        else
        {
            HKDebug.Log("游戏因无网络而退出");
            Application.Quit();
        }
    }

    /// <summary>
    /// With items queued it starts the sequential download; with an empty queue it rebuilds the
    /// bundle map if a network is reachable, and otherwise shows the no-network tip.
    /// </summary>
    private void UpdateCallbackIsYes()
    {
        if (downloadList.Count > 0)
        {
            //开始下载进程
            DownloadAndDecompress(delegate
            {
                HKDebug.Log("All AssetBundle download finish....");
            });
        }
        else
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                RebuildAllAssetBundleInfo();
            }
            else
            {
                HKSingletonMonoBehaviour<HKDefaultSceneResCheck>.GetInstance().ShowNoNetTips();
            }
        }
    }

    private void DownLoadAssetByHttp()
    {
        // A failure here only shows the no-network tip; the check does not continue.
        var request = new HTTPRequest(new Uri(downloadNetCheckUrl), (req, resp) =>
        {
            if (!CheackBestHttpState(req, resp))
            {
                HKDebug.Log("大版本文件访问失败，错误码：" + req.State);
                HKSingletonMonoBehaviour<HKDefaultSceneResCheck>.GetInstance().ShowNoNetTips();
            }
            else
            {
                BigVersionDownload(resp);
            }
        });

        request.Timeout = TimeSpan.FromSeconds(timeout);
        request.DisableCache = true;
        request.Send();
    }

    /// <summary>
    /// The text has the form "kind|num#kind|num...$message#flag[#url]", for example
    /// "UI|3#Scene|2$msg#true". A flag of "true" shows the message and quits on confirm, and first
    /// opens the store page when the channel matches and a third field exists. Any other flag
    /// continues with the version comparison.
    /// </summary>
    void BigVersionDownload(BestHTTP.HTTPResponse resp)
    {
        HKDebug.Log("大版本文件访问成功");

        PushState(ResCheckStage.VersionFileCompare, 0.5f, "资源更新检测中...");
        // Keeps the raw top-level version text in a static field.
        IsHasNewVersionStr = resp.DataAsText;


        string[] netarray = resp.DataAsText.Split(new char[] { '$' });
        string[] netarrytips = netarray[1].Split(new char[] { '#' });
        if (netarrytips[1] == "true")
        {
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openoOneButtonDialogWindow((i) =>
            {
                if (HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ChannelName.Equals(HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().AppstoreChannelStr) && netarrytips.Length == 3)
                {
                    HKDebug.Log("将要跳转到苹果资源的资源地址是:" + netarrytips[2]);
                    HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().Go2AppPageInAppStore(netarrytips[2]);
                }
                Application.Quit();
            }, netarrytips[0]);
            return;
        }

        // Runs before the per-kind downloads, so a kind whose number rose has its local directory
        // recreated before CompareRes inspects it.
        CompareVersionFile(resp.DataAsText);

        // The callback's flag is true when downloadList is non-empty after every kind has been
        // processed.
        DownloadVersionFile(0, (_b) =>
        {
            if (_b)
            {
                // Drops items already downloaded in an earlier run, then holds back Scene items if
                // needed; either step can empty the queue.
                ReadyDownListCompare();
                DownLoadListCheack();
                if (downloadList.Count <= 0)
                {
                    // Nothing left to fetch, but ".szw" files from earlier runs are still
                    // decompressed.
                    StartCoroutine(DecompressAllAssetBundle());
                }
                else
                {
                    GetDownloadSize();
                    if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
                    {
                        long size = HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().GetFreeStorageByByte();
                        // -1 means the free space is unknown and the check is skipped. Otherwise
                        // 10 MiB of headroom is required, so a 50 MiB update needs more than 60
                        // MiB free.
                        if (size != -1 && downloadAllSize + 10 * 1024 * 1024 > size)
                        {
                            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openoOneButtonDialogWindow((i) =>
                            {
                                HKDebug.Log("手机内存容量不足");
                                Application.Quit();
                            }, "手机内存容量不足,请您清理文件后继续游戏！");
                            return;
                        }
                    }

                    // On mobile data the user confirms the size first; on a local network the
                    // download starts at once. Neither dialog nor download happens when the
                    // network is unreachable.
                    if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
                    {
                        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(IsUpdateCallback, "本次启动需要更新，更新大小是" + CountSize(downloadAllSize),null,"退出","确定", NGUIText.Alignment.Center);
                    }
                    else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                    {
                        UpdateCallbackIsYes();
                    }
                }
            }
            else
            {
                // No item was queued; decompression runs only if a network is reachable.
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    DownLoadListCheack();
                    StartCoroutine(DecompressAllAssetBundle());
                }
                else
                {
                    HKSingletonMonoBehaviour<HKDefaultSceneResCheck>.GetInstance().ShowNoNetTips();
                }
            }
        });

    }

    /// <summary>
    /// Reads the download list file, which holds '~'-terminated JSON items appended by
    /// DownloadOneAssetBundleByDownloadItem. A queued item matching a logged one by trimmed,
    /// case-insensitive MD5 and by version number, whose ".szw" file still exists, is registered
    /// for decompression and taken out of the queue so it is not downloaded again.
    /// </summary>
    private void ReadyDownListCompare()
    {
        string mWriteVersionPath = HKFileHelper.GetLocalPath() + NetCheckDownListName;
        if (!File.Exists(mWriteVersionPath))
        {
            // An empty file is created so the read below finds nothing and removes no item.
            using (File.Create(mWriteVersionPath))
            { }
            HKDebug.Log("Create New Json File");
        }
        using (var fs = new FileStream(mWriteVersionPath, FileMode.Open))
        {
            //创建实用可变字符串
            var strbuilder = new StringBuilder();
            //创建缓冲区域
            byte[] source = new byte[fs.Length];
            //声明一个UTF8编码
            UTF8Encoding u8 = new UTF8Encoding(true);
            //循环读取文件的每行内容
            while (fs.Read(source, 0, source.Length) > 0)
            {
                strbuilder.Append(u8.GetString(source));//读取每行添加到可变字符串
            }
            fs.Close();
            string content = strbuilder.ToString();
            string[] contentDownList = content.Split(new char[] { '~' });
            // Length - 1 skips the text after the final '~'; "{a}~{b}~" splits into three parts
            // and two items are parsed.
            for (int i = 0; i < contentDownList.Length - 1; i++)
            {
                HKAssetContentItem item = JsonMapper.ToObject<HKAssetContentItem>(contentDownList[i]);
                for (int j = 0; j < downloadList.Count; j++)
                {
                    if ((item.MD5.Trim().ToUpper() == downloadList[j].MD5.Trim().ToUpper()) && item.versoinNum == downloadList[j].versoinNum)
                    {

                        string assetBundleCompressDataDicStr = HKFileHelper.GetLocalPath() + "/" + downloadList[j].kind.ToString() + "/" + downloadList[j].bundleName + "." + HKResCheckManager.outputLocalPathSuffix;

                        // Without the compressed file on disk the item stays queued and is
                        // downloaded again.
                        if (!File.Exists(assetBundleCompressDataDicStr + ".szw"))
                            continue;

                        HKAssetContentItem HKAssetContentItemValue;
                        if (assetBundleCompressDataDic.TryGetValue(assetBundleCompressDataDicStr, out HKAssetContentItemValue))
                        {
                            HKAssetContentItemValue = downloadList[j];
                        }
                        else
                        {
                            HKAssetContentItem tempeHKAssetContentItem = new HKAssetContentItem();
                            tempeHKAssetContentItem = downloadList[j];
                            assetBundleCompressDataDic.Add(assetBundleCompressDataDicStr, tempeHKAssetContentItem);
                        }
                        downloadList.Remove(downloadList[j]);


                    }
                }
            }

        }
    }

    /// <summary>
    /// 初始化所有下载路径
    /// </summary>
    private void InitRootPath()
    {
        // Runs only once per instance, so all paths keep the whitelist state that was current at
        // the first call.
        if (IsInitPath)
        {
            return;
        }
        downloadNetCheckUrl = SytelixResServerRoot + DownloadResVersionFileFolder + downloadResVerswionFileName;
        downloadServerType = SytelixResServerRoot + DownloadResVersionFileFolder + downloadServerTypeFileName;
        foreach (ResKind value in Enum.GetValues(typeof(ResKind)))
        {
            // The second argument true is passed so the directory is set up as it is looked up;
            // the log call repeats the lookup with false.
            localPaths.Add(value, HKFileHelper.GetLocalDir(value.ToString(), true));

            HKDebug.Log("local path = " + HKFileHelper.GetLocalDir(value.ToString(), false));
        }
        // For example root + "v1/android", which makes serverResPath for UI root +
        // "v1/android/UI".
        downLoadRootPath = SytelixResServerRoot + DownloadRootPath;
        foreach (ResKind value in Enum.GetValues(typeof(ResKind)))
        {
            serverResPath.Add(value, downLoadRootPath + "/" + value.ToString());
        }

        IsInitPath = true;
    }

    /// <summary>
    /// 提示下载速度过慢
    /// </summary>
    private void ShowBadNetTips(string TransactioId)
    {
        // Set before opening so the next successful bundle callback knows to close this dialog.
        mDialogWindowIsShow = true;
        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(BadNetCallback, "网络环境下载速度<10kb/s，您要继续下载么？", TransactioId, "继续", "退出", NGUIText.Alignment.Center);
    }

    /// <summary>
    /// 由于环境不好的回调
    /// </summary>
    private void BadNetCallback(bool isYes, object param)
    {
        mDialogWindowIsShow = false;
        // A true answer quits; otherwise the head of downloadList, which was not removed after the
        // failure, is requested again from scratch.
        if (isYes)
        {
            HKDebug.Log("游戏因网络环境差而退出");
            Application.Quit();
            return;
        }
        DownloadOneAssetBundleByBestHttp();
    }

    /// <summary>
    /// 下载版本文件
    /// </summary>
    /// <param name="_downloadStartIndex">Download start index.</param>
    private void DownloadVersionFile(int _downloadStartIndex = 0, Action<bool> _downloadFinishEvent = null)
    {
        ResKind _kind = versionDownloadList[_downloadStartIndex];
        string downloadPath = null;
        serverResPath.TryGetValue(_kind, out downloadPath);
        // For example serverResPath UI = root + "v1/android/UI" gives
        // ".../UI/HKVersion.assetBundle.compress".
        downloadPath = downloadPath + "/HKVersion." + downloadSuffix;

        var request = new HTTPRequest(new Uri(downloadPath), (req, resp) =>
        {
            if (!CheackBestHttpState(req, resp))
            {
                // Only TimedOut stops the chain. ConnectionTimedOut, 404 and other failures skip
                // the kind and move on.
                if (req.State == HTTPRequestStates.TimedOut)
                {
                    HKSingletonMonoBehaviour<HKDefaultSceneResCheck>.GetInstance().ShowNoNetTips();

                }
                else
                {
                    HKDebug.Log("其他的失败情况继续进行下载 404可正常跳过下载 逻辑就是这样的");
                    _downloadStartIndex = _downloadStartIndex + 1;
                    if (_downloadStartIndex >= versionDownloadList.Count)
                    {
                        if (_downloadFinishEvent != null)
                        {
                            // Reports whether any kind queued bundles; the loop ends here when the
                            // last kind fails.
                            bool isDownload = downloadList.Count > 0;
                            _downloadFinishEvent(isDownload);
                        }
                        return;
                    }
                    DownloadVersionFile(_downloadStartIndex, _downloadFinishEvent);
                }
            }
            else
            {
                DownloadListManager(_kind, resp.Data, _downloadStartIndex, _downloadFinishEvent);

                HKDebug.Log("下载成功" + downloadPath);
            }
        })
        {

            DisableCache = true,
            ConnectTimeout = TimeSpan.FromSeconds(connecttime),
            Timeout = TimeSpan.FromSeconds(timeout),

        };
        request.Send();
    }

    /// <summary>
    /// 下载版本进度文件回调
    /// </summary>
    /// <param name="mKind">Kind.</param>
    /// <param name="mBytes">Bytes.</param>
    /// <param name="mDownloadStartIndex">Download start index.</param>
    /// <param name="mDownloadFinishEvent">Download finish event.</param>
    private void DownloadListManager(ResKind mKind, byte[] mBytes, int mDownloadStartIndex, Action<bool> mDownloadFinishEvent = null)
    {

        string tempeLocalPaths = HKFileHelper.GetLocalPath() + "/" + mKind.ToString() + "/";
        //本地文件路径

        Dictionary<string, int> oldVersionDic = new Dictionary<string, int>();
        Dictionary<string, string> oldMd5Dic = new Dictionary<string, string>();
        string localVersionPath = tempeLocalPaths + "/" + versionFileName;
        if (File.Exists(localVersionPath))
        {
            List<HKAssetContentItem> versionItemList = ReadVersionFileByIO(localVersionPath);
            for (int i = 0; i < versionItemList.Count; i++)
            {
                HKAssetContentItem kl = versionItemList[i];
                if (!oldVersionDic.ContainsKey(kl.guid))
                {
                    oldVersionDic.Add(kl.guid, kl.versoinNum);
                }

                if (!oldMd5Dic.ContainsKey(kl.guid))
                {
                    oldMd5Dic.Add(kl.guid, kl.MD5);
                }
            }
        }
        else
        {
            HKDebug.Log("本地不存在版本文件");
        }
        // To directory
        string webResDirPath = tempeLocalPaths + "Temp/";

        if (!Directory.Exists(webResDirPath))
        {
            Directory.CreateDirectory(webResDirPath);
        }

        string tempVersionFilePath = webResDirPath + versionFileName;//HKVersion.assetBundle


        // The raw response is saved with ".szw"; decompress_File extracts into the Temp folder,
        // and the extracted version file is read from tempVersionFilePath.
        File.WriteAllBytes(tempVersionFilePath + ".szw", mBytes);

        // Folder including the trailing slash, e.g. ".../UI/Temp/".
        string outPutPath = tempVersionFilePath.Substring(0, tempVersionFilePath.LastIndexOf("/") + 1);
        int returnHead = 0;
        int result = lzip.decompress_File(tempVersionFilePath + ".szw", outPutPath, ref returnHead);
        // Only 1 is treated as success; otherwise the compressed copy is deleted and this kind
        // queues nothing.
        if (result == 1)
        {
            HKVersion mVersionInfo = ScriptableObject.CreateInstance<HKVersion>();
            var versionItemList = ReadVersionFileByIO(tempVersionFilePath);

            mVersionInfo.items = versionItemList;

            if (null != mVersionInfo)
            {
                CompareRes(mVersionInfo, mKind, oldMd5Dic, oldVersionDic);
            }

            HKDebug.LogBlue("Download version finish = " + mDownloadStartIndex + "kind = " + mKind);
        }
        else
        {
            File.Delete(tempVersionFilePath + ".szw");
        }

        // Advances whether or not decompression succeeded, so one bad kind does not stop the
        // others.
        mDownloadStartIndex = mDownloadStartIndex + 1;
        if (mDownloadStartIndex >= versionDownloadList.Count)
        {
            if (mDownloadFinishEvent != null)
            {
                bool isDownload = downloadList.Count > 0;
                mDownloadFinishEvent(isDownload);
            }
            HKDebug.Log("严重错误，为什么返回");
            return;
        }

        DownloadVersionFile(mDownloadStartIndex, mDownloadFinishEvent);
    }

    /// <summary>
    /// Parses the '~'-terminated JSON item format; the text after the final '~' is ignored, and an
    /// empty file yields an empty list.
    /// </summary>
    private List<HKAssetContentItem> ReadVersionFileByIO(string mVersionPath)
    {
        List<HKAssetContentItem> items = new List<HKAssetContentItem>();
        using (var fs = new FileStream(mVersionPath, FileMode.Open))
        {
            //创建实用可变字符串
            var strbuilder = new StringBuilder();
            //创建缓冲区域
            byte[] source = new byte[fs.Length];
            //声明一个UTF8编码
            UTF8Encoding u8 = new UTF8Encoding(true);
            //循环读取文件的每行内容
            while (fs.Read(source, 0, source.Length) > 0)
            {
                strbuilder.Append(u8.GetString(source));//读取每行添加到可变字符串
            }
            fs.Close();
            string content = strbuilder.ToString();
            string[] hkItemJsons = content.Split(new char[] { '~' });
            for (int i = 0; i < hkItemJsons.Length - 1; i++)
            {
                HKAssetContentItem item = JsonMapper.ToObject<HKAssetContentItem>(hkItemJsons[i]);
                items.Add(item);
            }
        }
        return items;
    }

    //比较两个版本文件，如果有新版添加文件则删除去旧版后重新下载文件
    private void CompareVersionFile(string _versionText)
    {
        if (string.IsNullOrEmpty(_versionText))
        {
            HKDebug.Log("网络版本信息为空，不需要进行对比");
            return;
        }

        string downloadVersionPath = HKFileHelper.GetLocalPath() + "/" + downloadResVerswionFileName;
        bool ishas = File.Exists(downloadVersionPath);

        // First run: the new text is saved and nothing is deleted.
        if (!ishas)
        {
            HKDebug.Log("本地版本文件获取失败");
            HKFileHelper.WriteTextToFile(_versionText, downloadVersionPath, true);
            return;
        }
        string localVersionText = HKFileHelper.ReadTextByFilePath(downloadVersionPath);
        // When the local text is empty or has no parsable kinds, the method returns early and the
        // local file is not replaced.
        if (string.IsNullOrEmpty(localVersionText))
        {
            HKDebug.Log("本地版本信息内容读取失败");
            return;
        }
        Dictionary<string, int> oldVersionItem = ParseVersionItem(localVersionText);
        if (oldVersionItem == null || oldVersionItem.Count <= 0)
        {
            return;
        }
        Dictionary<string, int> newVersionItem = ParseVersionItem(_versionText);
        if (newVersionItem == null || newVersionItem.Count <= 0)
        {
            return;
        }
        int oldIndex = -1;
        foreach (var keyValue in newVersionItem)
        {
            if (oldVersionItem.TryGetValue(keyValue.Key, out oldIndex))
            {
                if (keyValue.Value > oldIndex)
                {
                    string path = HKFileHelper.GetLocalDir(keyValue.Key, false);

                    HKFileHelper.DeleteDirInfo(path);
                    HKFileHelper.GetLocalDir(keyValue.Key, true);
                }
            }
        }
        // The stored text is replaced only after a full comparison.
        HKFileHelper.DeleteFile(downloadVersionPath);
        HKFileHelper.WriteTextToFile(_versionText, downloadVersionPath, true);
    }

    /// <summary>
    /// 解析版本内容信息
    /// </summary>
    /// <returns>The version item.</returns>
    /// <param name="_content">Content.</param>
    private Dictionary<string, int> ParseVersionItem(string _content)
    {
        if (string.IsNullOrEmpty(_content))
        {
            return null;
        }
        string[] allRows = _content.Split(new char[] { '$' });

        Dictionary<string, int> oldVersionItem = new Dictionary<string, int>();
        string[] items = allRows[0].Split(new char[] { '#' });
        foreach (string str in items)
        {
            string[] singles = str.Split(new char[] { '|' });
            if (singles.Length < 2)
            {
                continue;
            }
            string kind = null;
            int num = -1;
            kind = singles[0];
            if (Int32.TryParse(singles[1], out num))
            {
                oldVersionItem.Add(kind, num);
            }
        }
        return oldVersionItem;
    }
    /// <summary>
    /// 比较资源序列
    /// </summary>
    private void CompareRes(HKVersion _serverModel, ResKind _kind, Dictionary<string, string> _oldMd5Dic, Dictionary<string, int> _oldVersionItem)
    {
        List<HKAssetContentItem> localDownloadList = new List<HKAssetContentItem>();
        string localPath = null;

        localPaths.TryGetValue(_kind, out localPath);
        // No entry means InitRootPath has not filled this kind, so nothing is queued for it.
        if (string.IsNullOrEmpty(localPath))
        {
            HKDebug.Log("无法读取到本地文件，不能进行校验");
            return;
        }
        string localItemPath = localPath + "/" + versionFileName;
        HKDebug.Log("version file path = " + localItemPath);
        //本地是否存在老版本，如果存在老版本，对比宿主及内容大小，如果不存在下载所有版本
        if (File.Exists(localItemPath))
        {
            foreach (HKAssetContentItem assetContentItem in _serverModel.items)
            {
                if (assetContentItem == null)
                {
                    continue;
                }
                bool isNeedDownload = false;

                if (!IsBundlePathInsideKindDir(assetContentItem))
                {
                    HKDebug.Log("资源名称不合法，跳过下载: " + assetContentItem.bundleName);
                    continue;
                }

                string path = localPath + "/" + assetContentItem.bundleName + "." + outputLocalPathSuffix;
                //如果本地包中不存在内容
                if (!File.Exists(path))
                {
                    localDownloadList.Add(assetContentItem);
                    continue;
                }
                //本地的md5
                string oldMd5 = string.Empty;
                if (_oldMd5Dic.TryGetValue(assetContentItem.guid, out oldMd5))
                {
                    //如果bundle之前发生过变化
                    if (oldMd5.Trim().ToUpper() != assetContentItem.MD5.Trim().ToUpper())
                    {
                        isNeedDownload = true;
                    }
                }
                else
                {
                    isNeedDownload = true;
                }
                int oldVersionNum = 0;
                // The version number is compared only when the old file has an entry for this
                // guid.
                if (_oldVersionItem.TryGetValue(assetContentItem.guid, out oldVersionNum) && oldVersionNum != assetContentItem.versoinNum)
                {
                    isNeedDownload = true;
                }
                if (isNeedDownload)
                {
                    localDownloadList.Add(assetContentItem);
                }
            }
        }
        else
        {
            HKDebug.Log("没有旧的版本文件......" + _kind);

            foreach (HKAssetContentItem assetContentItem in _serverModel.items)
            {
                if (assetContentItem == null)
                {
                    continue;
                }

                if (!IsBundlePathInsideKindDir(assetContentItem))
                {
                    HKDebug.Log("资源名称不合法，跳过下载: " + assetContentItem.bundleName);
                    continue;
                }

                localDownloadList.Add(assetContentItem);
            }
        }

        // Appends to the shared queue, which collects entries from every kind; the logging loop
        // below prints the whole queue so far.
        downloadList.AddRange(localDownloadList.ToArray());
        HKDebug.Log("kind = [" + _kind + "]" + "    download count = " + localDownloadList.Count);
        foreach (HKAssetContentItem item in downloadList)
        {
            HKDebug.Log("download item = " + item.bundleName);
        }
    }

    /// <summary>
    /// 资源的本地路径是否位于其类型目录之内
    /// </summary>
    private bool IsBundlePathInsideKindDir(HKAssetContentItem item)
    {
        // Resolves both paths to absolute form and requires the bundle path to start with the kind
        // folder plus a separator; for example, a bundleName of "../Other/x" resolves outside the
        // folder and returns false.
        try
        {
            string kindDir = HKFileHelper.GetLocalPath() + "/" + item.kind.ToString();
            // The trailing separator stops a sibling such as ".../UI2/x" from passing as a prefix
            // match of ".../UI".
            string fullBase = Path.GetFullPath(kindDir).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(kindDir + "/" + item.bundleName + "." + outputLocalPathSuffix);
            return fullPath.StartsWith(fullBase, StringComparison.Ordinal);
        }
        catch (ArgumentException)
        {
            // Path.GetFullPath throws ArgumentException for invalid path characters; such names
            // are rejected.
            return false;
        }
    }

    /// <summary>
    /// 下载并且解压
    /// </summary>
    public void DownloadAndDecompress(DownloadAndDecompressFinshHandle _finishEvent)
    {

        // Seeds one progress entry per distinct MD5 with 0, which fixes the count that completion
        // is measured against.
        tempeDownloadPrgressDic.Clear();
        abDownloadSuccessDic.Clear();
        foreach (HKAssetContentItem item in downloadList)
        {

            if (!tempeDownloadPrgressDic.ContainsKey(item.MD5))
            {
                tempeDownloadPrgressDic.Add(item.MD5, 0);
            }
        }
        retryList.Clear();
        DownloadOneAssetBundleByBestHttp();
    }

    //检测并下载单个assetbudle
    public void DownloadOneAssetBundleByDownloadItem(HKAssetContentItem downloadItem, HTTPResponse resp)
    {
        HKDebug.Log("BestHTTP下载成功:" + downloadItem.bundleName);

        if (mDialogWindowIsShow)
        {
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().closeDialogWindow();
        }

        string assetBundleCompressDataDicStr = HKFileHelper.GetLocalPath() + "/" + downloadItem.kind.ToString() + "/" + downloadItem.bundleName + "." + outputLocalPathSuffix;

        HKAssetContentItem HKAssetContentItemValue;
        if (assetBundleCompressDataDic.TryGetValue(assetBundleCompressDataDicStr, out HKAssetContentItemValue))
        {
            HKAssetContentItemValue = downloadItem;
        }
        else
        {
            HKAssetContentItem tempeHKAssetContentItem = new HKAssetContentItem();
            tempeHKAssetContentItem = downloadItem;
            assetBundleCompressDataDic.Add(assetBundleCompressDataDicStr, tempeHKAssetContentItem);
        }
        tempeDownloadPrgressDic[downloadItem.MD5] = downloadItem.downloadSize;
        if (!abDownloadSuccessDic.ContainsKey(downloadItem.MD5))
        {
            abDownloadSuccessDic.Add(downloadItem.MD5, tempeDownloadPrgressDic[downloadItem.MD5]);
        }

        //下载完成一项删一项
        if (downloadList.Count > 0)
        {
            // Removes index 0 rather than searching for the item, which relies on downloads
            // running one at a time from the head.
            downloadList.RemoveAt(0);
        }
        // Only the fragments delivered with the finished response; earlier ones were already
        // appended by the streaming branch of the request callback.
        List<byte[]> allData = resp.GetStreamedFragments();
        using (var fs = new FileStream(assetBundleCompressDataDicStr + ".szw", FileMode.Append))
        {
            if (allData != null)
                foreach (byte[] data in allData)
                    fs.Write(data, 0, data.Length);
        }
        
        Debug.Log("Download finished!");
        string mWriteVersionPath = HKFileHelper.GetLocalPath() + NetCheckDownListName;
        if (!File.Exists(mWriteVersionPath))
        {
            using (File.Create(mWriteVersionPath))
            { }
            HKDebug.Log("Create New Json File");
        }
        using (var fs = new FileStream(mWriteVersionPath, FileMode.Open))
        {
            //创建实用可变字符串
            var strbuilder = new StringBuilder();
            //创建缓冲区域
            byte[] source = new byte[fs.Length];
            //声明一个UTF8编码
            UTF8Encoding u8 = new UTF8Encoding(true);
            //循环读取文件的每行内容
            while (fs.Read(source, 0, source.Length) > 0)
            {
                strbuilder.Append(u8.GetString(source));//读取每行添加到可变字符串
            }
            fs.Close();
            string content = strbuilder.ToString();
            content = content + JsonMapper.ToJson(downloadItem);
            content = content + "~";
            // FileMode.Create truncates, so the file is rewritten as the old content plus the new
            // entry.
            FileStream fw = new FileStream(mWriteVersionPath, FileMode.Create);
            byte[] bytes = Encoding.Default.GetBytes(content);

            fw.Write(bytes, 0, bytes.Length);
            fw.Flush();
            fw.Close();
            HKDebug.Log("ADD DES SUCK!!! ");
        }
    }

    /// <summary>
    /// Returns false for a finished response without success, and for Error, Aborted,
    /// ConnectionTimedOut and TimedOut. It returns true for a successful finish, Processing and
    /// every other state, the last after logging an error.
    /// </summary>
    public bool CheackBestHttpState(HTTPRequest req, HTTPResponse resp)
    {
        bool result = true;

        switch (req.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                if (resp.IsSuccess)
                    result = true;
                else // Than server sent an error.
                {
                    if (resp.Data == null)
                    {
                        result = false;
                        HKDebug.Error("BestHttp网络请求返回的数据为空！", "HKDEBUG");
                    }
                    else
                    {
                        result = false;
                        HKDebug.Error(String.Format("Request finished Successfully, but the server sent an error. Status Code: {0}-{1}",
                                                                 resp.StatusCode, resp.Message), "HKDEBUG");
                    }

                }
                break;

            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
            case HTTPRequestStates.Error:
                result = false;
                HKDebug.Error("Request Finished with Error! " + (req.Exception != null ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception"), "HKDEBUG");
                break;

            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                result = false;
                HKDebug.Error("Request Aborted!", "HKDEBUG");
                break;

            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                result = false;
                HKDebug.Error("Connection Timed Out!", "HKDEBUG");
                break;

            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                result = false;
                HKDebug.Error("Processing the request Timed Out!", "HKDEBUG");
                break;

            case HTTPRequestStates.Processing:
                result = true;
                break;
            default:
                result = true;
                HKDebug.Error("可正常进行游戏,但是非法断开当前下载连接，这种错误需要详细查找！", "HKDEBUG");
                break;
        }

        return result;
    }

    /// <summary>
    /// Streams the head of downloadList in 1 MiB fragments. The callback appends intermediate
    /// fragments to the ".szw" file and on the final one completes the item, then starts the next
    /// item or the decompression. An empty queue only reports DownloadDone.
    /// </summary>
    public void DownloadOneAssetBundleByBestHttp()
    {

        if (downloadList.Count <= 0)
        {
            HKDebug.Log("BestHttp批量文件下载成功！");
            PushState(ResCheckStage.DownloadDone, 0.8f, "资源下载完成");
            return;
        }


        var downloadItem = downloadList[0];

        if (downloadItem == null)
        {
            HKDebug.Log("下载类异常");
            return;
        }



        // For example kind UI and bundle "hero" give root +
        // "v1/android/UI/hero.assetBundle.compress", saved locally as
        // ".../UI/hero.assetBundle.szw".
        string downloadUrl = downLoadRootPath + "/" + downloadItem.kind + "/" + downloadItem.bundleName + "." + downloadSuffix;
        //分片追加写入，先删掉上次未下完的文件
        string savePath = HKFileHelper.GetLocalPath() + "/" + downloadItem.kind.ToString() + "/" + downloadItem.bundleName + "." + outputLocalPathSuffix + ".szw";
        // Fragments are appended, so a leftover partial file from a failed attempt must be removed
        // first.
        if (File.Exists(savePath))
            File.Delete(savePath);


        var request = new HTTPRequest(new Uri(downloadUrl),
              (req, resp) =>
              {
                  if (!CheackBestHttpState(req, resp))
                  {
                      HKDebug.Error("资源检测网络更新错误：" + req.State + " downloadUrl is " + downloadUrl);
                      // Both branches open the same slow-network dialog; its answer decides
                      // between quitting and retrying this item.
                      if (req.State == HTTPRequestStates.TimedOut || req.State == HTTPRequestStates.ConnectionTimedOut || req.State == HTTPRequestStates.Error)
                      {
                          ShowBadNetTips("0");
                      }
                      else
                      {
                          HKDebug.Error("下载失败！需详细查看！ERRORCode is" + req.State);
                          ShowBadNetTips("0");
                      }
                  }
                  else if (resp.IsStreamingFinished)
                  {
                      DownloadOneAssetBundleByDownloadItem(downloadItem, resp);
                      // For example, with three distinct MD5s the third success gives 3 >= 3 and
                      // decompression starts.
                      if (abDownloadSuccessDic.Count >= tempeDownloadPrgressDic.Count)
                      {
                          PushState(ResCheckStage.DownloadDone, 0.8f, "资源下载完成");
                          StartCoroutine(DecompressAllAssetBundle());
                      }
                      else
                      {
                          DownloadOneAssetBundleByBestHttp();
                      }

                      // Computed after the next request is sent. For example, 1 of 4 done gives
                      // 0.25, so the bar shows 0.625 and currentDownloadSize is a quarter of the
                      // total.
                      float progress = ((float)abDownloadSuccessDic.Count) / (float)tempeDownloadPrgressDic.Count;
                      int wasteSize = Mathf.RoundToInt((downloadItem.downloadSize * 0.01f) * 0.1f);
                      currentDownloadSize = (long)(downloadAllSize * progress);
                      string tips = "当前下载进度：" + CountSize(currentDownloadSize) + "/" + CountSize(downloadAllSize);
                      PushState(ResCheckStage.DownloadingUpdateFile, progress * 0.5f + 0.5f, tips);
                  }
                  else
                  {
                      //下载中途收到的分片
                      using (var fs = new FileStream(savePath, FileMode.Append))
                      {
                          foreach (byte[] data in resp.GetStreamedFragments())
                              fs.Write(data, 0, data.Length);
                      }
                  }

              })
        {
            // Streaming makes BestHTTP call the callback for each fragment, not once with the
            // whole body.
            UseStreaming = true,
            StreamFragmentSize = 1 * 1024 * 1024, // 1 megabyte
            ConnectTimeout = TimeSpan.FromSeconds(connecttime),
            DisableCache = true,
            Timeout = TimeSpan.FromSeconds(timeout)
        };

        request.Send();
    }

    // 检测并下载单个assetbudle
    public void DownloadOneAssetBundle()
    {
        // With an empty queue it reports completion and starts decompression.
        if (downloadList.Count <= 0)
        {
            HKDebug.Log("下载队列已经为空");
            PushState(ResCheckStage.DownloadDone, 0.8f, "资源下载完成");
            StartCoroutine(DecompressAllAssetBundle());
            return;
        }


        var downloadItem = downloadList[0];

        if (downloadItem == null)
        {
            HKDebug.Log("下载类异常");
            return;
        }

        string downloadUrl = downLoadRootPath + "/" + downloadItem.kind + "/" + downloadItem.bundleName + "." + downloadSuffix;
    }

    // 重新构建Assetbundle信息
    public void RebuildAllAssetBundleInfo()
    {
        HKResLoad.assetContentItemDic.Clear();

        foreach (ResKind kind in Enum.GetValues(typeof(ResKind)))
        {
            RebuildMapKeyPrefabNameValueAssetBundleInfo(kind);
        }
        PushState(ResCheckStage.ResRebuildFinish, 1f, "资源重新构建完成");
    }

    public void HotFixCodeInit()
    {
        //读取Dll文件加载到内存
        HKSingletonMonoBehaviour<HKHotFixManager>.GetInstance().InitHotFixEvn();

        // 调用热更新DLL的代码
        HKEventSystem.getInstance().init();
        HKSingletonMonoBehaviour<HKSpellFactory>.GetInstance().init();
        HKSingletonMonoBehaviour<HKMonsterFactory>.GetInstance().init();
        HKMsgPressDefine.getInstance().init();
    }

    /// <summary>
    /// Moves the kind's Temp version file over the live one, replacing it. It then maps each listed
    /// bundle that exists locally from bundle name to MD5, where the last entry wins, adds new MD5s
    /// to assetBundleDic, and writes the same content back.
    /// </summary>
    private void RebuildMapKeyPrefabNameValueAssetBundleInfo(ResKind _kind)
    {
        string tempVersionFilePath = HKFileHelper.GetLocalPath() + "/" + _kind.ToString() + "/" + "Temp/" + versionFileName;

        // For example ".../UI/Temp/HKVersion.assetBundle" becomes ".../UI/HKVersion.assetBundle";
        // every "/Temp" in the path is removed.
        string webResDirPath = tempVersionFilePath.Replace("/Temp", String.Empty);
        if (!File.Exists(tempVersionFilePath))
        {
            HKDebug.Log("RebuildMapKeyPrefabNameValueAssetBundleInfo不存在的路径：" + tempVersionFilePath);
        }
        else
        {
            if (File.Exists(tempVersionFilePath))
            {
                if (File.Exists(webResDirPath))
                {
                    File.Delete(webResDirPath);
                }
                File.Move(tempVersionFilePath, webResDirPath);
            }
        }

        // A kind with no version file, whether from Temp or left from an earlier run, adds nothing
        // to the map.
        if (!File.Exists(webResDirPath))
        {
            return;
        }

        using (var fs = new FileStream(webResDirPath, FileMode.Open))
        {
            //创建实用可变字符串
            var strbuilder = new StringBuilder();
            //创建缓冲区域
            byte[] source = new byte[fs.Length];
            //声明一个UTF8编码
            UTF8Encoding u8 = new UTF8Encoding(true);
            //循环读取文件的每行内容
            while (fs.Read(source, 0, source.Length) > 0)
            {
                strbuilder.Append(u8.GetString(source));//读取每行添加到可变字符串
            }
            fs.Close();
            string content = strbuilder.ToString();
            string[] hkItemJsons = content.Split(new char[] { '~' });
            for (int i = 0; i < hkItemJsons.Length - 1; i++)
            {
                HKAssetContentItem item = JsonMapper.ToObject<HKAssetContentItem>(hkItemJsons[i]);

                string localMainPath = HKFileHelper.GetLocalPath() + "/" + item.kind.ToString() + "/" + item.bundleName + "." + outputLocalPathSuffix;
                // Entries whose bundle file is missing are skipped, so a bundle not yet downloaded
                // is not mapped.
                if (!File.Exists(localMainPath))
                {
                    continue;
                }
                if (HKResLoad.assetContentItemDic.ContainsKey(item.bundleName))
                {
                    HKResLoad.assetContentItemDic.Remove(item.bundleName);
                }
                HKResLoad.assetContentItemDic.Add(item.bundleName, item.MD5);

                if (!assetBundleDic.ContainsKey(item.MD5))
                {
                    assetBundleDic.Add(item.MD5, item);
                }
            }
            FileStream fw = new FileStream(webResDirPath, FileMode.Create);
            byte[] bytes = Encoding.Default.GetBytes(content);
            fw.Write(bytes, 0, bytes.Length);
            fw.Flush();
            fw.Close();
        }
    }

    //协成解压Assetbudle
    public IEnumerator DecompressAllAssetBundle()
    {
        int length = System.Enum.GetValues(typeof(ResKind)).Length;
        List<ResKind> kinds = new List<ResKind>();
        foreach (ResKind value in Enum.GetValues(typeof(ResKind)))
        {
            kinds.Add(value);
        }
        for (int i = 0; i < kinds.Count; i++)
        {
            string decompressionPath = HKFileHelper.GetLocalPath() + "/" + kinds[i].ToString();
            if (Directory.Exists(decompressionPath))
            {
                string[] assetPathArray = Directory.GetFiles(decompressionPath, "*.szw", SearchOption.AllDirectories);
                for (int j = 0; j < assetPathArray.Length; j++)
                {
                    string path = assetPathArray[j];
                    if (!Application.isMobilePlatform)
                    {
                        // Off mobile, backslashes become '/', so the lookup key matches paths
                        // built with '/'.
                        path = path.Replace("\\", "/");
                    }
                    HKDebug.Log(System.Environment.StackTrace);
                    HKDebug.Log(path);
                    FileInfo fi = new FileInfo(path);
                    long size = fi.Length;
                    string disDecompressionPath = String.Empty;

                    // Removes the four characters ".szw" to get the registered key and the
                    // uncompressed path.
                    disDecompressionPath = path.Substring(0, path.Length - 4);

                    DeCompressContent tempelDeCompressContent = new DeCompressContent();
                    if (assetBundleCompressDataDic.TryGetValue(disDecompressionPath, out tempelDeCompressContent.mAsset))
                    {
                        HKDebug.Log("没有解压里面的assetbundle" + path + "外面的大小为" + tempelDeCompressContent.mAsset.downloadSize + "基本属性" + size);

                        // A size mismatch means the download is incomplete, so only the compressed
                        // file is deleted and the old bundle stays.
                        if (tempelDeCompressContent.mAsset.downloadSize == size)
                        {
                            FileInfo fi1 = new FileInfo(disDecompressionPath);

                            // The old uncompressed bundle is removed before extraction;
                            // FileInfo.Delete does not throw when the file is absent.
                            fi1.Delete();

                            int returnHead = 0;
                            int result = lzip.decompress_File(path, decompressionPath, ref returnHead);

                            // Only 1 is treated as success; in either case the compressed file is
                            // removed and the next file is processed.
                            if (result == 1)
                            {
                                FileInfo fi2 = new FileInfo(path);
                                fi2.Delete();
                            }
                            else
                            {
                                HKDebug.Log("读取内存情况 = " + result);
                                File.Delete(path);
                            }
                        }
                        else
                        {
                            //Attention 这里不能删除老的资源AB包，因为版本文件还是老的
                            HKDebug.Log("本地文件大小校验失败" + path + "外面的大小为" + tempelDeCompressContent.mAsset.downloadSize + "基本属性" + size);
                            File.Delete(path);
                        }
                    }
                    else
                    {
                        HKDebug.Log("本地文件不存在字典" + path);
                        File.Delete(path);
                    }
                }
            }
            // For example, with four kinds the steps are 25%, 50%, 75% and 100%; length equals
            // kinds.Count.
            float mate = ((i + 1f) / length);
            PushState(ResCheckStage.eDecompress, mate, kinds[i].ToString() + "资源解压" + Mathf.RoundToInt(mate * 100) + "%");
            // Yielding once per kind lets the frame update and the progress text show between
            // kinds.
            yield return null;
        }

        RebuildAllAssetBundleInfo();
    }

    /// <summary>
    /// 解压内容
    /// </summary>
    public class DeCompressContent
    {
        /// <summary>
        /// Holder whose field serves as the out argument of TryGetValue.
        /// </summary>
        public HKAssetContentItem mAsset;
    }

    /// <summary>
    /// Does nothing when no handler was supplied to StartResCheck.
    /// </summary>
    public void PushState(ResCheckStage _resCheckStage, float _progress, string _info)
    {

        if (resheckStateEvent != null)
        {
            resheckStateEvent(_resCheckStage, _progress, _info);
        }
    }
}
