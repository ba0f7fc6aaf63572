using UnityEngine;
using System.Collections.Generic;

public class HKWWWResouseLoad : HKSingletonMonoBehaviour<HKWWWResouseLoad>
{

	private  Dictionary<string, WWWRequest> processingRequest = new Dictionary<string, WWWRequest>();	//进行中的请求
	private  Dictionary<string, WWWRequest> succeedRequest = new Dictionary<string, WWWRequest>();	//已经成功的请求
	private  Dictionary<string, WWWRequest> failedRequest = new Dictionary<string, WWWRequest>();		//失败的请求
	
	private  List<WWWRequest> waitingRequests = new List<WWWRequest>();	//等待中的请求
	
	/// <summary>
	/// Shared static settings; Update reads the retry limit and the number of concurrent downloads
	/// from it.
	/// </summary>
	public static  WWWConfiger configf = new WWWConfiger();
	
	public delegate void txtLoad(string txt);
	public delegate void byteLoad(byte[] bytes);
	public delegate void assetBunldLoad(UnityEngine.AssetBundle bunldLoad);
	
	
	
	/// <summary>
	/// loadType values that select which callback a request uses and whether its asset bundle is
	/// unloaded on disposal.
	/// </summary>
	public static int TYPE_TXT = 1;
	
	
	public static int TYPE_BYTES = 2;
	
	
	public static int TYPE_ASSETBUNDLE = 3;
	
	
	void Start ()
	{
	
	}
	
	
	/// <summary>
	/// 取出下载好的www
	/// </summary>
	/// <returns>the www.</returns>
	/// <param name="url">URL.</param>
	public WWW GetWWW(string url)
	{
		if (succeedRequest.ContainsKey(url)){
			return succeedRequest[url].www;
        }
		return null;
	}
	
	/// <summary>
	/// 开始下载字符文件
	/// </summary>
	/// <param name="url">URL.</param>
	/// <param name="load">Load.</param>
	public void StartTxtDownload(string url, HKWWWResouseLoad.txtLoad load)
	{
		WWWRequest request = new WWWRequest();
		request.url = url;
		request.loadTxt = load;
		request.loadType = TYPE_TXT;
		download(request);		
	}
	/// <summary>
	/// 开始下载二进制文件
	/// </summary>
	/// <param name="url">URL.</param>
	/// <param name="load">Load.</param>
	public void StartBytesDownload(string url, byteLoad load)
	{
		WWWRequest request = new WWWRequest();
		request.url = url;
		request.loadByte = load;
		request.loadType = TYPE_BYTES;
		download(request);	
	}
	/// <summary>
	/// 开始下载asset文件
	/// </summary>
	/// <param name="url">URL.</param>
	/// <param name="load">Load.</param>
	public void StartAssetBundleDownload(string url, HKWWWResouseLoad.assetBunldLoad load)
	{
		WWWRequest request = new WWWRequest();
		request.url = url;
		request.loadAsset = load;
		request.loadType = TYPE_ASSETBUNDLE;
		download(request);	
	}
	/// <summary>
	/// 加入下载列表
	/// </summary>
	/// <param name="request">Request.</param>
	private void download(WWWRequest request){
		// A URL in flight is merged rather than started again; a finished one completes before
		// this method returns.
		WWWRequest currRe = isDownloadingWWW(request.url);
		if (currRe!=null){
			currRe.addSameRequest(request);
			return;
		}		
		WWW www = GetWWW(request.url);
		if(www!=null){
			request.www = www;
			request.over();
			return;
		}
		addRequestToWaitingList(request);
	}
	/// <summary>
	/// 停止下载
	/// </summary>
	/// <param name="url">URL.</param>
	public void StopDownload(string url)
	{
		waitingRequests.RemoveAll(x => x.url == url);
		
		if (processingRequest.ContainsKey(url)){
			// 确保AssetBundle被释放
			if (processingRequest[url].www.isDone && processingRequest[url].loadType == TYPE_ASSETBUNDLE){
				processingRequest[url].www.assetBundle.Unload(true);
			}
			processingRequest[url].www.Dispose();
			processingRequest.Remove(url);
		}
	}
	
	
	/// <summary>
	/// 停止所有下载
	/// </summary>
	public void StopAll()
	{
		waitingRequests.Clear();
		
		foreach (WWWRequest request in processingRequest.Values)
		{
			// 确保AssetBundle被释放
			if (processingRequest[request.url].www.isDone && processingRequest[request.url].loadType == TYPE_ASSETBUNDLE){
				processingRequest[request.url].www.assetBundle.Unload(true);
			}
			request.www.Dispose();
		}
		processingRequest.Clear();
	}
	
	
	/// <summary>
	/// 释放已完成的请求或失败请求
	/// </summary>
	/// <param name="url">URL.</param>
	public void DisposeWWW(string url)
	{
		// Clears any waiting or running entry for the URL first, then the finished or failed one.
		StopDownload(url);
		
		if (succeedRequest.ContainsKey(url)){
			
			if (succeedRequest[url].loadType == TYPE_ASSETBUNDLE){
				// Unload(true) also destroys every object loaded from the bundle, including
				// materials other code has assigned from it.
				succeedRequest[url].www.assetBundle.Unload(true);				
			}
			succeedRequest[url].www.Dispose();
			succeedRequest.Remove(url);
		}
		
		if (failedRequest.ContainsKey(url)){
			failedRequest[url].www.Dispose();
			failedRequest.Remove(url);
		}
	}
	
	
	
