/// <summary>
/// Selects the asset-server and GM-server root URLs from CurAgent. The static constructor runs
/// once, before any static member is first used. It copies one pair of root strings into
/// AssetServerRoot and GMServerRoot, then logs both. ASSETSERVER_SOLRARIO matches neither branch,
/// so both roots stay null.
/// </summary>
public enum AssetServerAgent
{
    ASSETSERVER_WELTEVEL,
    ASSETSERVER_GALRINEX,
    ASSETSERVER_SOLRARIO
}
public static class AssetServerConfig
{
    /// <summary>
    /// Read only by the static constructor. Assigning it at run time first runs that constructor,
    /// so the assignment leaves both roots as they were.
    /// </summary>
    public static AssetServerAgent CurAgent = AssetServerAgent.ASSETSERVER_GALRINEX;
    private static string assetServerConfigVersion = "galrinex_ch_android_google_20170209";

    private static string sytelixWeltevelServerRoot = @"http://update.publisher-one.example/";
    private static string sytelixWeltevelGMServerRoot = @"http://announce.publisher-one.example/";
    private static string sytelixGalrinexServerRoot = @"http://cdn.publisher-two.example/resource/";
    private static string sytelixGalrinexGMServerRoot = @"http://svrlist.publisher-two.example/";

    public static string AssetServerConfigVersion
    {
        get { return assetServerConfigVersion; }
        // Every assignment is logged with the new value.
        set 
        { 
            assetServerConfigVersion = value; 
            HKDebug.Log("AssetServerConfig.AssetServerConfigVersion set assetServerConfigVersion value is " + assetServerConfigVersion);
        }
    }

    public static string AssetServerRoot { get; private set; }
    public static string GMServerRoot { get; private set; }

    static AssetServerConfig()
    {
        if(CurAgent == AssetServerAgent.ASSETSERVER_WELTEVEL)
        {
            AssetServerRoot = sytelixWeltevelServerRoot;
            GMServerRoot = sytelixWeltevelGMServerRoot;
        }
        else if(CurAgent == AssetServerAgent.ASSETSERVER_GALRINEX)
        {
            AssetServerRoot = sytelixGalrinexServerRoot;
            GMServerRoot = sytelixGalrinexGMServerRoot;
        }

        HKDebug.Log("AssetServerConfig.AssetServerRoot is " + AssetServerRoot);
        HKDebug.Log("AssetServerConfig.GMServerRoot is " + GMServerRoot);
    }
}
