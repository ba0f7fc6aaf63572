/*
 * Holds a download path, tag and callback that takes the finished WWW and a string; the runner
 * opens the WWW for that path on construction.
 */
using UnityEngine;

public class DownTask
{
    public string path;
    public string tag;
    public System.Action<WWW, string> onload;

    public DownTask(string path, string tag, System.Action<WWW, string> onload)
    {
        this.path = path;
        this.tag = tag;
        this.onload = onload;
    }
}

public class DownTaskRunner
{
    public WWW www;
    public DownTask task;

    public DownTaskRunner(DownTask task)
    {
        this.task = task;
        this.www = new WWW(task.path);
    }
}