	void Update()
	{
		// Keys are gathered first and moved afterward because a Dictionary cannot be changed while
		// its values are being enumerated.
		List<string> removingSuccessList = new List<string>();
		List<string> removingFailedList = new List<string>();
		
		// 处理下载中的请求
		foreach (WWWRequest req in processingRequest.Values)
		{
			if (req.www.error != null){
				// 重试请求
				if (req.triedTimes < configf.downloadRetryTime){
					req.CreatWWW();
				}else{
                    Debug.LogError("Download "+  req.url + " failed for "+ req.triedTimes + " times.\nError: "+ req.www.error);
					removingFailedList.Add(req.url);
				}
				
			}else if (req.www.isDone){
				removingSuccessList.Add(req.url);
				// The callback runs while the request is still in processingRequest, so GetWWW
				// returns null for this URL during it.
				req.over();
			}
		}
		
		//移除成功和失败的请求
		foreach (string key in removingSuccessList)
		{
			succeedRequest.Add(key, processingRequest[key]);
			processingRequest.Remove(key);
		}    
		foreach (string key in removingFailedList)
		{
			if (!failedRequest.ContainsKey(key)){
				failedRequest.Add(key, processingRequest[key]);
			}
			processingRequest.Remove(key);
		}
		
		// 按照设置的下载数目启动请求
		int index = 0;
		// Fills free slots up to downloadThreadsCount from waitingRequests, registering each
		// started request under its URL.
		while (processingRequest.Count < configf.downloadThreadsCount && index < waitingRequests.Count){
			WWWRequest req = waitingRequests[index++];			
			waitingRequests.Remove(req);			
			req.CreatWWW();			
			processingRequest.Add(req.url, req);
		}
	}
	
	
	private void addRequestToWaitingList(WWWRequest request)
	{
		// Skips URLs that already succeeded or are already waiting.
		if (succeedRequest.ContainsKey(request.url) || isInWaitingList(request.url)){
			return ;
		}
		waitingRequests.Add(request);
	}
	
	
	private bool isInWaitingList(string url)
	{
		foreach (WWWRequest req in waitingRequests)
		{
			if (req.url == url){
				return true;
			}
		}
		return false;
	}
	
	
	/// <summary>
	/// Returns a waiting request for the URL first, then a running one, otherwise null.
	/// </summary>
	private WWWRequest isDownloadingWWW(string url){
		foreach (WWWRequest www in waitingRequests){
			if(www.url == url){
				return www;
			}
		}
		if(processingRequest.ContainsKey(url)){
			return processingRequest[url];
		}
		return null;
	}
}
