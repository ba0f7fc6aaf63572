/*
 * Decodes a ladder rival's full profile into a sprite data object and builds the rival's fight
 * lineup: the hero first, then transformation entries, then mercenaries. The profile is stored as
 * rivalData, and the lineup is passed to InstallRivalGroup. When the ladder window is open, the
 * lineup is either shown in its fight info panel or the rival is found in the stored ranking list
 * and a battle ready request is sent with that ranking. ParaseInfo turns three comma-separated
 * equipment strings into item objects.
 */
using System.Collections.Generic;
using System;
using HKNetCore;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class C102704_Ladder_Fight_Init
{
	public static void parseData()
	{
		HKSpriteData data = new HKSpriteData();
		data.ai_type = new List<int>();
		data.id = HKNetWorkMessageBack.ReadInt();
		data.m_name_i18n = HKNetWorkMessageBack.ReadString();
		data.occupation = HKNetWorkMessageBack.ReadByte();
		data.level = HKNetWorkMessageBack.ReadShort();
		data.avatarid = string.Empty;
		//装备信息
		string avatar = HKNetWorkMessageBack.ReadString();
		string strengthen = HKNetWorkMessageBack.ReadString();
		string stone = HKNetWorkMessageBack.ReadString();

		data.items = ParaseInfo(avatar,strengthen,stone);
		//属性
		HKProperty property;
		// Each property is a key byte followed by a value whose width depends on the key's
		// ValueType: 1 reads an int, 2 reads a long, and anything else reads a float.
		int propertyCount = HKNetWorkMessageBack.ReadByte();
		for(int i = 0; i < propertyCount; i++)
		{
			property = new HKProperty();
			property.propertyKey = HKNetWorkMessageBack.ReadByte();
			
			HKPropertyType type = HKSpritePropertyDefine.GetPropertyType(property.propertyKey);
			if(type.ValueType == 1)
			{
				property.int_value = HKNetWorkMessageBack.ReadInt();
				HKSpritePropertyDefine.SetValue(property.propertyKey,property.int_value,data);
			}else if(type.ValueType == 2)
			{
				property.long_value = HKNetWorkMessageBack.ReadLong();
				HKSpritePropertyDefine.SetValue(property.propertyKey,property.long_value,data);
				
			}else
			{
				property.float_value = HKNetWorkMessageBack.ReadFloat();
				HKSpritePropertyDefine.SetValue(property.propertyKey,property.float_value,data);
			}
		}
		data.m_element = HKNetWorkMessageBack.ReadByte();
		//技能信息
		Dictionary<int,int> skillList = new Dictionary<int, int>();
		int skillCount = HKNetWorkMessageBack.ReadByte();
		for(int i = 0; i <skillCount;i++)
		{
			int spellId = HKNetWorkMessageBack.ReadInt();
			int spellLvl = HKNetWorkMessageBack.ReadShort();
			skillList.Add(spellId,spellLvl);
		}
		// Stone entries are read in full even when discarded, so the stream stays aligned; only
		// ids present among the skills and not 0 are kept, as "&stoneId|lv".
		int sjCount = HKNetWorkMessageBack.ReadByte();
		Dictionary<int,string> stoneList = new Dictionary<int, string>();
		for(int i = 0; i <sjCount;i++)
		{
			int id = HKNetWorkMessageBack.ReadInt();
			int stoneId = HKNetWorkMessageBack.ReadInt();
			int lv = HKNetWorkMessageBack.ReadByte();
			if(skillList.ContainsKey(id))
			{
				if(id == 0)
					continue;
				HKDebug.Log("skillID:"+id);
				stoneList.Add(id,"&"+stoneId+"|"+lv);
			}
			
		}
		//组装skill信息
		string skills = String.Empty;
		foreach(KeyValuePair<int,int> kvp in skillList)
		{
			// Each entry is built as id|level plus an optional &stone|lv, and entries are joined
			// by '#'. For example, 101|3&7|2#102|1# becomes 101|3&7|2#102|1 once the trailing '#'
			// is cut.
			skills += kvp.Key+"|"+(kvp.Value) + (stoneList.ContainsKey(kvp.Key)? stoneList[kvp.Key]: string.Empty) + "#";
		}
		if(skills.EndsWith("#"))
		{
			skills = skills.Substring(0,skills.Length - 1);
		}
		
		data.skill = skills;
		//移动速度
		data.move_speed = 8;
		// rivalData holds this object, while the lineup entries below are built from HKClone of
		// it.
		HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().rivalData = data;
		
		//组装战斗队列
		List<HKEmployeeVo> fightSquareList = new List<HKEmployeeVo>();
		
		HKEmployeeVo fightVo = new HKEmployeeVo();
		fightVo.type = EmployeeType.Hero;
		fightVo.playerData = data.HKClone();
		fightVo.attack_order = (int)data.attack;
		fightSquareList.Add(fightVo);
		
		//添加变身队列
		int turnedCount = HKNetWorkMessageBack.ReadByte();
		for(int i = 0;i<turnedCount;i++)
		{
			fightVo = new HKEmployeeVo();
			fightVo.type = EmployeeType.Turned;
			fightVo.playerData = data.HKClone();
			// Each transformation entry starts from a clone of the hero data with a fresh empty
			// ai_type list, then takes its name, occupation and element from the transformation
			// data.
			fightVo.playerData.ai_type = new List<int>();
			int turnedType = HKNetWorkMessageBack.ReadShort();
			HKDebug.Log("变身类型:"+turnedType);
			
			fightVo.turnedData = HKSpriteBaseModelManager.GetInstance().GetTurnedData(turnedType);
			fightVo.playerData.m_name_i18n = fightVo.turnedData.name_i18n;
			fightVo.playerData.occupation = fightVo.turnedData.turned_type;
			fightVo.playerData.m_element = fightVo.playerData.occupation;
			
			// Attack order adds the transformation's add_atk to the hero's attack; for attack 500
			// and add_atk 120 it is 620.
			fightVo.attack_order = fightVo.turnedData.add_atk + (int)data.attack;
			fightSquareList.Add(fightVo);
		}
		
		//雇佣兵
		turnedCount = HKNetWorkMessageBack.ReadByte();
		for(int i = 0;i<turnedCount;i++)
		{
			HKMercenBaseData mercenData = new HKMercenBaseData();
			// The mercenary id is its loop index, so the first mercenary gets 0 and the second
			// gets 1; that id is also passed when its skill string is parsed.
			mercenData.id = i;
			mercenData.configId = HKNetWorkMessageBack.ReadInt();
			mercenData.starServer = HKNetWorkMessageBack.ReadByte();
			// The model is looked up by config id and star before the level and properties are
			// written onto it, so the lookup must return a model.
			mercenData.model = HKMercenModelManager.GetInstance().GetMercenSpellModel(mercenData.configId,mercenData.starServer);
			
			mercenData.model.level = (ObscuredInt)HKNetWorkMessageBack.ReadShort();
			
			mercenData.level = (int)mercenData.model.level;
			
			mercenData.haloId = HKNetWorkMessageBack.ReadByte();
			mercenData.haloLevel = HKNetWorkMessageBack.ReadByte();
			//技能
			string skill = HKNetWorkMessageBack.ReadString();
			
			mercenData.spellData = CommonTools.GetMercenSpellByStr(mercenData.id, skill);
			//属性
			int proCount = HKNetWorkMessageBack.ReadByte();
			for(int j = 0; j <proCount;j++)
			{
				property = new HKProperty();
				property.propertyKey = HKNetWorkMessageBack.ReadByte();
				
				HKPropertyType type = HKSpritePropertyDefine.GetPropertyType(property.propertyKey);
				if(type.ValueType == 1)
				{
					property.int_value = HKNetWorkMessageBack.ReadInt();
					HKSpritePropertyDefine.SetValue(property.propertyKey,property.int_value,mercenData.model);
				}else if(type.ValueType == 2)
				{
					property.long_value = HKNetWorkMessageBack.ReadLong();
					HKSpritePropertyDefine.SetValue(property.propertyKey,property.long_value,mercenData.model);
					
				}else
				{
					property.float_value = HKNetWorkMessageBack.ReadFloat();
					HKSpritePropertyDefine.SetValue(property.propertyKey,property.float_value,mercenData.model);
				}
			}
			// hp_max is set from hp only after all properties are applied, so a received hp value
			// defines both.
			mercenData.model.hp_max = mercenData.model.hp;
			mercenData.hp = (int)mercenData.model.hp;
			mercenData.attack = (int)mercenData.model.attack;
			mercenData.defense = (int)mercenData.model.defence;
			mercenData.critical = (int)mercenData.model.critical;
			mercenData.critical_break = (int)mercenData.model.critical_break;
			// The multiples are cast through float to int, so the fraction is dropped: 1.5 becomes
			// 1.
			mercenData.critical_break_multiple = (int)(float)mercenData.model.critical_break_multiple;
			mercenData.critical_multiple = (int)(float)mercenData.model.critical_multiple;
			fightVo = new HKEmployeeVo();
			fightVo.type = EmployeeType.Mercen;
			fightVo.mercenData = mercenData;
			fightVo.attack_order = mercenData.attack;
			fightSquareList.Add(fightVo);
		}
		
		HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().InstallRivalGroup(fightSquareList);
		HKLadderWindow ladderWindow = HKUIManager.GetInstance().GetWindow<HKLadderWindow>(HKUIDefine.WindowType.LadderWindow);
		if(ladderWindow != null && ladderWindow.IsOpen)
		{
			// When fightInfo sits at local position zero, the rival lineup is shown at once. Any
			// other position sends a battle ready request instead.
			if(ladderWindow.fightInfo.transform.localPosition == Vector3.zero)
			{
				ladderWindow.fightInfo.SetRivalEmployeeData(fightSquareList);
				HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
			}else
			{
				List<HKLadderVo> rankingList = HKLadderDataManager.GetInstance().ladderRankingList;
				for(int i = 0;i<rankingList.Count;i++)
				{
					// The rival's id is matched against heroId; only the first match sends a
					// request, and no match sends none.
					if(data.id == rankingList[i].heroData.heroId)
					{
						HKRequestManager.getInstance().ReqLadderBattleReady(rankingList[i].ranking);
						break;
					}
				}
				// The waiting window is closed after a delay of 2 through DelayExecute, whether or
				// not a match was found.
				HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2,()=>{HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();});
			}
			
		}
	}
	/// <summary>
	/// Returns null when the three lists differ in length. Otherwise it builds one item per entry
	/// whose id parses and is known to the item data manager, skipping non-numeric ids silently and
	/// logging unknown ones.
	/// </summary>
	private static List<HKItemDataL> ParaseInfo(string _avatar, string _strengthen, string _stone)
	{
		//装备数目是否符合
		string stoneStr = _stone;
		
		string strengthenStr = _strengthen;
		
		string[] equipArr = _avatar.Split(',');
		
		string[] stoneArr = stoneStr.Split(',');
		
		string[] strengtheArr = strengthenStr.Split(',');
		
		if(equipArr.Length <= 0 || stoneArr.Length <= 0)
		{
			HKDebug.Log("角色没有装备");
			return null;
		}
		else
		{
			if(equipArr.Length != stoneArr.Length)
			{
				HKDebug.Log("装备长度和宝石长度不符合");
				return null;
			}
			
			if(equipArr.Length != strengtheArr.Length)
			{
				HKDebug.Log("装备长度和强化信息长度不符合");
				return null;
			}
		}
		
		List<HKItemDataL> equipData = new List<HKItemDataL>();
		
		for(int i = 0;i < equipArr.Length;i++)
		{
			string equipStr = equipArr[i];
			
			string stoneChild = stoneArr[i];
			
			string strengheChild = strengtheArr[i];
			
			int equipId;
			
			if(int.TryParse(equipStr,out equipId))
			{
				HKItemDataBase tmpItemData = HKItemDataManager.GetInstance().GetItemDataById(equipId);
				
				if(tmpItemData == null)
				{
					HKDebug.Error("获取装备基础信息失败 = "+equipId);
				}
				else
				{
					HKItemDataL equipItem = new HKItemDataL();
					
					equipItem.itemModelId = equipId;
					
					equipItem.itemModel = tmpItemData;
					
					// The item's position comes from its base data's equipment_position, not from
					// its index in the string.
					equipItem.postion = (short)tmpItemData.equipment_position;
					
					int strengtheId;
					
					// A strengthen value that does not parse leaves strengthenGrade unset by this
					// method.
					if(int.TryParse(strengheChild,out strengtheId))
					{
						equipItem.strengthenGrade = strengtheId;
					}
					
					if(!string.IsNullOrEmpty(stoneChild))
					{
						// Stones for one item are separated by ';' and non-numeric parts are
						// dropped, so "3;x;5" gives stone ids 3 and 5.
						string[] stoneChildArr = stoneChild.Split(';');
						
						if(stoneChildArr.Length > 0)
						{
							List<int> stoneIdList = new List<int>();
							
							for(int j = 0;j<stoneChildArr.Length;j++)
							{
								string stoneChildStr = stoneChildArr[j];
								
								int sId;
								
								if(int.TryParse(stoneChildStr,out sId))
								{
									stoneIdList.Add(sId);
								}
							}
							
							equipItem.StoneIds = stoneIdList.ToArray();
						}
					}
					
					equipData.Add(equipItem);
				}
			}
		}
		return equipData;
	}
}
