/*
 * ScriptableObject that records one game version number and a list of per-asset content entries.
 */
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using UnityEngine;



/// <summary>
/// 各个资源的版本记录
/// </summary>
[Serializable]
public class HKVersion : ScriptableObject
{
    //游戏版本 统一管理
	public int GameVersion;
    //
    public List<HKAssetContentItem> items = new List<HKAssetContentItem>();
    
    public HKVersion()
    {
    }
}
