/*
 * Serializable records used in bundle building: one describes a bundle's contents, hash and
 * parent/child links, the other the state from its last build.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class HKBundleData
{
    public string name = string.Empty;
    public string md5 = string.Empty;
    public List<string> includs = new List<string>();
    public List<string> dependAssets = new List<string>();
    public string parent = string.Empty;
    public List<string> children = new List<string>();
    public string guid;
    public bool sceneBundle;

    /// <summary>
    /// Size after compression, used to work out dependency chains and the initial loading progress
    /// bar.
    /// </summary>
    public int compressFileSize; //压缩后大小，用于计算依赖链和游戏初始化进度条
    public string lastOutputSourcePath;
    public string lastOutputCompressPath;

    public HKBundleData()
    {
    }
}
public class BundleBuildState
{
    public string bundleName = string.Empty;
    /// <summary>
    /// version, size and changeTime start at -1, so a state that was never filled in can be told
    /// apart from a real zero.
    /// </summary>
    public int version = -1;
    public long size = -1;
    public long changeTime = -1;
    public uint crc;
    public string[] lastBuildDependencies;
}
