/*
 * Syncs world boss HP: reads id and HP pairs, then matches them by numeric local id against the
 * world monsters currently loaded. An empty list kills every world monster. Otherwise a monster
 * missing from the list or at HP 0 dies, and the rest take the new HP and refresh the boss HP
 * display.
 */
using System.Collections.Generic;
using UnityEngine;


public class C_101332_WorldBossHP_Back
{
	public static void parseData()
	{
		byte count = HKNetCore.HKNetWorkMessageBack.ReadByte();
		Dictionary<int, int> hpDict = new Dictionary<int, int>();

		for (int i = 0; i < count; i++)
		{
			int id = HKNetCore.HKNetWorkMessageBack.ReadInt();
			int hp = HKNetCore.HKNetWorkMessageBack.ReadInt();
			// Dictionary.Add throws on a repeated id.
			hpDict.Add(id, hp);
		}

		Dictionary<int, HKSpriteMonsterL> dictMonster = new Dictionary<int, HKSpriteMonsterL>();
		foreach (KeyValuePair<string, HKSpriteMonsterL> pair in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().monsters)
		{
			if (pair.Value.isWorldMonster)
			{
				// LocalId must parse as an int, or int.Parse throws.
				dictMonster.Add(int.Parse(pair.Value.LocalId), pair.Value);
			}
		}

		// When both collections are empty, nothing happens.
		if (dictMonster.Count == 0 && hpDict.Count > 0)
		{
			HKDebug.Error("异常:世界boss同步血量，但是怪物集合中没有世界boss的怪物", HKDebug.HKDEBUG);
			return;
		}
		
		if (hpDict.Count == 0)
		{
			foreach (KeyValuePair<int, HKSpriteMonsterL> pair in dictMonster)
			{
				pair.Value.Dead();
			}
		}
		else
		{
			// Example: ids 5 and 7 loaded with list {5: 800}; 5 gets HP 800 and 7 dies.
			foreach (KeyValuePair<int, HKSpriteMonsterL> pair in dictMonster)
			{
				if (!hpDict.ContainsKey(pair.Key))
				{
					dictMonster[pair.Key].Dead();
				}
				else
				{
					if (hpDict[pair.Key] == 0)
					{
						dictMonster[pair.Key].Dead();
					}
					else
					{
						dictMonster[pair.Key].Data.hp = hpDict[pair.Key];
						HKBossNameHpWindow.BossHpChange(dictMonster[pair.Key]);
					}
				}
			}
		}
	}
}
