/*
 * Two resource-update helpers. HKResouseCheck queues remote files through HKResouseload, saves
 * each result under the cache directory by its relative path, and sets updateType to UPDATEOVER
 * when the loader reports all tasks done. HKResouseVersionCheck downloads a server version list,
 * compares it with the local copy, and in Update fetches each newer or missing file into
 * LocalPathURL, ending with the version file itself. stepFlag moves from 1 to 2 when nothing is
 * left. Both rely on Update being called every frame to progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using LitJson;
using UnityEngine;
using System.Text;

/// <summary>
/// 资源管理类:下载 存储 获取
/// </summary>
public class HKResouseCheck
{
    public HKApplicationDefine.ResouseUpdateType updateType;

    /// <summary>
    /// 资源更新结束回调
    /// </summary>
    private void OnDownLoadFinish()
    {
        updateType = HKApplicationDefine.ResouseUpdateType.UPDATEOVER;
    }

    /// <summary>
    /// 更新方法
    /// </summary>
    public void StartUpdate()
    {
        // Sets the finished state directly; no download is started here.
        updateType = HKApplicationDefine.ResouseUpdateType.UPDATEOVER;
    }

    /// <summary>
    /// 获取进度信息
    /// </summary>
    /// <returns></returns>
    public float getProcess()
    {
        // During an update the value comes from the loader's task counters; when finished it is 1,
        // in any other state 0.
        if (updateType == HKApplicationDefine.ResouseUpdateType.UPDATEING)
        {
            return HKResouseload.Instance.taskState.downloadcount / HKResouseload.Instance.taskState.taskcount;
        }
        else if (updateType == HKApplicationDefine.ResouseUpdateType.UPDATEOVER)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
    public void Update()
    {
        HKResouseload.Instance.Update();
    }

    /// <summary>
    /// 加载列表中的文件到缓存
    /// </summary>
    /// <param name="needLoads"></param>
    public void loadRemoteFile(HashSet<string> needLoads)
    {
        // Null or empty input ends the update at once without queuing anything.
        if (needLoads == null || needLoads.Count == 0)
        {
            OnDownLoadFinish();
            return;
        }

        updateType = HKApplicationDefine.ResouseUpdateType.UPDATEING;

        HKResouseload.Instance.WaitForTaskFinish(OnDownLoadFinish);

        foreach (var p in needLoads)
        {
            // The path serves as both remote path and tag, so SaveToLocal receives it as the
            // relative file name.
            HKResouseload.Instance.LoadFromRemote(p, p, SaveToLocal);
        }
    }

    public void SaveToLocal(WWW www, string path)
    {

        var filename = Path.Combine(HKResouseload.Instance.cacheurl, path);

        // Missing directories are created first because File.Create throws when the folder does
        // not exist; an existing file is overwritten.
        var directory = Path.GetDirectoryName(filename);
        if (!Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }

        using (var stream = File.Create(filename))
        {
            stream.Write(www.bytes, 0, www.bytes.Length);
        }
    }
}

/// <summary>
/// 资源版本校验
/// </summary>
public class HKResouseVersionCheck
{
    /// <summary>
    /// 1 while checking and downloading, 2 once there is nothing left to fetch.
    /// </summary>
    public int stepFlag;
    private int targetFileList = 0;
    private int targetFileDownloaded = 0;
    private bool versionChecked = false;
    /// <summary>
    /// Once set, the version file is no longer downloaded, so the local list keeps old versions and
    /// failed files show as outdated again on the next check.
    /// </summary>
    private bool downloadFailed = false;
    private List<string> updateRes = new List<string>();
    private List<WWW> downLoadingList = new List<WWW>();
    private Dictionary<string, float> localFileMap = new Dictionary<string, float>();
    private Dictionary<string, float> serverFileMap = new Dictionary<string, float>();
    public static string resVersionFile = "res_version.json";
    public static string resServerUrl = "http://203.0.113.10:8080/resversion/";
    public void Start()
    {
        stepFlag = 1;
        versionChecked = false;
        downloadFailed = false;
        HKSingletonMonoBehaviour<HKLoadFile>.GetInstance().LoadFileByte(resServerUrl + resVersionFile, NetOverLoad);
    }

    void Clear()
    {
        downLoadingList.Clear();
        updateRes.Clear();
        localFileMap.Clear();
        serverFileMap.Clear();
    }

    public void NetOverLoad(byte[] _result)
    {
        // A missing or empty server list only marks the check done; with nothing queued, the next
        // Update sets stepFlag to 2.
        if (_result == null || _result.Length <= 0)
        {
            HKDebug.Error("资源更新文件读取失败");
            versionChecked = true;
            return;
        }
        string str = Encoding.Default.GetString(_result);
        JsonData jd = JsonMapper.ToObject(str);
        JsonData jArray = jd["RECORDS"];
        for (int i = 0; i < jArray.Count; i++)
        {
            JsonData jRecord = jArray[i];
            // LitJson's explicit double cast needs a JSON value held as a double; a version
            // written as a whole number in the JSON makes this cast throw.
            float version = (float)((double)jRecord["version"]);
            string path = (string)jRecord["path"];
            // A path repeated in the list makes Add throw.
            serverFileMap.Add(path,version);
        }

        if (File.Exists(GameResources.LocalPathURL + resVersionFile))
        {
            string localStr = HKLocalFileLoad.ReadFileToStr(GameResources.LocalPathURL + resVersionFile);
            JsonData jdLocal = JsonMapper.ToObject(localStr);
            jArray = jdLocal["RECORDS"];
            for (int i = 0; i < jArray.Count; i++)
            {
                JsonData jRecord = jArray[i];
                float version = (float)((double)jRecord["version"]);
                string path = (string)jRecord["path"];
                localFileMap.Add(path, version);
            }
        }
        VersionCheck();
    }

    /// <summary>
    /// Example: server {a: 2, b: 1}, local {a: 1, b: 1} queues only a; a path missing locally is
    /// always queued.
    /// </summary>
    public void VersionCheck()
    {
        float currRe;
        foreach (KeyValuePair<string, float> server in serverFileMap)
        {
            if (localFileMap.TryGetValue(server.Key, out currRe))
            {
                if (server.Value > currRe)
                {
                    targetFileList++;
                    updateRes.Add(server.Key);
                }
            }
            else
            {
                targetFileList++;
                updateRes.Add(server.Key);
            }
        }
        localFileMap.Clear();
        serverFileMap.Clear();
        versionChecked = true;
        if (updateRes.Count > 0)
        {
            // The version file goes last so the local list is replaced only after the files it
            // describes have been fetched.
            targetFileList++;
            updateRes.Add(resVersionFile);
        }
        else
        {
            stepFlag = 2;
        }
    }

    public void Update()
    {
        // Starts at most one download per call; the version file waits until no other download is
        // running and is skipped if any earlier one failed.
        if (updateRes.Count > 0 && !(updateRes[0] == resVersionFile && downLoadingList.Count > 0))
        {
            string file = updateRes[0];
            if (!(file == resVersionFile && downloadFailed))
                downLoadingList.Add(new WWW(resServerUrl + file));
            updateRes.RemoveAt(0);         
        }
        for (int i = 0; i < downLoadingList.Count; i++)
        {
            if (downLoadingList[i].isDone)
            {
                string url = downLoadingList[i].url;
                // Turns the URL back into a local path: "%20" becomes a space, the server prefix
                // is cut, LocalPathURL is prepended; resServerUrl + "ui/a%20b.png" becomes
                // LocalPathURL + "ui/a b.png".
                url = url.Replace("%20", " ");
                string localfile = url.Substring(resServerUrl.Length, url.Length - resServerUrl.Length);
                localfile = getLocal_FileList_Path(localfile);
                if (downLoadingList[i].error == null)
                {
                    if (downLoadingList[i].bytes != null)
                    {
                        byte[] data = downLoadingList[i].bytes;
                        string fileName = string.Empty;
                        int pos = 0;
                        string pathTemp = string.Empty;
                        fileName = localfile;
                        // Only the part before the last "/" is treated as a directory to create.
                        pos = fileName.LastIndexOf('/');
                        pathTemp = fileName;
                        if (pos >= 0)
                        {
                            pathTemp = fileName.Substring(0, pos);
                        
                            if (!Directory.Exists(pathTemp))
                            {
                                Directory.CreateDirectory(pathTemp);
                            }
                        }
                        if (File.Exists(localfile))
                        {
                            File.Delete(localfile);
                        }

                        using (FileStream stream = File.Create(localfile))
                        {
                            stream.Write(data, 0, data.Length);
                        }
                    }
                    else
                    {
                        Debug.LogError(url + " download faild");
                        downloadFailed = true;
                    }
                }
                else
                {
                    string error = downLoadingList[i].url + " download faild" + downLoadingList[i].error;
                    downLoadingList[i].threadPriority = ThreadPriority.Low;
                    HKDebug.Log("下载不到 : " + error);
                    downloadFailed = true;
                }
                // Counted whether the download succeeded or failed, so progress reaches 100 either
                // way.
                targetFileDownloaded++;
                downLoadingList[i].Dispose();
                downLoadingList.RemoveAt(i);
            }
        }
        // Finishes only after the check ran, nothing is queued and nothing is running; Clear then
        // empties the working lists.
        if (versionChecked && updateRes.Count < 1 && downLoadingList.Count < 1)
        {
            stepFlag = 2;
            Clear();
        }
    }

    public float loadingProcess()
    {
        if (targetFileList != 0)
        {
            // Capped at 100; e.g. 3 of 4 files done gives 75.
            if (targetFileDownloaded > targetFileList)
            {
                return 100;
            }
            else
            {
                return (targetFileDownloaded/ (((float)targetFileList)*1))*100;
            }
        }
        else
        {
            return 0;
        }
    }
    private string getLocal_FileList_Path(string strfile)
    {
        string new_strfile = GameResources.LocalPathURL + strfile;
        // Backslashes become "/" so the LastIndexOf('/') split in Update finds the directory.
        new_strfile = new_strfile.Replace("\\", "/");
        return new_strfile;
    }
}
