/*
 * Serializable version record for one asset: its bundle, server path, MD5, kind, parent entries,
 * sub-bundles, version number and download size.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class HKAssetContentItem
{
    #region 每个资源相关信息
    public string guid;
    //当前自己的包名
    public string bundleName;
    //自己服务器路径
    public string serverPath;
    //每个资源的MD5 
    public string MD5;
    //自己文件类型
    public ResKind kind;
    //
    public List<string> parentItemList = new List<string>();
    //
    [Serializable]
    public class SubItemContent
    {
        /// <summary>
        /// Names a bundle this item contains, together with the kind of asset in it.
        /// </summary>
        public string bundleName;
        public AssetBundleType assetBundleType;
    }
    //当前所包包含的子项
    public List<SubItemContent> subItemContents = new List<SubItemContent>();
    //
    public int versoinNum;
    //
    public int downloadSize;
    //
    public HKAssetContentItem()
    {
        // Each new item gets a new random GUID string. The other string fields start empty and the
        // counters start at zero.
        this.guid = Guid.NewGuid().ToString();
        this.bundleName = string.Empty;
        this.serverPath = string.Empty;
        this.MD5 = string.Empty;
        this.downloadSize = 0;
        this.versoinNum = 0;
    }
    #endregion
}
