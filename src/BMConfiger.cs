/// <summary>
/// Plain settings holder for asset-bundle builds and downloads, with defaults such as one download
/// thread and downloadRetryTime of 2.
/// </summary>
public class BMConfiger
{
    public string bundleSuffix = "assetBundle";
    public string buildOutputPath = string.Empty;
    public bool compress;
    public bool deterministicBundle;
    public bool useCache = true;
    public bool useCRC;
    public int bmVersion;
    public int downloadThreadsCount = 1;
    public int downloadRetryTime = 2;
}
