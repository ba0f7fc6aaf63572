/*
 * Keeps the client-side copy of the player's mercenaries from the server, together with the main
 * team slots, the trial slots, the soul items and the material picks for star-up and level-up.
 * Server updates enter through UpdateData, UpdateShiLianMercenIndex, UpdateMercenHun and
 * MercenResonanceUpLevel_Back. These rewrite the shared lists and dictionaries and, when a window
 * is open, push a refresh to it. Query methods read that same state, plus ladder and dungeon
 * occupancy lists from other singletons, to decide which mercenaries are busy, which may be used
 * as material, and which tip to show. GetFightMercenList and GetFightStrForList read occupancy
 * cached by ResetAllSystemFight, so that cache must be filled first.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
using UnityEngine;
// 玩家佣兵数据
public class HKMercenNetData : HKSingletonMonoBehaviour<HKMercenNetData>
{
	public HKMercenBaseData tunshi_Mercen;
	public HKMercenBaseData jinjie_Mercen;
	// 接收技能升级材料佣兵
	public int UseSkillStoneMercenId;
	// 材料库：吞噬佣兵中返回
	public List<HKMercenBaseData> materialList = new List<HKMercenBaseData>();
	// 进阶吞噬材料表
	public List<HKMercenAndItemModel> upGradeMaterialList = new List<HKMercenAndItemModel>();
	// 玩家佣兵数据
	public List<HKMercenBaseData> m_mercenNetData = new List<HKMercenBaseData>();

	// 玩家拥有的佣兵种类
	public List<int> m_hadMercenKind = new List<int>();
	// 设置出战佣兵数量
	public int PositionNum;
	// 设置出战位置
	public Dictionary<int, int> m_indexDic = new Dictionary<int, int>();
	/// <summary>
	/// Maps trial slot number to mercenary server id. Entries are only overwritten, never removed
	/// outside ClearData, so a value of 0 marks an emptied slot, which GetShilianSetMercenNum
	/// skips.
	/// </summary>
	public Dictionary<int, int> m_shilianIndexDic = new Dictionary<int, int>();
	// 佣兵之魂
	public Dictionary<int, MercenHunItemModel> m_mercenHunNetData = new Dictionary<int, MercenHunItemModel>();
	public Dictionary<int, int> mercenResonanceMaxLevel = new Dictionary<int, int>();

	public int mercenMaxGrade = 5;
	public int mercenMaxStar = 5;
	public int getMercenHaloForNum = 1;

	/// <summary>
	/// Ladder and dungeon occupancy snapshots, replaced by ResetAllSystemFight and read by
	/// GetFightMercenList and GetFightStrForList; they start as empty lists.
	/// </summary>
	private List<int> mercenLadderListTemp = new List<int>();
	private List<int> mercenDungeonListTemp = new List<int>();

	// 更新佣兵数据
	public void UpdateData(HKMercenBaseData _data)
	{
		// Linear search by server id: a match is replaced in place, otherwise the record is
		// appended, so records that arrive here appear once per id.
		int index = -1;
		int len = m_mercenNetData.Count;
		for(int i = 0; i < len; i++)
		{
			HKMercenBaseData oldData = m_mercenNetData[i];
			if(oldData.id == _data.id)
			{
				index = i;
				break;
			}
		}
		if(index >= 0)
		{
			m_mercenNetData[index] = _data;
		}
		else
		{
			m_mercenNetData.Add(_data);
		}
		// Slot bookkeeping runs on every update, so a record whose index is outside 1 to 3 is
		// taken out of the team map.
		UpdateMercenIndexs(_data.id, _data.index);
		// 1.星级。先按服务器的星级排序，星级高的在前
		// 2.等级。然后按服务器的佣兵等级排序
		m_mercenNetData.Sort((HKMercenBaseData s1, HKMercenBaseData s2) =>
		{
			// Star comparison is negated for descending order, while level uses the plain
			// comparison, so equal stars go lowest level first; e.g. (3 stars, level 10) and (3
			// stars, level 5) sort as level 5 then level 10, both after any 4-star.
			int starLvlCompareRst = s1.starServer.CompareTo(s2.starServer);
			if (starLvlCompareRst != 0)
			{
				return -starLvlCompareRst;
			}
			return s1.level.CompareTo(s2.level);
		});
	}

	// 更新佣兵出战数据
	public void UpdateMercenIndexs(int _mercenId, int _index)
	{
		// This only logs: processing goes on, and an id of 0 never logs, whatever the index.
		if(_index > PositionNum && _mercenId != 0)
		{
			HKDebug.Error(string.Format("数据异常：佣兵出战位置数量只有{0}，佣兵出战设置的数据却是{1}", PositionNum, _index), "HKDEBUG");
		}

		// Looks for the slot that holds this id now; slots start at 1, so 0 means none, and if
		// several slots held it, the last one enumerated is chosen.
		int oldIndex = 0;
		foreach (KeyValuePair<int, int> mercen in m_indexDic)
		{
			if (mercen.Value == _mercenId)
			{
				oldIndex = mercen.Key;
			}
		}
		// Clearing the old slot first means that moving a mercenary from slot 1 to slot 2 leaves
		// slot 1 empty instead of holding a duplicate.
		if (oldIndex > 0)
		{
			m_indexDic.Remove(oldIndex);
		}
		// Only indexes 1 to 3 are written; any other value, such as 0, leaves the mercenary with
		// no slot once the removal above has run. With id 0 and index 2, slot 2 is stored holding
		// 0.
		for (int i = 1; i <= 3; i++)
		{
			if (_index == i)
			{
				if (m_indexDic.ContainsKey(i))
				{
					m_indexDic[i] = _mercenId;
				}
				else
				{
					m_indexDic.Add(i, _mercenId);
				}
				break;
			}
		}
	}
	//---------------------试炼 - 佣兵之地  ------------
	public void UpdateShiLianMercenIndex(int _mercenId, int _index)
	{
		// The trial area has a fixed three slots, used here for the range check in place of
		// PositionNum.
		int ShilianPositionNum = 3;
		if (_index > ShilianPositionNum && _mercenId != 0)
		{
            HKDebug.Error(string.Format("数据异常：佣兵出战位置数量只有{0}，佣兵出战设置的数据却是{1}", PositionNum, _index), "HKDEBUG");
		}
		// Any index is stored, even one above three after the log, and the mercenary's earlier
		// trial slot is not cleared.
		if (m_shilianIndexDic.ContainsKey(_index))
		{
			m_shilianIndexDic[_index] = _mercenId;
		}
		else
		{
			m_shilianIndexDic.Add(_index, _mercenId);
		}

        // The refresh is pushed only when the trial window is returned and active in the
        // hierarchy.
        var shiLianZhiDiWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ShiLianZhiDiWindow, false);
        if (shiLianZhiDiWindow != null && shiLianZhiDiWindow.activeInHierarchy)
        {
            HKShiLianZhiDiWindow window = shiLianZhiDiWindow.GetComponent<HKShiLianZhiDiWindow>();
            window.OnUpdateInfo();
        }
	}
	public int GetShilianSetMercenNum()
	{
		// Counts slots with a non-zero id, so slots cleared by storing 0 are left out.
		return m_shilianIndexDic.Where((KeyValuePair<int, int> l) => l.Value != 0).Count();
	}
	//--------------试炼end-------------------
	// 更新佣兵种类数据
	public void UpdateHadMercenKind()
	{
		// Rebuilt from scratch on each call, adding each distinct configId once in the order of
		// the sorted mercenary list; UpdateData does not call this, so it must be run after
		// updates.
		m_hadMercenKind.Clear();
		int mercenCount = m_mercenNetData.Count;
		HKMercenBaseData mercenBaseData = null;
		for (int i = 0; i < mercenCount; i++)
		{
			mercenBaseData = m_mercenNetData[i];
			if (!m_hadMercenKind.Contains(mercenBaseData.configId))
			{
				m_hadMercenKind.Add(mercenBaseData.configId);
			}
		}
	}
	/// <summary>
	/// Resets picks and slot maps but leaves m_mercenNetData, the soul dictionary and PositionNum
	/// as they are.
	/// </summary>
	public void ClearData()
	{
		materialList.Clear();
		upGradeMaterialList.Clear();
		tunshi_Mercen = null; //吞噬佣兵 重置
		jinjie_Mercen = null; //进阶佣兵
		m_hadMercenKind.Clear();
		m_indexDic.Clear();
		m_shilianIndexDic.Clear();
	}
	/// <summary>
	/// 跟随佣兵生成完毕后，设置跟随佣兵信息
	/// </summary>
	public void SetFollowForMercenLoadEnd()
	{
		// Returns early when the hero already has a followMercenL, so the refresh runs only when
		// none is set.
		if(null != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.followMercenL)
		{
			return;
		}
		// 刷新飞机佣兵
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RefreshFollowMercen();
	}
	/// <summary>
	/// 预览升级佣兵
	/// </summary>
	public void MercenUpdatePreview(int updateId, List<HKMercenAndItemModel> _list)
	{
		// 显示等待菊花条
		HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().openWaittingWindow(5, string.Empty);
		// Opens the waiting window before sending the request; nothing in this method handles the
		// reply.
		HKRequestManager.getInstance().MercenUpdatePreview(updateId, _list);
	}
	/// <summary>
	/// 获取出战的第一个佣兵数据
	/// </summary>
	public HKMercenBaseData GetFirstFightMercen()
	{
		// An empty team and an empty slot 1 both give null; slots 2 and 3 are never used in its
		// place.
		if(m_indexDic.Count==0)
		{
			return null;
		}
		if(!m_indexDic.ContainsKey(1))
		{
			return null;
		}
		// Can still be null when slot 1 holds 0 or an id missing from m_mercenNetData.
		return GetMercenBaseDataById(m_indexDic[1]);
	}
	public HKMercenBaseData GetMercenBaseDataById(int _id)
	{
		// Linear scan that returns the first record with this id, or null.
		foreach(HKMercenBaseData mercenBaseData in m_mercenNetData)
		{
			if(mercenBaseData.id == _id)
			{
				return mercenBaseData;
			}
		}
		return null;
	}
	public int GetSkillLevelById(int _mercenId,int _skillId)
	{

		// Returns 0 both for an unknown mercenary and for a missing skill, which a caller cannot
		// tell apart from a skill at level 0.
		HKMercenBaseData mercenBaseData = GetMercenBaseDataById(_mercenId);
		if(mercenBaseData == null)
		{
			return 0;
		}
		KeyValuePair<int, int> _spellData;
		// spellData is indexed here, and each element pairs a skill id (Key) with its level
		// (Value).
		for(int i =0;i<mercenBaseData.spellData.Count;i++)
		{
			_spellData = mercenBaseData.spellData[i];
			if(_spellData.Key== _skillId)
			{
				return _spellData.Value;
			}
		}
		return 0;
	}
	public int GetSkillLevelById(HKMercenBaseData _mercenBaseData,int _skillId)
	{
		KeyValuePair<int, int> _spellData;
		// Same scan on a record the caller already holds; the argument must be non-null, as there
		// is no check.
		for(int i =0;i<_mercenBaseData.spellData.Count;i++)
		{
			_spellData = _mercenBaseData.spellData[i];
			if(_spellData.Key== _skillId)
			{
				return _spellData.Value;
			}
		}
		return 0;
	}

	//============进阶吞噬Start-===============
	//===进阶吞噬==========start  ===
	/// <summary>
	/// 星级验证
	/// </summary>
	public bool VerifyUpStarForStarGrade(HKMercenBaseData _mercenBaseData, bool isShowTips = false)
	{
		// Star 5 and above fails; e.g. starServer 4 passes and 5 fails.
		if(_mercenBaseData.starServer >= 5)
		{
			if(isShowTips)
			{
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("佣兵星级已满，无法继续提升");
			}
			return false;
		}
		return true;
	}
	/// <summary>
	/// 道具验证
	/// </summary>
	public bool VerifyUpStarForItemNum(Table_MercenStarUpgradeModel starUpModel, bool isShowTips = false)
	{
		// Owned count is compared with the table row's item_num, and equality passes, so owning
		// exactly item_num is enough.
		int itemNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(starUpModel.item_id);
		int needNum = starUpModel.item_num;
		if(itemNum < needNum)
		{
			if(isShowTips)
			{
				HKItemDataBase itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(starUpModel.item_id);
				// The item name falls back to empty text when the item is not in the item table.
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("{0}不足",itemData==null?string.Empty:itemData.name_i18n));
			}
			return false;
		}
		return true;
	}
	/// <summary>
	/// 所需要的佣兵数量验证
	/// </summary>
	public bool UpStarHaveMercenNum(Table_MercenStarUpgradeModel startUpModel, bool isShowTips = false)
	{
		// A row that needs zero material mercenaries returns false; any other count returns true
		// without checking what is owned.
		if(startUpModel.mercen_model_num == 0)
		{
			if(isShowTips)
			{
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("此次升星不需要材料佣兵");
			}
			return false;
		}
		return true;
	}
	/// <summary>
	/// 获取可添加到升星列表中的材料佣兵列表（相同类型的佣兵）
	/// </summary>
	public List<HKMercenBaseData> GetUpStarSameType(HKMercenBaseData currMercenData, int _mercenId, bool isShowTips = false)
	{
		// Collects each owned mercenary with this configId, but only when more than one mercenary
		// is owned in total; with one, the result is always empty.
		List<HKMercenBaseData> resultList = new List<HKMercenBaseData>();
		List<HKMercenBaseData> dataList = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_mercenNetData;
		if (dataList.Count > 1)
		{
			HKMercenBaseData mercenBaseData;
			for (int i = 0; i < dataList.Count; i++)
			{
				mercenBaseData = dataList[i];
				if (mercenBaseData.configId == _mercenId)
				{
					resultList.Add(mercenBaseData);
				}
			}
		}
		// 避免变成材料佣兵
		if (resultList.Contains(currMercenData))
			resultList.Remove(currMercenData);
		// The target itself was removed above by reference, so a player with two of the same kind
		// gets one candidate.
		if(resultList.Count == 0 && isShowTips)
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("没有相同的材料佣兵");
		}
		return resultList;
	}
	/// <summary>
	/// 获取可添加到升星列表中的材料佣兵列表（满足配置数量的佣兵）
	/// </summary>
	public List<HKMercenBaseData> GetUpStarList(List<HKMercenBaseData> _dataList, bool isShowTips = false)
	{
		List<HKMercenBaseData> _list = new List<HKMercenBaseData>();
		// Empty input returns an empty list without fetching ladder or dungeon data.
		if(_dataList.Count ==0)
			return _list;
		// Fetched once and passed to MercenIsInFight, so the candidate checks do not refetch them.
		List<int> mercenLadderList = HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().GetMercenIds();
		List<int> mercenDungeonList = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().MercenInDungeon();
		HKMercenBaseData tempData = null;
		for( int i=0;i<_dataList.Count;i++)
		{
			tempData = _dataList[i];
			// 星级等于0
			if(tempData.starServer >0)
			{
				continue;
			}
			// Only zero-star candidates reach this point, and any mercenary in the team, trial,
			// ladder or dungeon is skipped; the result keeps input order.
			if(MercenIsInFight(tempData.id, mercenLadderList, mercenDungeonList) > 0)
			{
				continue;
			}
			_list.Add(tempData);
		}
		if(_list.Count == 0 && isShowTips)
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("没有满足自动添加的佣兵，请手动添加");
		}
		return _list;
	}
	//===进阶吞噬==========end-----===
	//============进阶吞噬End-===============
	//===== 吞食==========start  =======
	/// <summary>
	/// 经验材料数量验证
	/// </summary>
	public bool VerifyUpGradeForNum(bool isShowTips = false)
	{
		// A locked MercenTunshi module fails before anything else is checked.
		if(HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().lockModuleList.Contains(HKModuleDefine.moduleType.MercenTunshi))
		{
			return false;
		}
		// Any owned experience item is enough; otherwise owning two or more mercenaries passes,
		// and owning one fails.
		if(VerifyUpGradeForItemNum())
		{
			return true;
		}
		int _mercenNum = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_mercenNetData.Count;
		if(_mercenNum > 1)
		{
			return true;
		}
		if(isShowTips)
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("没有佣兵和经验石");
		}
		return false;
	}
	/// <summary>
	/// 经验材料道具数量验证
	/// </summary>
	public bool VerifyUpGradeForItemNum()
	{
		if(HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().lockModuleList.Contains(HKModuleDefine.moduleType.MercenTunshi))
		{
			return false;
		}
		// The three item types are tried in a fixed order and the first with any count returns
		// true. num does add up, but each step returns as soon as it is positive, so only the
		// current type's count decides.
		int itemId = (int)HKItemDefine.ItemType.Item_9441;
		int num = 0;
		itemId = (int)HKItemDefine.ItemType.Item_9441;
		num = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(itemId);
		if(num > 0)
		{
			return true;
		}
		itemId = (int)HKItemDefine.ItemType.Item_9442;
		num += HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(itemId);
		if(num > 0)
		{
			return true;
		}
		itemId = (int)HKItemDefine.ItemType.Item_9443;
		num += HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(itemId);
		if(num > 0)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 获取可升级列表
	/// </summary>
	public List<HKMercenAndItemModel> GetTunShiList(HKMercenBaseData _mercenBaseData, List<HKMercenBaseData> _tunshiList, bool isShowTips = false, int getItemMaxNum = 6)
	{
		// Returns null, not an empty list, when the module is locked, so callers must handle both.
		if(HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().lockModuleList.Contains(HKModuleDefine.moduleType.MercenTunshi))
		{
			return null;
		}
		List<HKMercenAndItemModel> _list = new List<HKMercenAndItemModel>();
		// heroMaxLevel is the value GetNextLevelExp gives for the hero's level, and needExp is the
		// gap from the mercenary's total experience to it; e.g. 1000 minus expAll 700 gives 300.
		int heroMaxLevel = HKSingletonMonoBehaviour<HKMercenModelUpgradeManager>.GetInstance().GetNextLevelExp((int)(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level));
		int needExp = heroMaxLevel - _mercenBaseData.expAll;
		int itemId = (int)HKItemDefine.ItemType.Item_9441;
		int num = 0;
		HKItemDataBase itemData = null;
		int expNum = 0;

		// Each item pass adds one entry per unit only while the remaining need is strictly greater
		// than one unit's worth, so a unit that would reach or pass the target is never added.
		// E.g. need 300 with units worth 100: 300 to 200, 200 to 100, then stop, giving two
		// entries and 100 left.
		if(_list.Count < getItemMaxNum && needExp > 0)
		{
			itemId = (int)HKItemDefine.ItemType.Item_9441;
			num = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(itemId);
			if(num > 0)
			{
				itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(itemId);
				// itemData.num is used as the experience one unit grants, and the item lookup is
				// expected to succeed.
				expNum = itemData.num;
				if(needExp > expNum)
				{
					for(int m=0;m<num;m++)
					{
						if(needExp > expNum)
						{
							needExp -= expNum;
							if(!AddUpGradeMaterialList(_list, itemId, getItemMaxNum))
							{
								break;
							}
						}
						else
						{
							break;
						}
					}
				}
			}
		}

		// The second and third item types run only while entries are below the cap and need is
		// still positive.
		if(_list.Count < getItemMaxNum && needExp > 0)
		{
			itemId = (int)HKItemDefine.ItemType.Item_9442;
			num = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(itemId);
			if(num > 0)
			{
				itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(itemId);
				expNum = itemData.num;
				if(needExp > expNum)
				{
					for(int m=0;m<num;m++)
					{
						if(needExp > expNum)
						{
							needExp -= expNum;
							if(!AddUpGradeMaterialList(_list, itemId, getItemMaxNum))
							{
								break;
							}
						}
						else
						{
							break;
						}
					}
				}
			}
		}

		if(_list.Count < getItemMaxNum && needExp > 0)
		{
			itemId = (int)HKItemDefine.ItemType.Item_9443;
			num = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(itemId);
			if(num > 0)
			{
				itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(itemId);
				expNum = itemData.num;
				if(needExp > expNum)
				{
					for(int m=0;m<num;m++)
					{
						if(needExp > expNum)
						{
							needExp -= expNum;
							if(!AddUpGradeMaterialList(_list, itemId, getItemMaxNum))
							{
								break;
							}
						}
						else
						{
							break;
						}
					}
				}
			}
		}

		// Mercenaries are tried last, cheapest first by model.exp plus expAll, under the same
		// strictly-greater rule, so the scan stops at the first one whose experience would meet or
		// pass the remaining need.
		if(_list.Count < getItemMaxNum && needExp > 0)
		{
			int _totalExp = 0;
			// A null list is filled from GetTunShiMercenList; a list that is passed in has the
			// target removed from that list itself, which the caller will see.
			if(_tunshiList == null)
			{
				_tunshiList = GetTunShiMercenList();
			}
			if(_tunshiList.Contains(_mercenBaseData))
			{
				_tunshiList.Remove(_mercenBaseData);
			}
			_tunshiList = _tunshiList.OrderBy(l=> l.model.exp + l.expAll).ToList(); // 升序
			HKMercenBaseData _data;
			for(int i=0;i<_tunshiList.Count;i++)
			{
				_data = _tunshiList[i];
				_totalExp = _data.model.exp + _data.expAll;
				if(needExp > _totalExp)
				{
					needExp -= _totalExp;
					if(!AddUpGradeMaterialList(_list, _data, getItemMaxNum))
					{
						break;
					}
				}
				else
				{
					break;
				}
			}
		}
		// An empty result, including when needExp starts at zero or below, shows the level-cap
		// tip.
		if(_list.Count == 0 && isShowTips)
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("佣兵等级不能超过角色等级，无法添加");
		}
		return _list;
	}
	/// <summary>
	/// Returns false once the list reaches the cap, which is how every loop in GetTunShiList stops;
	/// each call adds a single unit.
	/// </summary>
	private bool AddUpGradeMaterialList(List<HKMercenAndItemModel> _list , int itemId, int _itemMaxNum)
	{
		if(_list.Count >= _itemMaxNum)
		{
			return false;
		}
		HKMercenAndItemModel _data = new HKMercenAndItemModel();
		_data.type = HKMercenAndItemModel.recruityType.item;
		_data.itemId = itemId;
		_data.itemNum = 1;
		_list.Add(_data);
		return true;
	}
	/// <summary>
	/// Mercenary form of the capped add, storing the record reference with no item id or count.
	/// </summary>
	private bool AddUpGradeMaterialList(List<HKMercenAndItemModel> _list , HKMercenBaseData _mercenBaseDat, int _itemMaxNum)
	{
		if(_list.Count >= _itemMaxNum)
		{
			return false;
		}
		HKMercenAndItemModel _data = new HKMercenAndItemModel();
		_data.type = HKMercenAndItemModel.recruityType.mercen;
		_data.mercenBaseData = _mercenBaseDat;
		_list.Add(_data);
		return true;
	}
	/// <summary>
	/// 获取材料佣兵列表（排除锁住和满级的）
	/// </summary>
	public List<HKMercenBaseData> GetTunShiMercenList()
	{
		if(HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().lockModuleList.Contains(HKModuleDefine.moduleType.MercenTunshi))
		{
			return null;
		}
		// With no experience items and no second mercenary, an empty list is returned, not null.
		if(!VerifyUpGradeForNum())
		{
			return new List<HKMercenBaseData>();
		}
		List<int> mercenLadderList = HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().GetMercenIds();
		List<int> mercenDungeonList = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().MercenInDungeon();
		// Works on a copy so removals leave m_mercenNetData intact; each RemoveAt is followed by
		// i-- so the element shifted down into that index is not skipped.
		List<HKMercenBaseData> _list = new List<HKMercenBaseData>(m_mercenNetData);
		HKMercenBaseData _data = null;
		for(int i=0;i< _list.Count;i++)
		{
			_data = _list[i];
			// Grade 3 and above, any star above zero, and any mercenary busy elsewhere are
			// excluded; the target mercenary is not excluded here, which is why GetTunShiList
			// removes it.
			if(_data.model.grade >= 3)
			{
				_list.RemoveAt(i);
				i--;
				continue;
			}
			// 星级大于0
			if(_data.starServer >0)
			{
				_list.RemoveAt(i);
				i--;
				continue;
			}
			if(MercenIsInFight(_data.id, mercenLadderList, mercenDungeonList) > 0)
			{
				_list.RemoveAt(i);
				i--;
				continue;
			}
		}
		return _list;
	}
	/// <summary>
	/// 根据data返回是否正在出战
	/// </summary>
	public int MercenIsInFight(int _serverId, List<int> mercenLadderList = null, List<int> mercenDungeonList = null)
	{
		// 当前队伍
		if(HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_indexDic.ContainsValue(_serverId))
		{
			// Checks run in a fixed priority and the first match returns: 1 team slot, 2 trial
			// slot, 3 ladder, 4 dungeon, 0 free. A mercenary in both the team and the ladder
			// reports 1.
			return 1;
		}
		// 试炼地城
		if(HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_shilianIndexDic.ContainsValue(_serverId))
		{
			return 2;
		}
		if(mercenLadderList == null)
		{
			// Lists are fetched only when the caller passed null; an empty list that is passed in
			// is used as it is.
			mercenLadderList = HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().GetMercenIds();
		}
		if(mercenLadderList.Contains(_serverId))
		{
			return 3;
		}
		//  地牢
		if(mercenDungeonList == null)
		{
			mercenDungeonList = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().MercenInDungeon();
		}
		if(mercenDungeonList.Contains(_serverId))
		{
			return 4;
		}
		return 0;
	}

	public string SingleMercenIsInFight(int _serverId)
	{
		// Joins the names of the trial, ladder and dungeon systems holding this id, with a
		// separator only after the first; team slots are not included, and it always fetches fresh
		// ladder and dungeon lists.
		StringBuilder sb = new StringBuilder();
		if(HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_shilianIndexDic.ContainsValue(_serverId))
		{
			sb.AppendFormat("试炼之地");
		}
		if(HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().GetMercenIds().Contains(_serverId))
		{
			sb.AppendFormat("{0}{1}", sb.Length>0?"、":string.Empty, "天梯竞技场");
		}
		if(HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().MercenInDungeon().Contains(_serverId))
		{
			sb.AppendFormat("{0}{1}", sb.Length>0?"、":string.Empty, "暗影地牢");
		}
		return sb.ToString();
	}
	/// <summary>
	/// 是否被选中 - 材料佣兵
	/// </summary>
	public bool IsSelectForMaterial(HKMercenBaseData _itemDataL)
	{
		// The list manager's comeFrome selects the check: UPSTAR looks in materialList by
		// reference, UPGRADE scans upGradeMaterialList for a mercenary entry holding the same
		// object, and any other value returns false.
		int comeFrome = HKSingletonMonoBehaviour<HKMercenListManager>.GetInstance().comeFrome;
		if(comeFrome == (int)HKMercenEnum.ComeFrom.UPSTAR)
		{
			if (materialList.Contains(_itemDataL))
			{
				return true;
			}
		}
		else if(comeFrome == (int)HKMercenEnum.ComeFrom.UPGRADE)
		{
			if(upGradeMaterialList.Count == 0)
			{
				return false;
			}
			var count = upGradeMaterialList.Count;
			HKMercenAndItemModel _list;
			for(int i=0;i<count;i++)
			{
				_list = upGradeMaterialList[i];
				if(_list.type == HKMercenAndItemModel.recruityType.mercen && _list.mercenBaseData == _itemDataL)
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// 是否被选中 - 材料道具
	/// </summary>
	public bool IsSelectForMaterialItem(HKMercenBaseData _itemDataL)
	{
		// A hit in the list manager's selectedItemList wins first; after that the same two-list
		// logic runs, keyed on the quality-upgrade right and left values.
		if(HKSingletonMonoBehaviour<HKMercenListManager>.GetInstance().selectedItemList.Contains(_itemDataL))
		{
			return true;
		}
		int comeFrome = HKSingletonMonoBehaviour<HKMercenListManager>.GetInstance().comeFrome;
		if(comeFrome == (int)HKMercenEnum.HKMercenListFrom.MercenQualityUpgradeRight)
		{
			if (materialList.Contains(_itemDataL))
			{
				return true;
			}
		}
		else if(comeFrome == (int)HKMercenEnum.HKMercenListFrom.MercenQualityUpgradeLeft)
		{
			if(upGradeMaterialList.Count == 0)
			{
				return false;
			}
			var count = upGradeMaterialList.Count;
			HKMercenAndItemModel _list;
			for(int i=0;i<count;i++)
			{
				_list = upGradeMaterialList[i];
				if(_list.type == HKMercenAndItemModel.recruityType.mercen && _list.mercenBaseData == _itemDataL)
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// 清空升级材料佣兵群
	/// </summary>
	public void ClearUpGradeMaterialList()
	{
		// Removes mercenary entries and keeps item entries; i-- after Remove keeps the index on
		// the element that shifted into the freed position.
		HKMercenAndItemModel _list;
		for(int i=0;i<upGradeMaterialList.Count;i++)
		{
			_list = upGradeMaterialList[i];
			if(_list.type == HKMercenAndItemModel.recruityType.mercen)
			{
				upGradeMaterialList.Remove(_list);
				i--;
			}
		}
	}
	/// <summary>
	/// 添加升级材料佣兵群
	/// </summary>
	public void AddUpGradeMaterialList(List<HKMercenBaseData> _list)
	{
		// Appends one mercenary entry per input, with no duplicate check and no cap, unlike the
		// private overloads used by GetTunShiList.
		if(_list.Count == 0)
		{
			return;
		}
		int count = _list.Count;
		HKMercenAndItemModel _itemData;
		for(int i=0;i<count;i++)
		{
			_itemData = new HKMercenAndItemModel();
			_itemData.type = HKMercenAndItemModel.recruityType.mercen;
			_itemData.mercenBaseData = _list[i];
			upGradeMaterialList.Add(_itemData);
		}
	}
	/// <summary>
	/// 获取升级材料佣兵群条数
	/// </summary>
	public int GetUpGradeMaterialMercenCount()
	{
		// Counts only entries of item type; mercenary entries are not counted.
		int result = 0;
		int count = upGradeMaterialList.Count;
		HKMercenAndItemModel _list;
		for(int i=0;i<count;i++)
		{
			_list = upGradeMaterialList[i];
			if(_list.type == HKMercenAndItemModel.recruityType.item)
			{
				result++;
			}
		}
		return result;
	}
	/// <summary>
	/// 通过属性获取对应的图标
	/// </summary>
	public string GetIconNameByElement(int element)
	{
		// Each of the six element values maps to a fixed icon sprite name; any other value gives
		// an empty string.
		switch (element)
		{
			case (int)HKMercenModel.attrType.fire:
				return "Icon_Element02";
			case (int)HKMercenModel.attrType.water:
				return "Icon_Element05";
			case (int)HKMercenModel.attrType.grass:
				return "Icon_Element06";
			case (int)HKMercenModel.attrType.light:
				return "Icon_Element03";
			case (int)HKMercenModel.attrType.dark:
				return "Icon_Element01";
			case (int)HKMercenModel.attrType.earth:
				return "Icon_Element04";
		}
		return string.Empty;
	}
	/// <summary>
	/// 是否显示在主城佣兵列表
	/// </summary>
	/// <param name="_grade">achieveGrade星级</param>
	/// <param name="_star">佣兵星级</param>
	/// <returns></returns>
	public bool IsShowInMainCity(int _grade, int _star)
	{
		// Both thresholds must hold: grade 5 with star 2 fails, and grade 5 with star 3 passes.
		return (_grade >= 5 && _star >= 3);
	}
	public bool IsShowInMainCity(HKMercenBaseData _mercenBaseData)
	{
		if(_mercenBaseData == null)
		{
			return false;
		}
		// Null gives false; otherwise the model's grade and the server star feed the check above.
		return IsShowInMainCity(_mercenBaseData.model.grade, _mercenBaseData.starServer);
	}

	/// <summary>
	/// 获取出战列表（主城佣兵）
	/// </summary>
	public List<HKMercenBaseData> GetFightMercenList()
	{
		// Refreshes the cached ladder and dungeon lists first, so a later GetFightStrForList
		// reports against the same snapshot.
		ResetAllSystemFight();
		List<HKMercenBaseData> fightMercenListt = new List<HKMercenBaseData>();
		// 合并重复的serverId
		List<int> serverIds = new List<int>();
		int serverId;
		HKMercenBaseData mercenData = null;
		// Ids are merged in the order team, trial, ladder, dungeon, each kept once; a 0 from an
		// emptied slot is merged too and is dropped below if no record has that id.
		foreach (KeyValuePair<int, int> mercen in m_indexDic)
		{
			if (!serverIds.Contains(mercen.Value))
			{
				serverIds.Add(mercen.Value);
			}
		}
		foreach (KeyValuePair<int, int> mercen in m_shilianIndexDic)
		{
			if (!serverIds.Contains(mercen.Value))
			{
				serverIds.Add(mercen.Value);
			}
		}
		for (int i = 0; i < mercenLadderListTemp.Count; i++)
		{
			serverId = mercenLadderListTemp[i];
			if (!serverIds.Contains(serverId))
			{
				serverIds.Add(serverId);
			}
		}

		for (int i = 0; i < mercenDungeonListTemp.Count; i++)
		{
			serverId = mercenDungeonListTemp[i];
			if (!serverIds.Contains(serverId))
			{
				serverIds.Add(serverId);
			}
		}
		// Ids with no matching record are skipped, so the result can be shorter than the merged id
		// list.
		for (int i = 0; i < serverIds.Count; i++)
		{
			serverId = serverIds[i];
			mercenData = GetMercenBaseDataById(serverId);
			if (mercenData != null)
			{
				fightMercenListt.Add(mercenData);
			}
		}
		return fightMercenListt;
	}
	/// <summary>
	/// 获取队伍出战佣兵们等级总和 
	/// </summary>
	public int GetFightMercenLevelSum(List<HKMercenBaseData> _fightMercenListt)
	{
		// A null or empty list sums to 0, and each element must be non-null.
		if (_fightMercenListt == null || _fightMercenListt.Count == 0)
		{
			return 0;
		}
		int result = 0;
		HKMercenBaseData mercenData;
		for (int i = 0; i < _fightMercenListt.Count; i++)
		{
			mercenData = _fightMercenListt[i];
			result += mercenData.level;
		}
		return result;
	}
	/// <summary>
	/// 获取队伍出战佣兵们星级总和
	/// </summary>
	public int GetFightMercenStarSum(List<HKMercenBaseData> _fightMercenListt)
	{
		// Same guard as the level sum, adding server stars; e.g. stars 2, 0 and 3 give 5.
		if (_fightMercenListt == null || _fightMercenListt.Count == 0)
		{
			return 0;
		}
		int result = 0;
		HKMercenBaseData mercenData;
		for (int i = 0; i < _fightMercenListt.Count; i++)
		{
			mercenData = _fightMercenListt[i];
			result += mercenData.starServer;
		}
		return result;
	}
	/// <summary>
	/// 获取队伍出战佣兵们技能等级总和
	/// </summary>
	public int GetFightMercenSkillLevelSum(List<HKMercenBaseData> _fightMercenListt)
	{
		// Adds every skill level of every mercenary; e.g. one with skills at levels 2 and 3 and
		// another with a single level-1 skill give 6.
		if (_fightMercenListt == null || _fightMercenListt.Count == 0)
		{
			return 0;
		}
		int result = 0;
		HKMercenBaseData mercenData;
		for (int i = 0; i < _fightMercenListt.Count; i++)
		{
			mercenData = _fightMercenListt[i];
			foreach (KeyValuePair<int, int> spell in mercenData.spellData)
			{
				result += spell.Value;
			}
		}
		return result;
	}

	/// <summary>
	/// 设置调用详细信息佣兵3d范围显示状态
	/// </summary>
	public void SetDeatilMercen3DActive(bool b)
	{
		// Acts only when the mercenary window is open and its detail panel is active; otherwise
		// nothing happens.
		if(HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenWindow) == false)
		{
			return;
		}
		HKMercenWindowManager window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow, false).GetComponent<HKMercenWindowManager>();
		if(window.detailInfo.gameObject.activeInHierarchy==false)
		{
			return;
		}
		window.detailInfo.SetMercen3DActive(b);
	}
	/// <summary>
	/// 设置调用竞技场出战设置佣兵3d范围显示状态
	/// </summary>
	public void SetFightMercen3DActive(bool b, HKUIDefine.WindowType _winType)
	{
		// Targets either the fight panel inside the mercenary window, which must also be active,
		// or the separate set-go-fight window; any other window type does nothing.
		if(_winType == HKUIDefine.WindowType.MercenWindow)
		{
			if(HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenWindow) == false)
			{
				return;
			}
			HKMercenWindowManager window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow, false).GetComponent<HKMercenWindowManager>();
			if(window.fightWin.gameObject.activeInHierarchy==false)
			{
				return;
			}
			window.fightWin.Set3DActive(b);
		}
		else if(_winType == HKUIDefine.WindowType.MercenSetGoFight)
		{
			if(HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenSetGoFight) == false)
			{
				return;
			}
			HKMercenSetGoFightWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenSetGoFight, false).GetComponent<HKMercenSetGoFightWindow>();
			window.Set3DActive(b);
		}
	}
	/// <summary>
	/// 重置系统佣兵数据
	/// </summary>
	public void ResetAllSystemFight()
	{
		// Stores the returned list references as the snapshot read by GetFightMercenList and
		// GetFightStrForList.
		List<int> mercenLadderList = HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().GetMercenIds();
		List<int> mercenDungeonList = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().MercenInDungeon();
		mercenLadderListTemp = mercenLadderList;
		mercenDungeonListTemp = mercenDungeonList;
	}
	/// <summary>
	/// 通过服务器id 获取被哪个系统占用的提示文字
	/// </summary>
	public string GetFightStrForList(int _serverId)
	{
		// Uses the cached snapshot; before ResetAllSystemFight first runs those are empty lists,
		// not null, so ladder and dungeon use is not seen.
		int result = MercenIsInFight(_serverId, mercenLadderListTemp, mercenDungeonListTemp);
		if (result == 0)
		{
			return string.Empty;
		}
		// Team slots read as in battle, and the trial, ladder and dungeon codes all read as
		// occupied.
		if (result == 1)
		{
			return "出战中";
		}
		if (result == 2 || result == 3 || result == 4)
		{
			return "占用中";
		}
		return string.Empty;
	}
	/// <summary>
	/// 佣兵之魂 - 更新
	/// </summary>
	public void UpdateMercenHun(int _itemId, int _num)
	{
		// A count of 0 deletes a known entry and tells an open soul list window to drop it; an
		// unknown id with 0 is ignored.
		if(_num == 0)
		{
			if(m_mercenHunNetData.ContainsKey(_itemId))
			{
				m_mercenHunNetData.Remove(_itemId);
				DeleteMercenHunForWin(_itemId);
			}
			return;
		}
		if(m_mercenHunNetData.ContainsKey(_itemId) == false)
		{
			// New entries are built from the item table: the first itemMergeList pair gives the
			// needed count (Value) and the id (Key) passed with 0 to GetMercenSpellModel. Adding a
			// new entry does not refresh the window.
			MercenHunItemModel _model = new MercenHunItemModel();
			HKItemDataBase itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(_itemId);
			_model.itemId = _itemId;
			_model.itemName = itemData.name_i18n;
			_model.icon = itemData.icon;
			_model.needNum = itemData.itemMergeList[0].Value;
			_model.mercenModel = HKSingletonMonoBehaviour<HKMercenModelManager>.GetInstance().GetMercenSpellModel(itemData.itemMergeList[0].Key, 0);
			_model.currNum = _num;
			m_mercenHunNetData.Add(_itemId, _model);
		}
		else
		{
			// Only changes to existing entries push an update to the soul list window.
			m_mercenHunNetData[_itemId].currNum = _num;
			UpdateMercenHunForWin(_itemId);
		}
	}
	/// <summary>
	/// 佣兵之魂 - 窗口展示中更新
	/// </summary>
	public void UpdateMercenHunForWin(int _itemId)
	{
		// When the soul list window is closed, everything is skipped, including the star tip
		// check.
		if(HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenHunListWindow) == false)
		{
			return;
		}
		HKMercenHunListWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenHunListWindow, true).GetComponent<HKMercenHunListWindow>();
		window.UpdateItem(_itemId);
		VerfyTipsForMercenHun();
	}
	/// <summary>
	/// 佣兵之魂 - 窗口中删除
	/// </summary>
	public void DeleteMercenHunForWin(int _itemId)
	{
		if(HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenHunListWindow) == false)
		{
			return;
		}
		// 当全部为0时
		if(m_mercenHunNetData.Count == 0)
		{
			// When the last soul is gone and the detail panel is visible, the soul UI is hidden in
			// place of deleting one row; otherwise the row is removed and the tips are checked
			// again.
			if(HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenWindow))
			{
				HKMercenWindowManager _mercenWindow =  HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow, true).GetComponent<HKMercenWindowManager>();
				if(_mercenWindow.detailInfo.gameObject.activeInHierarchy)
				{
					_mercenWindow.ShowMercenHunUI(false);
					return;
				}
			}
		}
		HKMercenHunListWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenHunListWindow, true).GetComponent<HKMercenHunListWindow>();
		window.DeleteItem(_itemId);
		VerfyTipsForMercenHun();
	}
	/// <summary>
	/// 佣兵之魂 - 传入itemId，返回数量
	/// </summary>
	public int GetMercenHunNumForItemId(int _itemId)
	{
		// Unknown ids give 0.
		if(m_mercenHunNetData.ContainsKey(_itemId))
		{
			return m_mercenHunNetData[_itemId].currNum;
		}
		return 0;
	}
	/// <summary>
	/// 佣兵之魂 - 获取佣兵之魂模型列表
	/// </summary>
	public List<MercenHunItemModel> GetMercenHunItemModels()
	{
		// Builds a new list over the dictionary values; the models are the same objects, so later
		// currNum changes show through.
		return m_mercenHunNetData.Values.ToList();
	}
	/// <summary>
	/// 佣兵之魂 - 展示佣兵之魂
	/// </summary>
	public void ShowMercenHunList(bool _isShowMercenHun)
	{

		// Needs the mercenary window open; with no souls a tip is shown and the soul UI stays as
		// it was.
		if( HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenWindow) == false)
		{
			return;
		}
		if(HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_mercenHunNetData.Count == 0)
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您没有拥有佣兵之魂，请先招募佣兵之魂");
			return;
		}
		HKMercenWindowManager window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow,false).GetComponent<HKMercenWindowManager>();
		window.ShowMercenHunUI(_isShowMercenHun);
	}
	/// <summary>
	/// 佣兵之魂 - 验证并刷新星级提示
	/// </summary>
	public void VerfyTipsForMercenHun()
	{
		// Forwards only when the window is open, its detail panel is active and it is currently
		// showing souls.
		if( HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenWindow) == false)
		{
			return;
		}
		HKMercenWindowManager window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow, false).GetComponent<HKMercenWindowManager>();
		if(window.detailInfo.gameObject.activeInHierarchy == false)
		{
			return;
		}
		if(window.detailInfo.IsShowMercenHun == false)
		{
			return;
		}
		window.detailInfo.VerfyTipsForMercenHun();
	}

	public void MercenResonanceUpLevel_Back(int mercenId, int resonancelLevel, int resonancelExp)
	{
		// Writes the new resonance level and experience onto the stored record when found; the
		// panel still refreshes for an unknown id, as long as the window is open and the resonance
		// panel is active.
		HKMercenBaseData data = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(mercenId);
		if (data != null)
		{
			data.resonanceServer = resonancelLevel;
			data.resonanceExpServer = resonancelExp;

		}
		if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenWindow) == false)
		{
			return;
		}
		HKMercenWindowManager window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow, true).GetComponent<HKMercenWindowManager>();
		if(window.resonanceWin.gameObject.activeInHierarchy)
		{
			window.resonanceWin.UpdateNum();
		}
	}
}
