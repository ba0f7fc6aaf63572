/*
 * Fetches the server list over HTTP, caches the raw response as ServerList.hk under the local
 * path, and parses it into HKServerInfo records for the caller's callback. LoadServerInfo streams
 * the download into the cache file and then calls ReadServerList; a failed request also goes to
 * ReadServerList, which uses whatever the cache file already holds. When the cache text is empty,
 * the list falls back to a bundled JSON file chosen by the local version's login type.
 * HKServerInfo orders servers by id, and currServerInfo holds the selected server.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using BestHTTP;
using LitJson;
//就是一个结构
public class HKServerInfo : IComparable
{
    public string name;
    public string ip;
    public int port;
    public int id;
    public int state = 2;      //1空闲 2火爆 默认值2
    public string msg = string.Empty;

    public HKServerInfo()
    {
    }

    /// <summary>
    /// 创建服务器描述信息
    /// </summary>
    /// <param name="s_name">服务器名称</param>
    /// <param name="s_ip">服务器 IP 地址</param>
    /// <param name="s_id">服务器 ID</param>
    /// <param name="s_state">服务器状态 1空闲 2火爆</param>
    public HKServerInfo(string s_name, string s_ip, int s_id, int s_state = 0)
    {
        // Prefixes the id, so id 7 with the name "East" gives "7-East".
        name = s_id + "-" + s_name;
        ip = s_ip;
        id = s_id;
        // This constructor defaults the state to 0, while the parameterless one keeps the field's
        // initial 2.
        state = s_state;
    }
	
	public int CompareTo(object tmpData)
	{
		HKServerInfo b = tmpData as HKServerInfo;
		// Sorts in ascending order of id: comparing id 3 against id 5 gives -1, and equal ids
		// compare as 0.
		if(this.id == b.id)
		{
			return 0;
		}
		if(this.id > b.id)
		{
			return 1;
		}
		return -1;
	}
}

public class HKAllServerInfO
{
    public int state = 1; // 1 开服 其他值 维护
    public string msg = string.Empty;

    public HKAllServerInfO()
    {
    }
}

public class HKServerInfoManager : HKSingletonMonoBehaviour<HKServerInfoManager>
{
    private HKAllServerInfO allServerInfo;
    private List<HKServerInfo> serverList = new List<HKServerInfo>();

    // 当前选择的服务器信息
    public HKServerInfo currServerInfo = new HKServerInfo();
    public static string SERVER_LIST_KEY = "serverListKey";

    public void LoadServerInfo(Action<List<HKServerInfo>> _successEvent, Action _failEvent)
    {
        HKLocalVersion localVer = HKApplicationEvent.GetLocalVersionFile();
        // The server type string is appended directly to the base list URL.
        string serverUrl = HKResCheckManager.ServerListUrl + HKSDKUtils.GetInstance().ServerTypeStr;
        HTTPRequest request = new HTTPRequest(
                new Uri(serverUrl),
                (req, resp) =>
                {
                    // On a failed request, the previously cached file, if any, still feeds the
                    // callback.
                    if(!HKResCheckManager.GetInstance().CheackBestHttpState(req,resp))
                    {
                        HKDebug.Log("无法获取服务器版本信息,url is "+serverUrl,"g","HKDEBUG");
                        ReadServerList(_successEvent);
                        return;
                    }
                    // Only a finished stream is written to disk; otherwise an error is logged and
                    // the callback is never called.
                    if(resp.IsStreamingFinished)
                    {
                        var fragments = resp.GetStreamedFragments();
                        //如果之前存在，写覆盖 
                        using(FileStream fs = new FileStream(HKFileHelper.GetLocalPath()+"/ServerList.hk",FileMode.Create))
                        {
                            foreach(var data in fragments)
                            {
                                fs.Write(data,0,data.Length);
                            }
                        }
                        // Parsing reads back the file just written rather than the fragments held
                        // in memory.
                        ReadServerList(_successEvent);
                    } else {
                        HKDebug.Error("下载失败！网络请求的接收状态:"+ resp.Message + " 下载内容:" + serverUrl, "HKDEBUG");
                    }
                });
        request.DisableCache = true;
        // Caching is disabled, so each call reaches the server, and the body arrives in 4096-byte
        // fragments.
        request.UseStreaming = true;
        request.StreamFragmentSize = 1024 * 4;
        request.ConnectTimeout = TimeSpan.FromSeconds(HKResCheckManager.connecttime);
        request.Timeout = TimeSpan.FromSeconds(HKResCheckManager.timeout);
        request.Send();
    }

    private void ReadServerList(Action<List<HKServerInfo>> _successEvent)
    {
        HKLocalVersion localVer = HKApplicationEvent.GetLocalVersionFile();
        string serverData = HKFileHelper.ReadTextByFilePath(HKFileHelper.GetLocalPath()+"/ServerList.hk");
        HKDebug.Log("cache string = "+serverData, "g", "HKDEBUG");
        // Empty cache text sends control to the bundled list below.
        if(!string.IsNullOrEmpty(serverData))
        {
            serverList = ParseServerInfoByStr(serverData);
            if (_successEvent != null) {
                _successEvent(serverList);
            }
        }else{
            //如果请求失败使用本地数据
            string strJson = GetLocalServerlistInfos(localVer==null?0:localVer.loginType);
            // If the bundled file also fails to load, the parser returns null and the callback
            // receives null.
            serverList = ParseServerInfoByStr(strJson);
            if(_successEvent != null)
            {
                _successEvent(serverList);
            }
        }
    }

    private string GetLocalServerlistInfos(int _type)
    {
        string filePath;
        // Type 0 picks the full list; any other value picks the channel list.
        if (_type == 0)
        {
            filePath = "all_list.json";
        }
        else
        {
            filePath = "qudao_list.json"; //渠道专用配置文件
        }
        TextAsset config = HKResLoad.GetInstance().Load(filePath, false, AssetBundleType.json) as TextAsset;
        if (null != config)
        {
            return config.text;
        }
        return null;
    }

    private List<HKServerInfo> ParseServerInfoByStr(string _str)
    {
        if(string.IsNullOrEmpty(_str))
        {
            return null;
        }
        List<HKServerInfo> tmpSeverInfos = new  List<HKServerInfo>();

        //服务端配置的清空serverName是null，方便本地配置保持一致将null替换成""
        string revisedStr = _str.Replace("null","\"\"");

        JsonData root = JsonMapper.ToObject(revisedStr);
        // A root that is not an array yields an empty list rather than null.
        if (root.IsArray)
        {
            for (int i = 0; i < root.Count; i++)
            {
                JsonData data = root[i];
                if (data != null)
                {
                    HKServerInfo serverInfo = new HKServerInfo();
                    serverInfo.name = (string)data["serverName"];
                    serverInfo.ip = (string)data["serverIp"];
                    // The explicit casts need each field present with the matching JSON type;
                    // LitJson throws otherwise.
                    serverInfo.port = (int)data["serverPort"];
                    serverInfo.id = (int)data["id"];   //erverid为服务器在列表中的顺序
                    serverInfo.state = (int)data["serverStatus"];     //1空闲 2火爆
                    tmpSeverInfos.Add(serverInfo);
                }
            }
        }
        return tmpSeverInfos;
    }
}
