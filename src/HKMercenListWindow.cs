/*
 * Shows the player's mercenaries in a scrolling grid and lets the player pick one or several,
 * depending on the mode stored in HKMercenListManager.comeFrome. OnOpen picks and filters the
 * source list and sets up the buttons for that mode. SetDataList then sorts and pads the list,
 * loads it into m_wrap and chooses the cell to focus, and OnReady scrolls there once the grid is
 * ready. Clicks edit the shared selectedItemList, with confirmation dialogs for material picks.
 * The ok button copies the selection into HKMercenNetData, then a broadcast hands control back to
 * the mercenary window.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;


public class HKMercenListWindow : HKUIWindowBase, HKGuideCommpant
{
	public UIPanel panelMercenList;
	public static int maxNum = 6;                                  //! 佣兵最大上限值（无论是哪种佣兵方式都有上限）
	public UIButton backBtn;
	public AdvenceListContent m_wrap;
	/// <summary>
	/// Cell that OnReady scrolls to. SetDataList uses -1 for "not found yet" and falls back to 0 if
	/// it is still -1 at the end.
	/// </summary>
	int m_wrapIndex = 0;
	public UISlider m_slider;
	public GameObject cutLine;
	public GameObject hideLine;
	public GameObject rightMask;
	public UIButton okBtn;
	public UILabel numLabel;
	/// <summary>
	/// True in DETAIL_INFO, TUNSHI_MERCEN and RONGHE, where a click replaces the one selected
	/// mercenary. False in UPGRADE, GOFIGTH and UPSTAR, where clicks toggle items in a
	/// multi-selection capped by maxNum.
	/// </summary>
	bool singleMode = true;
	/// <summary>
	/// The list last loaded into m_wrap, including the null placeholders added as padding; the tip
	/// refresh methods walk it.
	/// </summary>
	public List<HKMercenBaseData> cacheItemList = new List<HKMercenBaseData>() { };

	void Awake()
	{
		// Both buttons share OnBtnClick, which tells them apart through UIButton.current; both
		// mask objects only close the window through OnMaskClick.
		EventDelegate.Add(okBtn.onClick, OnBtnClick);
		EventDelegate.Add(backBtn.onClick, OnBtnClick);
		UIEventListener.Get(hideLine).onClick += this.OnMaskClick;
		UIEventListener.Get(rightMask).onClick += this.OnMaskClick;
		m_wrap.onItemClick += this.OnItemClick;
	}

	public override void OnOpen()
	{
		HKGuideManager.GetInstance().Register(this, gameObject, GetType().FullName);

		//! 安全区域
		if (HKMercenListManager.GetInstance().comeFrome == (int)HKMercenEnum.ComeFrom.DETAIL_INFO)
		{
			// NGUI clip regions are (centre x, centre y, width, height). DETAIL_INFO clips to a
			// shorter band (666 high, centred at y 79) than every other mode (798 high, centred at
			// y 13).
			panelMercenList.baseClipRegion = new Vector4(44, 79, 518, 666);
		}
		else
		{
			panelMercenList.baseClipRegion = new Vector4(44, 13, 518, 798);
		}
		List<HKMercenBaseData> _list = new List<HKMercenBaseData>() { };
		switch (HKMercenListManager.GetInstance().comeFrome)
		{
			case (int)HKMercenEnum.ComeFrom.DETAIL_INFO:
				// DETAIL_INFO, TUNSHI_MERCEN, GOFIGTH and RONGHE take the shared list as is; it is
				// copied at the end of OnOpen before anything pads it.
				_list = HKMercenNetData.GetInstance().m_mercenNetData;
				numLabel.gameObject.SetActive(true);
				cutLine.SetActive(true);
				hideLine.SetActive(false);
				rightMask.SetActive(false);
				okBtn.gameObject.SetActive(false);
				backBtn.gameObject.SetActive(false);			//! 只是把按钮隐藏, 还是保留其功能
				singleMode = true;
				break;
			case (int)HKMercenEnum.ComeFrom.UPGRADE:
				// A copy, so the removals below leave HKMercenNetData.m_mercenNetData untouched.
				// The mercenary being upgraded is dropped, and so is any mercenary whose id
				// appears as a value in m_indexDic.
				_list = new List<HKMercenBaseData>(HKMercenNetData.GetInstance().m_mercenNetData);
				if (_list.Contains(HKMercenNetData.GetInstance().tunshi_Mercen))
				{
					_list.Remove(HKMercenNetData.GetInstance().tunshi_Mercen);
				}
				for (int i = 0; i < _list.Count; i++)
				{
					if (HKMercenNetData.GetInstance().m_indexDic.ContainsValue(_list[i].id))
					{
						_list.RemoveAt(i);
						// Stepping back after RemoveAt makes the element that shifted into slot i
						// get tested too; without it, the second of two adjacent matches would
						// stay in the list.
						i--;
					}
				}
				numLabel.gameObject.SetActive(false);
				cutLine.SetActive(false);
				hideLine.SetActive(true);
				rightMask.SetActive(true);
				okBtn.gameObject.SetActive(true);
				backBtn.gameObject.SetActive(true);
				singleMode = false;
				break;
			case (int)HKMercenEnum.ComeFrom.TUNSHI_MERCEN:
				_list = HKMercenNetData.GetInstance().m_mercenNetData;
				numLabel.gameObject.SetActive(false);
				cutLine.SetActive(false);
				hideLine.SetActive(true);
				rightMask.SetActive(true);
				okBtn.gameObject.SetActive(true);
				backBtn.gameObject.SetActive(true);
				singleMode = true;
				break;
			case (int)HKMercenEnum.ComeFrom.GOFIGTH:
				_list = HKMercenNetData.GetInstance().m_mercenNetData;
				numLabel.gameObject.SetActive(false);
				cutLine.SetActive(false);
				hideLine.SetActive(true);
				rightMask.SetActive(true);
				okBtn.gameObject.SetActive(true);
				backBtn.gameObject.SetActive(true);
				singleMode = false;
				break;
			case (int)HKMercenEnum.ComeFrom.UPSTAR:
				// Same exclusions as UPGRADE, using jinjie_Mercen instead. In addition, only
				// mercenaries with the same configId as jinjie_Mercen are kept as candidate
				// material.
				_list = new List<HKMercenBaseData>(HKMercenNetData.GetInstance().m_mercenNetData);
				if (_list.Contains(HKMercenNetData.GetInstance().jinjie_Mercen))
				{
					_list.Remove(HKMercenNetData.GetInstance().jinjie_Mercen);
				}
				for (int i = 0; i < _list.Count; i++)
				{
					if (HKMercenNetData.GetInstance().m_indexDic.ContainsValue(_list[i].id))
					{
						_list.RemoveAt(i);
						i--;
					}
					else if (_list[i].configId != HKMercenNetData.GetInstance().jinjie_Mercen.configId)
					{
						_list.RemoveAt(i);
						i--;
					}
				}
				numLabel.gameObject.SetActive(false);
				cutLine.SetActive(false);
				hideLine.SetActive(true);
				rightMask.SetActive(true);
				okBtn.gameObject.SetActive(true);
				backBtn.gameObject.SetActive(true);
				singleMode = false;
				break;
			case (int)HKMercenEnum.ComeFrom.RONGHE:
				_list = HKMercenNetData.GetInstance().m_mercenNetData;
				numLabel.gameObject.SetActive(false);
				cutLine.SetActive(false);
				hideLine.SetActive(true);
				rightMask.SetActive(true);
				okBtn.gameObject.SetActive(true);
				backBtn.gameObject.SetActive(true);
				singleMode = true;
				break;
		}

		List<HKMercenBaseData> _dataList = new List<HKMercenBaseData>() { };
		// Copies the references into a fresh list, so the null padding added in SetDataList never
		// lands in the shared m_mercenNetData.
		for (int i = 0, _len = _list.Count; i < _len; i++)
		{
			HKMercenBaseData _data = new HKMercenBaseData() { };
			_data = _list[i];
			_dataList.Add(_data);
		}
		SetDataList(_dataList);
	}

	public void Refresh()
	{
		// Rebuilds everything from current data by rerunning OnOpen, which also empties the
		// selection inside SetDataList.
		OnOpen();
	}

	/// <summary>
	/// Runs when m_wrap reports it is ready. It scrolls to the cell chosen in SetDataList and, in
	/// DETAIL_INFO only, simulates a click on that cell so the selection broadcast in OnItemClick
	/// fires.
	/// </summary>
	void OnReady()
	{
		m_wrap.index = m_wrapIndex;
		m_wrap.PanelInvalidate();

		if (HKMercenListManager.GetInstance().comeFrome != (int)HKMercenEnum.ComeFrom.DETAIL_INFO)
		{
			return;
		}
		BaseListItem _baseItem = m_wrap.GetItem(m_wrapIndex);
		if (_baseItem != null)
		{
			OnItemClick(_baseItem);
		}
	}

	public void SetDataList(List<HKMercenBaseData> _dataList)
	{
		HKMercenNetData.GetInstance().ResetAllSystemFight();

		if (_dataList.Count > 1)
		{
			// Each OrderBy starts a new sort, and LINQ sorting is stable, so the last key wins.
			// Mercenaries placed in m_indexDic come first, then higher grade, then more stars,
			// then unread, and ties go by ascending model id. For example, a read 3-star mercenary
			// ranks above an unread 2-star of the same grade.
			_dataList = _dataList.OrderBy(l => l.model.id)									//! 佣兵表ID
								 .OrderByDescending(l => l.unread)								//! 是否未读
								 .OrderByDescending(l => l.starServer)							//! 星星
								 .OrderByDescending(l => l.model.grade)							//! 品级
								 .OrderByDescending(l => HKMercenNetData.GetInstance().m_indexDic.ContainsValue(l.id))	//! 阵法配置过的优先顺序
								 .ToList();
		}

		// Counted before the null padding below, so placeholders are not included; the second
		// number is fixed at 200.
		numLabel.text = string.Format("[7eadb8]{0}[2fdcd6] / [-]{1}[-]", _dataList.Count, 200);

		// Every load starts with an empty selection; the UPGRADE and UPSTAR loop below puts back
		// mercenaries already chosen as material.
		HKMercenListManager.GetInstance().selectedItemList.Clear();

		// Pads with null so the grid has at least 6 cells; for example, 4 mercenaries gain 2 empty
		// cells. The selection loop below skips these nulls.
		while (_dataList.Count < 6)
		{
			_dataList.Add(null);
		}
		m_wrap.setData(_dataList.ConvertAll<System.Object>(l => l));

		// Subscribing only when no handler is attached stops repeated loads through Refresh from
		// stacking OnReady calls.
		if (m_wrap.onReady == null)
		{
			m_wrap.onReady += OnReady;
		}
		BaseListItem _item = m_wrap.GetItem(0);
		_item.name = "0";
		cacheItemList = _dataList;

		// -1 means no focus cell has been found yet; whatever case leaves it there ends at 0.
		m_wrapIndex = -1;
		int _type = HKMercenListManager.GetInstance().comeFrome;
		if (_type == (int)HKMercenEnum.ComeFrom.UPGRADE || _type == (int)HKMercenEnum.ComeFrom.DETAIL_INFO || _type == (int)HKMercenEnum.ComeFrom.UPSTAR)
		{
			HKMercenDetailInfo _detailInfo = null;
			if (_type == (int)HKMercenEnum.ComeFrom.DETAIL_INFO)
			{
				GameObject _mercenJuWindow = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow);
				_detailInfo = _mercenJuWindow.GetComponent<HKMercenWindowManager>().detailInfo;
			}

			for (int i = 0, _len = cacheItemList.Count; i < _len; i++)
			{
				HKMercenBaseData _currItem = cacheItemList[i];
				if (_currItem == null)
				{
					continue;
				}
				if (_type == (int)HKMercenEnum.ComeFrom.UPGRADE || _type == (int)HKMercenEnum.ComeFrom.UPSTAR)
				{
					// In the material modes, the first already-chosen material becomes the focus
					// cell. Every chosen one is added back to the emptied selection so it stays
					// marked.
					if (HKMercenNetData.GetInstance().IsSelectForMaterial(_currItem))
					{
						if (m_wrapIndex == -1)
						{
							m_wrapIndex = m_wrap.GetIndex(_currItem);
						}
						HKMercenListManager.GetInstance().selectedItemList.Add(_currItem);
					}
				}
				else if (_type == (int)HKMercenEnum.ComeFrom.DETAIL_INFO)
				{
					// In DETAIL_INFO, the cell of the mercenary currently shown in the detail
					// panel becomes the focus, and the search stops at the first matching id.
					if (_detailInfo != null && _detailInfo.currData != null && _detailInfo.currData.id == _currItem.id)
					{
						int _index = m_wrap.GetIndex(_currItem);
						if (_index != -1)
						{
							m_wrapIndex = _index;
						}
						break;
					}
				}
			}
			if (_type == (int)HKMercenEnum.ComeFrom.DETAIL_INFO)
			{
				// When the detail panel shows nothing, focus goes to the first cell.
				if (_detailInfo == null || _detailInfo.currData == null)
				{
					if (_dataList.Count > 0 && _item != null)
					{
						m_wrapIndex = 0;
					}
				}
			}
		}
		if (m_wrapIndex == -1)
		{
			m_wrapIndex = 0;
		}
	}
	int GetIndexByGoFight(int id, int i)
	{
		if (HKMercenNetData.GetInstance().m_indexDic.ContainsValue(id))
		{
			foreach (KeyValuePair<int, int> kvp in HKMercenNetData.GetInstance().m_indexDic)
			{
				if (kvp.Value == id)
				{
					return -4 + kvp.Key;
				}
			}
		}
		return i;
	}
	void OnItemClick(BaseListItem _baseItem)
	{
		HKMercenItem _item = _baseItem as HKMercenItem;
		HKAudio.Play("Sound_UI_Item_Selected", 1.0f);

		HKMercenEnum.ComeFrom _type = (HKMercenEnum.ComeFrom)HKMercenListManager.GetInstance().comeFrome;
		// GOFIGTH refuses mercenaries flagged m_joinDungeon before the selection is touched.
		if (_type == HKMercenEnum.ComeFrom.GOFIGTH && _item.m_joinDungeon)
		{
			HKMsgTipsTools.GetInstance().sendRoleMsg("佣兵已经设置", false);
			return;
		}

		if (singleMode)
		{
			// Single mode: clicking the already-selected mercenary does nothing. Clicking another
			// one clears the old choice and refreshes its cell, then selects the new one. With an
			// empty selection, the click falls straight through to the selection at the end of the
			// method.
			if (HKMercenListManager.GetInstance().selectedItemList.Count != 0)
			{
				if (HKMercenListManager.GetInstance().selectedItemList.Contains(_item.data))
				{
					return;
				}
				//! 上一个
				if (HKMercenListManager.GetInstance().selectedItemList.Count > 0)
				{
					HKMercenBaseData _lastData = HKMercenListManager.GetInstance().selectedItemList[0];
					HKMercenListManager.GetInstance().selectedItemList.Clear();
					m_wrap.RefReshItem(_lastData);  //! 通知刷新数据
				}
				HKMercenListManager.GetInstance().selectedItemList.Add(_item.data);
				m_wrap.RefReshItem(HKMercenListManager.GetInstance().selectedItemList[0]);   //! 通知刷新数据
			}
		}
		else
		{
			// Multi mode: a second click on a selected mercenary deselects it and returns early.
			if (HKMercenListManager.GetInstance().selectedItemList.Contains(_item.data))
			{
				_item.SetSelectState(false);
				HKMercenListManager.GetInstance().selectedItemList.Remove(_item.data);
				return;
			}
			else
			{
				// UPGRADE also counts the materials already committed, so the cap covers both. For
				// example, 2 committed plus 4 selected gives 6 >= maxNum and the click is refused.
				// GOFIGTH hits the cap without any message.
				int _num = 0;
				if (_type == HKMercenEnum.ComeFrom.UPGRADE)
				{
					_num = HKMercenNetData.GetInstance().GetUpGradeMaterialMercenCount();
				}
				if (HKMercenListManager.GetInstance().selectedItemList.Count + _num >= maxNum)
				{
					if (_type == HKMercenEnum.ComeFrom.UPGRADE || _type == HKMercenEnum.ComeFrom.UPSTAR)
					{
						HKMsgTipsTools.GetInstance().sendRoleMsg(string.Format("最多只能选择[77e8ef]{0}[-]件材料佣兵!", maxNum), false);
					}
					return;
				}
				// These checks may open confirmation dialogs. The item is still selected at the
				// end of this method, and a cancel in any dialog callback deselects it and removes
				// it from selectedItemList again.
				if (_type == HKMercenEnum.ComeFrom.UPGRADE)
				{
					ConfirmUpGradeGoFight(_item);
				}
				else if (_type == HKMercenEnum.ComeFrom.UPSTAR)
				{
					ConfirmUpStarGoFight(_item);
				}
			}
		}
		_item.SetSelectState(true);
		HKMercenListManager.GetInstance().selectedItemList.Add(_item.data);

		// Only DETAIL_INFO broadcasts the clicked mercenary; OnReady triggers this for the focus
		// cell when the list opens.
		if (_type == HKMercenEnum.ComeFrom.DETAIL_INFO)
		{
			HKEventSystem.getInstance().broadcastEvent(HKEventSystem.EventMaskWord.EventMaskWord_mercencombo, _item.data);
		}
	}

	void ConfirmSelect(bool _result, System.Object _obj)
	{
		if (_result == false)
		{
			HKMercenItem _item = _obj as HKMercenItem;
			if (_obj == null)
			{
				return;
			}
			_item.SetSelectState(false);
			HKMercenListManager.GetInstance().selectedItemList.Remove(_item.data);
		}
	}

	void ConfirmUpGradeGoFight(HKMercenItem _item)
	{
		// A non-empty name means the mercenary is already placed somewhere, so the player must
		// confirm before the grade and star checks in ConfirmUpGradeGradeNum run.
		string _name = HKMercenNetData.GetInstance().SingleMercenIsInFight(_item.data.id);
		if (_name.Length > 0)
		{
			HKDialogTools.GetInstance().openCommonDialogWindow(ConfirmUpGradeOther, string.Format("{0} 已经被配置在 {1} 中，作为材料消耗将被移除，是否确认添加？", _item.data.model.m_name_i18n, _name), _item, "取   消", "确   认");
		}
		else
		{
			ConfirmUpGradeGradeNum(_item);
		}
	}
	void ConfirmUpGradeOther(bool _result, System.Object _obj)
	{
		HKMercenItem _item = _obj as HKMercenItem;
		if (_obj == null)
		{
			return;
		}
		// Dialog callback: cancel undoes the selection made in OnItemClick, and confirm moves on
		// to the grade and star checks.
		if (_result == false)
		{
			_item.SetSelectState(false);
			HKMercenListManager.GetInstance().selectedItemList.Remove(_item.data);
		}
		else
		{
			ConfirmUpGradeGradeNum(_item);
		}
	}
	void ConfirmUpGradeGradeNum(HKMercenItem _item)
	{
		// Grade 4 or higher asks and returns, so a high-grade mercenary never gets the star
		// question as well; otherwise 3 or more stars asks. With neither, no dialog opens and the
		// item simply stays selected.
		if (_item.data.model.grade >= 4)
		{
			HKDialogTools.GetInstance().openCommonDialogWindow(ConfirmUpGradeGrade, string.Format("{0} 品质大于A级是否确认添加？", _item.data.model.m_name_i18n), _item, "取   消", "确   认");
			return;
		}
		if (_item.data.starServer >= 3)
		{
			HKDialogTools.GetInstance().openCommonDialogWindow(ConfirmUpGradeStar, string.Format("{0} 大于{1}星是否确认添加？", _item.data.model.m_name_i18n, "三"), _item, "取   消", "确   认");
		}
	}
	void ConfirmUpGradeGrade(bool _result, System.Object _obj)
	{
		// Cancelling undoes the selection; confirming needs no action, because OnItemClick has
		// already selected the item.
		if (_result == false)
		{
			HKMercenItem _item = _obj as HKMercenItem;
			if (_obj == null)
			{
				return;
			}
			_item.SetSelectState(false);
			HKMercenListManager.GetInstance().selectedItemList.Remove(_item.data);
		}
	}
	void ConfirmUpGradeStar(bool _result, System.Object _obj)
	{
		// Same as ConfirmUpGradeGrade: only a cancel changes anything.
		if (_result == false)
		{
			HKMercenItem _item = _obj as HKMercenItem;
			if (_obj == null)
			{
				return;
			}
			_item.SetSelectState(false);
			HKMercenListManager.GetInstance().selectedItemList.Remove(_item.data);
		}
	}

	void ConfirmUpStarGoFight(HKMercenItem _item)
	{
		// Same flow as ConfirmUpGradeGoFight, but it moves on to the star-up star check.
		string _name = HKMercenNetData.GetInstance().SingleMercenIsInFight(_item.data.id);
		if (_name.Length > 0)
		{
			HKDialogTools.GetInstance().openCommonDialogWindow(ConfirmUpStarOther, string.Format("{0} 已经被配置在 {1} 中，作为材料消耗将被移除，是否确认添加？", _item.data.model.m_name_i18n, _name), _item, "取   消", "确   认");
		}
		else
		{
			ConfirmUpStarStarNum(_item);
		}
	}
	void ConfirmUpStarOther(bool _result, System.Object _obj)
	{
		HKMercenItem _item = _obj as HKMercenItem;
		if (_obj == null)
		{
			return;
		}
		// Cancel undoes the selection, and confirm moves on to ConfirmUpStarStarNum.
		if (_result == false)
		{
			_item.SetSelectState(false);
			HKMercenListManager.GetInstance().selectedItemList.Remove(_item.data);
		}
		else
		{
			ConfirmUpStarStarNum(_item);
		}
	}
	void ConfirmUpStarStarNum(HKMercenItem _item)
	{
		// Star-up warns for any material with one star or more; zero-star material is added with
		// no dialog.
		if (_item.data.starServer >= 1)
		{
			HKDialogTools.GetInstance().openCommonDialogWindow(ConfirmUpStarStar, string.Format("{0} 大于{1}星是否确认添加？", _item.data.model.m_name_i18n, "一"), _item, "取   消", "确   认");
		}
	}
	void ConfirmUpStarStar(bool _result, System.Object _obj)
	{
		// Only a cancel changes anything, by undoing the selection.
		if (_result == false)
		{
			HKMercenItem _item = _obj as HKMercenItem;
			if (_obj == null)
			{
				return;
			}
			_item.SetSelectState(false);
			HKMercenListManager.GetInstance().selectedItemList.Remove(_item.data);
		}
	}


	void OnBtnClick()
	{
		// UIButton.current tells which button was pressed. Every path ends by closing through
		// OnMaskClick, except the early return for TUNSHI_MERCEN and RONGHE with nothing selected.
		UIButton _button = UIButton.current;
		HKMercenEnum.ComeFrom _type = (HKMercenEnum.ComeFrom)HKMercenListManager.GetInstance().comeFrome;
		if (_button == okBtn)
		{
			if (_type != HKMercenEnum.ComeFrom.TUNSHI_MERCEN &&
				_type != HKMercenEnum.ComeFrom.RONGHE)
			{
				HKAudio.Play("Sound_UI_Button_Confirm", 1.0f);
			}

			if (_type == HKMercenEnum.ComeFrom.DETAIL_INFO)
			{

			}
			else if (_type == HKMercenEnum.ComeFrom.UPGRADE)
			{
				//! 升级刷列表
				HKMercenNetData.GetInstance().ClearUpGradeMaterialList();
				// Replaces the committed upgrade materials with the whole current selection, then
				// announces the mode on EventMaskWord_returnMercenList.
				HKMercenNetData.GetInstance().AddUpGradeMaterialList(HKMercenListManager.GetInstance().selectedItemList);
				HKEventSystem.getInstance().broadcastEvent(HKEventSystem.EventMaskWord.EventMaskWord_returnMercenList, (int)_type);
			}
			else if (_type == HKMercenEnum.ComeFrom.TUNSHI_MERCEN ||
					 _type == HKMercenEnum.ComeFrom.RONGHE)
			{
				HKMercenNetData.GetInstance().materialList.Clear();
				// With nothing chosen, this return skips OnMaskClick, so the window stays open.
				// Otherwise only the first selected mercenary becomes the single material.
				if (HKMercenListManager.GetInstance().selectedItemList.Count == 0)
				{
					return;
				}
				HKMercenNetData.GetInstance().materialList.Add(HKMercenListManager.GetInstance().selectedItemList[0]);

				HKEventSystem.getInstance().broadcastEvent(HKEventSystem.EventMaskWord.EventMaskWord_returnMercenList, (int)_type);
			}
			else if (_type == HKMercenEnum.ComeFrom.GOFIGTH)
			{
				int[] _materials = new int[HKMercenListManager.GetInstance().selectedItemList.Count];
				for (int i = 0; i < _materials.Length; i++)
				{
					_materials[i] = HKMercenListManager.GetInstance().selectedItemList[i].id;
				}
			}
			else if (_type == HKMercenEnum.ComeFrom.UPSTAR)
			{
				// Star-up takes every selected mercenary as material, replacing any earlier
				// materials.
				HKMercenNetData.GetInstance().materialList.Clear();
				for (int i = 0; i < HKMercenListManager.GetInstance().selectedItemList.Count; i++)
				{
					HKMercenNetData.GetInstance().materialList.Add(HKMercenListManager.GetInstance().selectedItemList[i]);
				}
				HKEventSystem.getInstance().broadcastEvent(HKEventSystem.EventMaskWord.EventMaskWord_returnMercenList, (int)_type);
			}
		}
		else if (_button == backBtn)
		{
		}
		OnMaskClick(null);
	}




	void OnMaskClick(GameObject go)
	{
		// Closing happens only by broadcasting the current mode on
		// EventMaskWord_backToMercenWindow; this method hides nothing itself.
		HKEventSystem.getInstance().broadcastEvent(HKEventSystem.EventMaskWord.EventMaskWord_backToMercenWindow, HKMercenListManager.GetInstance().comeFrome);
	}

	public void ShowTipsForList()
	{
		// Refreshes every cached cell, placeholders included, so their tips are redrawn from
		// current data.
		for (int i = 0; i < cacheItemList.Count; i++)
		{
			m_wrap.RefReshItem(cacheItemList[i]);
		}
	}
	public void ShowTipsForOne(int mercenid)
	{
		// Refreshes only the first cached entry whose id matches; null placeholders are skipped.
		for (int i = 0; i < cacheItemList.Count; i++)
		{
			if (cacheItemList[i] != null && cacheItemList[i].id == mercenid)
			{
				m_wrap.RefReshItem(cacheItemList[i]);
				break;
			}
		}
	}
	#region HKGuideCommpant
	public void GuideProgress(HKGuideBaseData _baseData)
	{

	}
	public void GuideClear()
	{
	}
	#endregion
}
