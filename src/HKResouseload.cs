/*
 * Lazily created singleton that queues WWW downloads from the resource server and checks them in
 * Update, which its owner must call each frame. Each finished download counts toward taskState. A
 * successful one is passed with its tag to the task's callback, while a failed one is logged. When
 * the list is empty, the one-shot callback set by WaitForTaskFinish runs and both counters reset.
 * Cached files are read synchronously from the local cache path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 资源加载: 从资源服务器下载到本地缓存, 从缓存读取
/// 下载任务在 Update 里推进, 全部完成后回调 WaitForTaskFinish 的回调
/// </summary>
public class HKResouseload
{
    /// <summary>
    /// 下载任务计数
    /// </summary>
    public class TaskState
    {
        /// <summary>
        /// Stored as floats, so downloadcount / taskcount divides without integer truncation, e.g.
        /// 3 / 4 gives 0.75.
        /// </summary>
        public float taskcount;         //任务总数
        public float downloadcount;     //已完成数
    }

    private class LoadTask
    {
        public WWW www;
        public string tag;
        public Action<WWW, string> onLoad;
    }

    private static HKResouseload instance;
    public static HKResouseload Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new HKResouseload();
            }
            return instance;
        }
    }

    //本地缓存目录
    public string cacheurl = HKFileHelper.GetLocalPath();
    //包内资源地址
    public string localurl = "file://" + Application.streamingAssetsPath;

    public TaskState taskState = new TaskState();

    private readonly List<LoadTask> tasks = new List<LoadTask>();
    private Action onTaskFinish;

    /// <summary>
    /// 从资源服务器下载, 完成后回调 (www, tag)
    /// </summary>
    public void LoadFromRemote(string _path, string _tag, Action<WWW, string> _onLoad)
    {
        LoadTask task = new LoadTask();
        task.www = new WWW(HKResouseVersionCheck.resServerUrl + _path);
        task.tag = _tag;
        task.onLoad = _onLoad;
        tasks.Add(task);
        taskState.taskcount++;
    }

    /// <summary>
    /// 当前所有下载任务完成后回调
    /// </summary>
    public void WaitForTaskFinish(Action _onFinish)
    {
        onTaskFinish = _onFinish;
    }

    public void Update()
    {
        // Walking backward lets RemoveAt(i) drop a finished task without skipping the one after
        // it.
        for (int i = tasks.Count - 1; i >= 0; i--)
        {
            LoadTask task = tasks[i];
            if (!task.www.isDone)
            {
                continue;
            }
            tasks.RemoveAt(i);
            // Failed downloads are counted as done too, so downloadcount still reaches taskcount.
            taskState.downloadcount++;
            if (task.www.error == null)
            {
                task.onLoad?.Invoke(task.www, task.tag);
            }
            else
            {
                HKDebug.Error("下载失败: " + task.www.url + " " + task.www.error);
            }
            // The WWW is disposed right after its callback, so a callback must take what it needs
            // during the call.
            task.www.Dispose();
        }
        // If nothing was ever queued, the finish callback runs on the first Update after
        // WaitForTaskFinish.
        if (tasks.Count == 0 && onTaskFinish != null)
        {
            // The field is cleared before invoking, so the callback can register a new finish
            // callback without it being erased.
            Action finish = onTaskFinish;
            onTaskFinish = null;
            taskState.taskcount = 0;
            taskState.downloadcount = 0;
            finish();
        }
    }

    /// <summary>
    /// 直接读取缓存中的文件, 没有返回空数组
    /// </summary>
    public byte[] LoadFromCacheDirect(string _path)
    {
        string filename = Path.Combine(cacheurl, _path);
        if (!File.Exists(filename))
        {
            HKDebug.Error("缓存中没有文件: " + filename);
            // A missing file yields an empty array rather than null.
            return new byte[0];
        }
        return File.ReadAllBytes(filename);
    }
}
