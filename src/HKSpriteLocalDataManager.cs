/*
 * Loads a Resources asset of local sprite items into a dictionary keyed by each item's avator
 * string, then answers lookups by avatar. A full avatar string is cut at '@' and only its first
 * part is used as the key. Outside play mode, a lookup on an empty dictionary loads the asset
 * first, so editor code can query without calling LoadSpriteLocalData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 精灵本地数据管理
/// </summary>
public class HKSpriteLocalDataManager : HKSingletonMonoBehaviour<HKSpriteLocalDataManager>
{
    private static Action atn;
    /// <summary>
    /// [avator, SpriteLocalItem]
    /// </summary>
    public Dictionary<string, HKSpriteLocalItem> spriteLocalDatas = new Dictionary<string, HKSpriteLocalItem>();

    public HKSpriteLocalDataManager() { }

    /// <summary>
    /// 加载本地精灵数据
    /// </summary>
    public void LoadSpriteLocalData(Action _action)
    {
        HKSpriteLocalConfig _spriteLocalData = Resources.Load<HKSpriteLocalConfig>("HKAsset/HKLocalData/Sprite/HKSpriteLocalData");
        if (null == _spriteLocalData)
        {

            HKDebug.Error("无法加载到精灵本地数据", "HKDEBUG");
            // Returns without calling the callback, which is called only on success.
            return;
        }

        // Clearing comes after the asset check, so a failed load keeps any entries from an earlier
        // load.
        spriteLocalDatas.Clear();

        foreach (HKSpriteLocalItem _spriteLocalItem in _spriteLocalData.spriteLocalItems)
        {

            if (_spriteLocalItem == null) { continue; }
            // When two items share an avator, the one listed first in the asset wins.
            if (!spriteLocalDatas.ContainsKey(_spriteLocalItem.avator)) { spriteLocalDatas.Add(_spriteLocalItem.avator, _spriteLocalItem); }
        }

        HKDebug.Log("精灵本地数据加载完成", "g", "HKDEBUG");
        if (_action != null)
        {
            _action();
        }
    }


    /// <summary>
    /// 根据精灵信息的模型avatar来获得精灵本地数据
    /// </summary>
    /// <param name="_modelAvatar"></param>
    /// <returns></returns>
    public HKSpriteLocalItem GetSpriteLocalDateByModelAvatar(string _modelAvatar)
    {
        if (string.IsNullOrEmpty(_modelAvatar)) { return null; }

        CheckDataWithEditorMode();

        HKSpriteLocalItem _spriteLocalItem = null;
        if (spriteLocalDatas.TryGetValue(_modelAvatar, out _spriteLocalItem))
        {
            return _spriteLocalItem;
        }
        return null;
    }


    public HKSpriteLocalItem GetSpriteLocalDataByAvatar(string _avatar)
    {
        if (string.IsNullOrEmpty(_avatar)) { return null; }

        // For example, "hero@idle" splits into "hero" and "idle", and "hero" becomes the key. A
        // string without '@' is used whole.
        string[] _avatarStrArray = _avatar.Split('@');

        if (_avatarStrArray.Length >= 1)
        {
            string _modelAvatar = _avatarStrArray[0];
            return GetSpriteLocalDateByModelAvatar(_modelAvatar);
        }

        return null;
    }



    /// <summary>
    /// 基于编辑器检查数据
    /// </summary>
    private void CheckDataWithEditorMode()
    {
        // In play mode nothing is loaded here, so LoadSpriteLocalData must have run before
        // lookups. The empty callback only fills the required parameter.
        if (!Application.isPlaying && spriteLocalDatas.Count <= 0)
        {
            LoadSpriteLocalData(()=>{ });
        }
    }
}
