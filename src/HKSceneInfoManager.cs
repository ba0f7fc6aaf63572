/*
 * Caches scene runtime info entries by scene name. LoadSceneInfo reads the HKSceneRunTimeInfos
 * config, falling back to the Resources copy, and fills the dictionary. GetSceneInfoByName serves
 * hits from the cache and reloads once on a miss.
 */
using System.Collections.Generic;

public class HKSceneInfoManager : HKSingletonMonoBehaviour<HKSceneInfoManager>
{
	private readonly Dictionary<string, HKSceneInfoItem> sceneInfoItems = new Dictionary<string, HKSceneInfoItem>();

	public void LoadSceneInfo(System.Action _action)
	{
		// The bundle config is tried first; the Resources copy is used only when that load returns
		// null.
		HKRuntimeSceneInfo _loadSceneInfo = (HKRuntimeSceneInfo)HKResLoad.GetInstance().LoadConfig("HKSceneRunTimeInfos");
		if (_loadSceneInfo == null)
		{
			_loadSceneInfo = UnityEngine.Resources.Load<HKRuntimeSceneInfo>("DataBaseTables/HKSceneRunTimeInfos");
		}
		if (_loadSceneInfo.runTimeScenInfos.Count > 0)
		{
			for (int i = 0; i < _loadSceneInfo.runTimeScenInfos.Count; i++)
			{
				HKSceneInfoItem _tempItem = _loadSceneInfo.runTimeScenInfos[i];
				// Null entries are skipped. A later entry with the same sceneName replaces an
				// earlier one, and the dictionary is never cleared, so a reload only adds or
				// overwrites.
				if (_tempItem == null)
				{
					continue;
				}
				sceneInfoItems[_tempItem.sceneName] = _tempItem;
			}
		}
		if (_action != null)
		{
			_action();
		}
	}

	public HKSceneInfoItem GetSceneInfoByName(string _sceneName)
	{
		// A null or empty name returns null without a lookup.
		if (string.IsNullOrEmpty(_sceneName))
		{
			return null;
		}
		HKSceneInfoItem _existItem = null;
		if (sceneInfoItems.TryGetValue(_sceneName, out _existItem))
		{
			return _existItem;
		}
		// On a miss the whole config is reloaded once and the lookup retried; a name still absent
		// gives null.
		LoadSceneInfo(null);
		if (sceneInfoItems.TryGetValue(_sceneName, out _existItem))
		{
			return _existItem;
		}
		return null;
	}
}
