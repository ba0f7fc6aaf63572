/*
 * Prepares the player's own ladder lineup from local state rather than from the message. It clones
 * the hero, fills its equipment and skill string, puts it at the front of the stored layout,
 * rebuilds transformation entries and marks the strongest entry. A second later it loads the
 * ladder scene if the player is still in the main city.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using HKNetCore;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class C102708_Ladder_Battle_Ready_Back
{
	public static void parseData()
	{
		HKSpriteData data = HKSpriteManager.GetInstance().Hero.Data.HKClone();
		
		// The copy starts at full health.
		data.hp = data.hp_max;
		
		// Random.Range with ints excludes the upper bound, so the id is offset by 1 to 99999 from
		// the hero's.
		data.id = HKSpriteManager.GetInstance().Hero.Data.id + UnityEngine.Random.Range (1,100000);
		HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().myData = data;
		
		HKEmployeeVo vo = new HKEmployeeVo();
		vo.type = EmployeeType.Hero;
		data.ai_type = new List<int>();
		data.avatarid = string.Empty;
		
		data.items = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().GetRoleEquip();
		
		if(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWing != null)
		{
			data.items.Add(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWing);
		}
		if(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionCoat != null)
		{
			data.items.Add(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionCoat);
			
		}
		if(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWeapon != null)
		{
			data.items.Add(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWeapon);
		}
		
		string skill = string.Empty;
		
		Dictionary<int, HKSpellItemData> spellList = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData;
		// 当前配置的技能
		Dictionary<int,int> selfSpellItemdata = HKSpellDataManager.GetInstance().GetSpellListByOcc((HKSpriteDefine.HKPlayerState)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation);
		
		
		// Skill ids come from every key group; each one present in m_spellData and matching the
		// hero's occupation adds "id|level#", and the final '#' is cut.
		List<List<int>> keyGroup = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_keyDic.Values.ToList();
		
		for(int k = 0;k<keyGroup.Count;k++)
		{
			List<int> keyCategory = keyGroup[k];
			for(int i = 0;i<keyCategory.Count;i++)
			{
				int spellKeyId = keyCategory[i];
				HKSpellItemData spell = spellList[spellKeyId];
				if(spell != null)
				{
					HKSpellDataBase spellBase = HKSpellDataManager.GetInstance().GetSpellDataById(spellKeyId);
					if(spellBase != null && spellBase.occupation_id == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation)
					{
						skill += spell.id +"|"+ spell.level;
						skill += "#";
					}
				}
			}
		}
		
		if(skill.EndsWith("#"))
		{
			skill = skill.Substring(0,skill.Length - 1);
		}
		
		data.skill = skill;
		
		
		List<HKEmployeeVo> employeeLayoutList = HKLadderDataManager.GetInstance().employeeLayoutList;
		
		vo.playerData = data.HKClone();
		// If the layout already starts with a hero entry, it is replaced, so repeated calls keep
		// only one hero at index 0.
		if(employeeLayoutList.Count > 0 && employeeLayoutList[0].type == EmployeeType.Hero)
		{
			employeeLayoutList.RemoveAt(0);
		}
		employeeLayoutList.Insert(0,vo);
		string mainPlayerSkill = string.Empty;
		for(int i = 0;i<employeeLayoutList.Count;i++)
		{
			vo = employeeLayoutList[i];
			// Transformation entries get a fresh clone of the hero with the transformation's name,
			// occupation and element. Their skill string holds that occupation's spells that are
			// present in m_spellData.
			if(vo.type == EmployeeType.Turned)
			{
				mainPlayerSkill = string.Empty;
				Dictionary<int, int> allSkills = HKSpellDataManager.GetInstance().GetSpellListByOcc((HKSpriteDefine.HKPlayerState)vo.turnedData.turned_type);
				foreach(KeyValuePair<int,int> kvp in allSkills)
				{
					if(HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.ContainsKey(kvp.Key))
					{
						mainPlayerSkill += kvp.Key + "|" + kvp.Value + "#";
					}
				}
				if(mainPlayerSkill.EndsWith("#"))
				{
					mainPlayerSkill = mainPlayerSkill.Substring(0,mainPlayerSkill.Length - 1);
				}
				vo.playerData = data.HKClone();
				
				vo.playerData.m_name_i18n =vo.turnedData.name_i18n;
				vo.playerData.occupation = vo.turnedData.turned_type;
				vo.playerData.m_element = vo.playerData.occupation;
				vo.playerData.skill = mainPlayerSkill;
			}
		}

		HKEmployeeVo maxValueEmployeeData = null;
		for(int i = 0; i < employeeLayoutList.Count; i++)
		{
			vo = employeeLayoutList[i];
			// playerData is checked first, so hero and transformation entries both use their
			// cloned attack, while mercenaries use their own attack.
			if(vo.playerData != null)
			{
				vo.attack_order = (int)vo.playerData.attack;
			}else if(vo.mercenData != null)
			{
				vo.attack_order = vo.mercenData.attack;
			}else if(vo.turnedData != null)
			{
				vo.attack_order = (int)data.attack + vo.turnedData.add_atk;
			}
			
			// The comparison is strict, so on equal attack the earliest entry in the layout stays
			// marked isBest.
			if (maxValueEmployeeData == null || vo.attack_order > maxValueEmployeeData.attack_order)
			{
				maxValueEmployeeData = vo;
			}
		}

		if(maxValueEmployeeData!=null)
			maxValueEmployeeData.isBest = true;
		
		HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().AutoFollow = true;
		HKAudio.Stop("Sound_BGM_Loding_2");
		// vp_Timer.In(1, ...) defers the check; outside the main city the waiting window stays
		// open and no scene loads.
		vp_Timer.In(1,()=>{	

			if(CommonTools.IsInMainCity())
			{
				HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
				HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene("HKScene_PveTianTi");
			}
		});
		
	}
}
