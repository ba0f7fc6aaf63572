/// <summary>
/// Holds the download settings; of these, the shown request code reads only useCache and version.
/// </summary>
public class WWWConfiger
{
    /** 下载线程数**/
    public int downloadThreadsCount = 10;
    /** 下载失败重试次数**/
    public int downloadRetryTime = 2;
    /** 缓存大小MB，超过这个值会删除较早下载的文件，针对于下载的资源**/
    public int successNum = 100;
    /**使用缓存**/
    public bool useCache;
    /**BundlesMap文件版本，只缓存有MapVer的文件，如果有不同版本的文件则重新下载**/
    public int version;
}
