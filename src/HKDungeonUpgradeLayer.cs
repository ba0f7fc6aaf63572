/*
 * Drives the dungeon upgrade rows. On Awake, each assigned HKDungeonUpgradeItem is initialised
 * with the level at the same index in the model's level list, and each time the object is enabled
 * the rows are refreshed. Awake runs before the first OnEnable, so the rows are filled before
 * their first refresh. Levels beyond the number of rows are skipped.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKDungeonUpgradeLayer : MonoBehaviour {

	public List<HKDungeonUpgradeItem> m_dungeonUpgradeItems = new List<HKDungeonUpgradeItem>();

	void Awake() 
	{
		InitWithLayer();
	}

	void OnEnable()
	{
		UpgradeLayer();
	}


	void InitWithLayer()
	{
		List<int> dungeonLevelList = HKDungeonModelManager.GetInstance().GetAllDungeonLevel();

		for (int i = 0; i < dungeonLevelList.Count; i++) 
		{
			if(m_dungeonUpgradeItems.Count > i)
			{
				HKDungeonUpgradeItem item = m_dungeonUpgradeItems[i];
				item.InitWithLayer(dungeonLevelList[i]);
			}
		}
		
	}

 	/// <summary>
 	/// Public so it can be run again after an upgrade. It assumes the same index pairing of levels
 	/// and rows used by InitWithLayer.
 	/// </summary>
 	public void UpgradeLayer()
	{
		List<int> dungeonLevelList = HKDungeonModelManager.GetInstance().GetAllDungeonLevel();

		for (int i = 0; i < dungeonLevelList.Count; i++) 
		{
			if(m_dungeonUpgradeItems.Count > i)
			{
				HKDungeonUpgradeItem item = m_dungeonUpgradeItems[i];
				item.UpgradeLayer();
			}
		}
		

	}
}
