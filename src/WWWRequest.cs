/*
 * Holds one WWW download and the text, byte and asset-bundle callbacks waiting on it. CreatWWW
 * starts or restarts the download and counts attempts. addSameRequest folds the callbacks of
 * another request for the same URL into this one. over hands the result to every pending callback
 * once the download is done.
 */
using UnityEngine;

public class WWWRequest
{
    public int triedTimes;
    public int loadType;
    public string url = string.Empty;     //加载地址
    public WWW www;                     //www请求
    public HKWWWResouseLoad.txtLoad loadTxt;
    public HKWWWResouseLoad.byteLoad loadByte;
    public HKWWWResouseLoad.assetBunldLoad loadAsset;

    public WWWRequest()
    {
    }

    public void CreatWWW()
    {
        // Counted before the request is created, so the first call leaves triedTimes at 1.
        triedTimes++;
        // Only asset bundles use the versioned cache, and only when configf has caching turned on.
        if (HKWWWResouseLoad.configf.useCache && loadType == HKWWWResouseLoad.TYPE_ASSETBUNDLE)
        {
            www = WWW.LoadFromCacheOrDownload(url, HKWWWResouseLoad.configf.version);
        }
        else
        {
            www = new WWW(url);
        }
     }

    /**但如果下载已经开始，还有线程在下载包，那么如果再来新的请求时，我们不需要新开一个请求，只需要把回调事件归类整理放进这个请求中即可。**/

    //将相同的请求放进一个请求中
    public void addSameRequest(WWWRequest request)
    {
        // URLs must match exactly, in an ordinal and case-sensitive comparison; otherwise nothing
        // is merged.
        if (!request.url.Equals(url)){
            return;
        }

        if (request.loadType == HKWWWResouseLoad.TYPE_TXT){ 
            loadTxt += request.loadTxt; 
        }

        if (request.loadType == HKWWWResouseLoad.TYPE_BYTES) {
            loadByte += request.loadByte; 
        }
       
        if (request.loadType == HKWWWResouseLoad.TYPE_ASSETBUNDLE) {
            loadAsset += request.loadAsset; 
        }  
    }

    /**处理回掉 调相应回掉方法**/
	public void over()
	{
		// Calling this before the download finishes does nothing, and the callbacks stay pending.
		if (url.Length == 0 || www == null || !www.isDone || loadType == 0)
		{
			return;
		}
		
		// Every callback kind that is set fires, not only the one matching loadType. Each is
		// cleared after firing, so a repeated call does not deliver twice.
		if (loadTxt != null)
		{
			loadTxt(www.text);
			loadTxt = null;
		}
		
		if (loadByte != null)
		{
			loadByte(www.bytes);
			loadByte = null;
		}
		
		if (loadAsset != null)
		{
			loadAsset(www.assetBundle);
			loadAsset = null;
		}
	}
}
