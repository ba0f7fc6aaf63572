/*
 * Singleton lookup of local audio config, keyed by auidoName. LoadAllAudioLocalData reads a config
 * asset from Resources into the dictionary and then runs the callback. HKAudio's dynamic loaders
 * call GetAudioLocalData to find a clip's bundle path.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/**
* 类名: HKAudioLocalDataManager.cs
* 描述: 本地音频配置管理器
*/
public class HKAudioLocalDataManager : HKSingletonMonoBehaviour<HKAudioLocalDataManager>
{
	public Dictionary<string, HKAudioLocalItem> audioLocalDatas = new Dictionary<string, HKAudioLocalItem>();

	public void LoadAllAudioLocalData(Action _action)
	{
		if(string.IsNullOrEmpty("HKAsset/HKLocalData/Audio/HKAudioLocalData"))
		{
			return;
		}
		
		HKAudioLocalConfig localConfig = Resources.Load<HKAudioLocalConfig>("HKAsset/HKLocalData/Audio/HKAudioLocalData");
		
		if(localConfig.Datas.Count > 0)
		{
			foreach(HKAudioLocalItem localItem in localConfig.Datas)
			{
				if(null == localItem)
				{
					continue;
				}
				
				// When names are duplicated, the entry that comes last in the list is kept.
				if(audioLocalDatas.ContainsKey(localItem.auidoName))
				{
					audioLocalDatas.Remove(localItem.auidoName);
				}
				
				audioLocalDatas.Add(localItem.auidoName,localItem);
			}
		}
		
		// The callback runs after loading, even when the list is empty.
		if(null != _action)
		{
			_action();
		}
	}
	
	/// <summary>
	/// 获取音频本地数据
	/// </summary>
	public HKAudioLocalItem GetAudioLocalData(string _audioName)
	{
		//防止字符串为空
		if(string.IsNullOrEmpty(_audioName))
		{
			return null;
		}
		
		// Empty and unknown names both give null, which the audio loaders log and then skip.
		HKAudioLocalItem resultItem = null;
		
		//存在
		if(audioLocalDatas.TryGetValue(_audioName,out resultItem))
		{
			return resultItem;
		}
		
		return null;
	}
}
