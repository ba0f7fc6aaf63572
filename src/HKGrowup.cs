/*
 * Drives an equipment strengthening panel in which one main item is upgraded by consuming material
 * items, and it shares selection, preview and cost state with the HKForgeDataManager singleton.
 * Clicking the main slot or an empty material slot broadcasts a selection event. SetMaterials
 * shows the manager's materialList, and SetGrowupPreview shows a preview result once the material
 * fly-in animations finish. The start button, or confirming the auto-fill-all tip, sends
 * reqStrengthenItem; Refresh then takes the updated item and plays either the particle-and-dot
 * success sequence or a chain of progress-bar tweens, and both end by calling SetMainEquip again.
 * SetMainEquip always begins with ClearData, which resets labels, particles, coroutines and the
 * shared selection, and Init must run first because it wires every click handler and computes
 * tweenUnitTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public class HKGrowup : MonoBehaviour
{
	/// <summary>
	/// Parent window; it is used only by the close button, to return to the forge main view.
	/// </summary>
	private HKForgeWindow baseParent;

	public HKMaterialItem mainItem;
	public List<HKMaterialItem> materialItemList;
	/// <summary>
	/// Holds the list object read from the manager's materialList in SetMaterials, so while the
	/// manager keeps that same list, removals here and Clear calls on the manager's list affect
	/// both.
	/// </summary>
	private List<HKItemDataL> materialDataList;
	public UIButton startBtn;
	public UIButton autoFillBtn;
	public UIButton autoFillAllBtn;
	public HKAutoGrowupTip autoGrowupTip;
	public UIButton closeBtn;
	public UIProgressBar equipProgress;
	public UIProgressBar equipPreviewProgress;
	public UILabel strengLevelPreview;
	public UILabel strengLevelPreviewNext;
	public UILabel strengthenMaxLv;

	public GameObject normalGrowupContainer;
	public GameObject autoGrowupContainer;
	public UISprite autoBackGroundSp;
	public UISprite autoForegroundSp;


	public UILabel attrTitleLabel;
	public UILabel attrValueLabel;
	public UILabel attrAddLabel;
	public UILabel expendGoldLabel;
	public UILabel isMaxTipLabel;

	public ParticleSystem mainEquipPar;

	public UISprite pointSp1;
	public UISprite pointSp2;

	public ParticleSystem autoGrowupPar;

	/// <summary>
	/// Dot particles are made from this prefab on demand in ShowSucceedEffect, one per material
	/// slot index, and kept in dotParList for reuse; entries Unity has destroyed are pruned before
	/// each reuse.
	/// </summary>
	public GameObject dotParPrefab;
	[HideInInspector]
	public List<ParticleSystem> dotParList;

	/// <summary>
	/// Pooled the same way as the dot particles, except each instance is parented to the material
	/// slot itself and centred on it.
	/// </summary>
	public GameObject materialRongLianPrefab;
	[HideInInspector]
	public List<ParticleSystem> materialParList;

	public ParticleSystem growupEquipPar;

	/// <summary>
	/// Added at runtime to the preview progress bar in Init and pulsed while a preview with
	/// materials is shown.
	/// </summary>
	private HKBreatheEffect breathEffect;
	/// <summary>
	/// Sum of base and strengthen-added values per property key, built by SetEquipAttr from copies
	/// so the += merging never changes the item's own property objects.
	/// </summary>
	Dictionary<int, HKProperty> nowTotalAttrDict = new Dictionary<int, HKProperty>();
	/// <summary>
	/// Copies of the main item's strengthen-added properties before an upgrade; previews and
	/// success messages subtract these values to show only the gain.
	/// </summary>
	public Dictionary<int, HKProperty> oldGrowupDict = new Dictionary<int, HKProperty>();

	#region 强化预览

	public float testTime = 0.2f;
	private bool isInit = false;

	/// <summary>
	/// Property keys in the order their rows were written to the attribute labels, so
	/// SetEquipPreview writes the gain column line for line in the same order.
	/// </summary>
	List<int> attrOrderList = new List<int>();

	/// <summary>
	/// Time for a full-width tween of the auto progress bar; Init divides it by the background
	/// width to get tweenUnitTime.
	/// </summary>
	private float expTweenDuration = 0.7f;
	/// <summary>
	/// Seconds per pixel of bar width: with a 350-pixel background, 0.7 / 350 = 0.002 s, so a
	/// segment from 0.2 to 0.7 lasts 0.002 * 0.5 * 350 = 0.35 s.
	/// </summary>
	public float tweenUnitTime;
	/// <summary>
	/// previewDelayTime is how long all material fly-ins take and setMaterialTime is when they
	/// started; SetGrowupPreview uses both to hold the preview until the last material lands.
	/// </summary>
	private float previewDelayTime;
	private float setMaterialTime;
	#endregion

	#region 圆点运动属性
	//圆点运动属性
	Dictionary<int, List<Vector3>> dotPathDict = new Dictionary<int, List<Vector3>>();
	/// <summary>
	/// dotPathDict maps a material slot index to its remaining Bezier points; dotIndexList lists
	/// the slot indices whose paths are still playing, in the order Update walks them.
	/// </summary>
	List<int> dotIndexList = new List<int>();

	/// <summary>
	/// Set by the delayShowDot timer in ShowSucceedEffect and cleared by the later timer; while
	/// true, Update advances the dots one point per frame.
	/// </summary>
	private bool showDotPar = false;
	/// <summary>
	/// Seconds before the dots leave the material slots; dotDuration is the span their path is
	/// sampled over. ShowNormalEffect's message waits delayShowDot + dotDuration + 0.5, which is 2
	/// s with these values.
	/// </summary>
	public float delayShowDot = 1f;
	public float dotDuration = 0.5f;

	/// <summary>
	/// True while a success sequence plays; the close button is ignored while it is set, and
	/// ClearData and the end of ShowNormalEffect reset it.
	/// </summary>
	private bool showPar;

	#endregion


	/// <summary>
	/// True from the moment SetMaterials starts the fly-in coroutines until SetEquipPreview runs;
	/// material slot clicks are ignored meanwhile.
	/// </summary>
	private bool showMaterialIntoEffect;

	/// <summary>
	/// Selects the auto-fill-all path: SetMaterials skips the fly-in, SetEquipPreview opens
	/// autoGrowupTip, and Refresh plays the tween chain instead of the particle sequence.
	/// </summary>
	private bool isAutoFillAll;

	public void Init(HKForgeWindow _baseParent)
	{
		// Guard so repeated calls don't add the handlers again, which would run each handler twice
		// per click.
		if (isInit)
			return;
		isInit = true;
		baseParent = _baseParent;

		// The main slot uses a raw UIEventListener click and the material slots their own
		// OnItemClick; all four buttons share OnBtnClick, which tells them apart through
		// UIButton.current.
		UIEventListener.Get(mainItem.gameObject).onClick += OnMainItemClick;
		mainItem.SetData(null);
		for (int i = 0; i < materialItemList.Count; i++)
		{
			materialItemList[i].SetData(null);
			materialItemList[i].OnItemClick += OnMaterialItemClick;
		}
		EventDelegate.Add(startBtn.onClick, OnBtnClick);
		EventDelegate.Add(closeBtn.onClick, OnBtnClick);
		EventDelegate.Add(autoFillBtn.onClick, OnBtnClick);
		EventDelegate.Add(autoFillAllBtn.onClick, OnBtnClick);
		autoGrowupTip.onConfirm += onAutoConfirm;

		if (breathEffect == null)
		{
			breathEffect = equipPreviewProgress.gameObject.AddComponent<HKBreatheEffect>();
		}
		breathEffect.durationAlpha = 1.4f;
		breathEffect.maxAlpha = 0.5f;
		// Reads autoBackGroundSp.width here, so tween durations follow the width the sprite has at
		// Init time.
		tweenUnitTime = this.expTweenDuration / autoBackGroundSp.width;

		// Starts from an empty panel with particles hidden and the shared selection reset.
		this.ClearData();
	}

	void Update()
	{
		// Plays the precomputed paths: each frame every active path hands its first point to the
		// dot particle at that loop position and drops it, so a path of n points lasts n frames,
		// whatever the real frame time is.
		if (showDotPar && dotIndexList.Count > 0)
		{
			List<Vector3> pathList;
			for (int i = 0; i < dotIndexList.Count; i++)
			{
				pathList = dotPathDict[dotIndexList[i]];
				if (pathList.Count == 0)
				{
					// An emptied path stops its particle and is removed from both collections; the
					// i-- keeps the loop from skipping the entry that shifts into this position.
					HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotParList[i], false);
					dotPathDict.Remove(dotIndexList[i]);
					dotIndexList.RemoveAt(i);
					i--;
				}
				else
				{
					dotParList[i].transform.localPosition = pathList[0];
					pathList.RemoveAt(0);
				}
			}

		}
	}

	/// <summary>
	///  自动升级弹窗onConfirm
	/// </summary>
	/// <param name="isOk"></param>
	private void onAutoConfirm(bool isOk)
	{
		// Runs the same three checks as the start button (main item set, at least one material,
		// gold at least p_gold) before switching to the auto container and sending the request.
		if (isOk)
		{
			if (mainItem.data == null)
			{
				//请先选择要强化的装备
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("请先选择要强化的装备", false);
				return;
			}
			if (HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList.Count == 0)
			{
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("请至少选择一件材料装备！", false);
				return;
			}
			// p_gold is the cost from the last preview; ClearData sets it back to 0.
			if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.gold < HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_gold)
			{
				HKTipsMsg tipMsg = HKSingletonMonoBehaviour<HKTipMsgDataManager>.GetInstance().getTipMsg(16114);
				if (tipMsg != null)
				{
					HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(tipMsg.value, false);
				}
				return;
			}
			normalGrowupContainer.gameObject.SetActive(false);
			autoGrowupContainer.gameObject.SetActive(true);
			this.autoFillAllBtn.gameObject.SetActive(false);
			this.startBtn.gameObject.SetActive(false);

			//允许发送强化请求
			List<short> items = new List<short>();
			// Positions are copied into items before the manager's list is cleared below, and each
			// material loses its isSelected flag on the way.
			List<HKItemDataL> materialList = HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList;
			for (int i = 0; i < materialList.Count; i++)
			{
				materialList[i].isSelected = false;
				items.Add(materialDataList[i].postion);
			}
			HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList.Clear();
			HKRequestManager.getInstance().reqStrengthenItem(mainItem.data.postion, items);
		}
		else
		{//恢复主装备
			// Declining redraws the plain panel for the same main item; SetMainEquip clears the
			// materials and preview first.
			this.SetMainEquip(mainItem.data, false);
		}
	}

	public void Refresh(HKItemDataL _itemData)
	{
		// Reacts only when the updated item is the one in the main slot, matched by both position
		// and model id; any other item update is ignored.
		if (mainItem.data == null || _itemData == null || mainItem.data.postion != _itemData.postion || mainItem.data.itemModelId != _itemData.itemModelId)
			return;

		HKDebug.Log("道具发生变化,_____________", "g", "HKDEBUG");

		// Hides the action buttons so no second request can be sent while the effects play.
		this.startBtn.gameObject.SetActive(false);
		this.autoFillBtn.gameObject.SetActive(false);
		this.autoFillAllBtn.gameObject.SetActive(false);
		// growupEquip is the item that later preview requests target.
		HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().growupEquip = _itemData;

		// After 0.9 s the material icons are hidden and their items deselected, so the slots look
		// empty while the effects finish.
		vp_Timer.In(0.9f, delegate ()
		{
			for (int i = 0; i < materialItemList.Count; i++)
			{
				if (materialItemList[i].data != null)
				{
					materialItemList[i].data.isSelected = false;
				}
				materialItemList[i].itemIco.gameObject.SetActive(false);
				materialItemList[i].qualitySp1.gameObject.SetActive(false);
			}
		});

		HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();

		// Auto mode restarts autoGrowupPar (stop, then play) and runs the progress tween chain;
		// otherwise the dot-and-particle sequence runs.
		if (isAutoFillAll)
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(autoGrowupPar, false);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(autoGrowupPar, true);
			mainItem.data = _itemData;
			showPar = true;

			ShowAutoEffect();
		}
		else
		{
			ShowNormalEffect(_itemData);
		}
	}

	private void ShowNormalEffect(HKItemDataL _itemData)
	{
		ShowSucceedEffect();
		HKAudio.Play("Sound_UI_Item_UpgradeSuc");

		// Fires after the dots have arrived (delayShowDot + dotDuration) plus 0.5 s.
		vp_Timer.In(delayShowDot + dotDuration + 0.5f, delegate ()
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("强化成功", false);
			isAutoFillAll = false;
			// For each strengthen-added property of a known type, a key present before the upgrade
			// reports the typed difference, read by ValueType 1 int, 2 long or 3 float, while a
			// new key reports its strValue. Example: int 40 before and 55 after gives "+15"; a
			// float gain of 0.12345 prints as 0.123.
			if (_itemData.strengthenAddProperty != null)
			{
				HKProperty hkProperty;
				for (int i = 0; i < _itemData.strengthenAddProperty.Count; i++)
				{
					hkProperty = _itemData.strengthenAddProperty[i];
					HKPropertyType hkpty = HKSpritePropertyDefine.GetPropertyType(hkProperty.propertyKey);
					if (hkpty != null)
					{
						double addvalue = 0;
						if (oldGrowupDict.ContainsKey(hkProperty.propertyKey))
						{
							if ((hkpty.ValueType == 1 && hkProperty.int_value != 0) || (hkpty.ValueType == 2 && hkProperty.long_value != 0) || (hkpty.ValueType == 3 && hkProperty.float_value != 0))
							{
								addvalue = hkpty.ValueType == 1 ? hkProperty.int_value - oldGrowupDict[hkProperty.propertyKey].int_value :
											hkpty.ValueType == 2 ? hkProperty.long_value - oldGrowupDict[hkProperty.propertyKey].long_value : hkProperty.float_value - oldGrowupDict[hkProperty.propertyKey].float_value;
							}

							// addvalue stays 0 when the new value is zero, and zero gains produce
							// no message.
							if (addvalue == 0)
								continue;

							HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(
								string.Concat(
								HKItemDefine.ColoringWidthGradeFontColor_str(_itemData.itemModel.name_i18n, _itemData.grade),
								"   [ba976a]", hkpty.keyname, "[-]",
								" [00e7a3]+", addvalue.ToString("0.###"), "[-]"), false);
						}
						else if ((hkpty.ValueType == 1 && hkProperty.int_value != 0) || (hkpty.ValueType == 2 && hkProperty.long_value != 0) || (hkpty.ValueType == 3 && hkProperty.float_value != 0))
						{
							HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(
								string.Concat(
								HKItemDefine.ColoringWidthGradeFontColor_str(_itemData.itemModel.name_i18n, _itemData.grade),
								"   [ba976a]", hkpty.keyname, " [-]",
								"[00e7a3]+", hkProperty.strValue, "[-]"), false);
						}
					}
				}
			}

			// Ends the sequence: clearing showPar lets close work again, and the panel is redrawn
			// with the upgraded item, which also resets materials and preview.
			showPar = false;
			this.SetMainEquip(_itemData, false);

		});
	}

	private void ShowAutoEffect()
	{
		List<AutoGrowupVo> list = autoGrowupTip.autoGrowupEffectList;
		// Takes the front entry of autoGrowupTip.autoGrowupEffectList: the bar jumps to
		// progress_Begin and tweens to progress_End. With a 350-pixel background and 0.2 to 0.7,
		// the width goes from 70 to 245 over 0.35 s. The next-level label shows the max text once
		// lv_Preview passes maxStrengthenLevel.
		AutoGrowupVo vo = list[0];
		list.RemoveAt(0);

		updateValue(vo.progress_Begin);
		strengLevelPreview.text = "[aa1236]+ " + vo.lv_Now + "[-]";
		strengLevelPreviewNext.text = "[aa1236]+ " + (vo.lv_Preview > mainItem.data.maxStrengthenLevel ? "最大" : "" + vo.lv_Preview) + "[-]";
		float duration = tweenUnitTime * (vo.progress_End - vo.progress_Begin) * autoBackGroundSp.width;
		int toWidth = Mathf.FloorToInt(vo.progress_End * autoBackGroundSp.width);
		TweenWidth tween = TweenWidth.Begin(autoForegroundSp, duration, toWidth);
		tween.delay = 0;
		// The one-shot onFinished handler (last argument true) chains to onAutoFinished, so
		// entries play one after another.
		EventDelegate.Add(tween.onFinished, onAutoFinished, true);
	}


	private void updateValue(float _value)
	{
		// Foreground width is the given fraction of the background width, floored; 0.5 of 351
		// gives 175.
		autoForegroundSp.width = Mathf.FloorToInt(autoBackGroundSp.width * _value);
	}


	private void onAutoFinished()
	{
		// Waits 0.5 s between segments; after the last one, the main item is fetched again by
		// position from HKRoleItemManager and redisplayed.
		if (autoGrowupTip.autoGrowupEffectList.Count > 0)
		{
			HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, () =>
			{
				ShowAutoEffect();
			});
		}
		else
		{
			SetMainEquip(HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemByPostion(mainItem.data.postion), false);
		}

	}

	private void OnMainItemClick(GameObject go)
	{

		// An empty main slot opens equipment selection by broadcast, or shows a message when there
		// is no equipment; a filled slot is emptied, and SetMainEquip(null) also clears materials
		// and preview.
		if (mainItem.data == null)
		{
			//跳转
			List<HKItemDataL> itemDataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemByType((byte)HKItemDefine.ItemKind.Equip);
			if (itemDataList == null || itemDataList.Count == 0)
			{
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("尚未获得任何装备", false);
			}
			else
			{
				HKEventSystem.getInstance().broadcastEvent(HKEventDefine.GameEvent_SelectASutableEquip, HKPackDefine.Style.Growup_Equip);
			}
		}
		else
		{
			mainItem.data.isSelected = false;
			this.SetMainEquip(null, false);
		}
	}

	private void OnMaterialItemClick(HKMaterialItem _item)
	{
		// Ignored while materials are still flying in.
		if (showMaterialIntoEffect)
			return;

		isAutoFillAll = false;
		if (mainItem.data == null)
		{//请先选择要强化的装备
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("请先选择要强化的装备", false);
			return;
		}
		else if (mainItem.data != null && mainItem.data.strengthenGrade == mainItem.data.maxStrengthenLevel)
		{
			HKItemDataL _itemData = mainItem.data;
			this.SetMainEquip(_itemData, false);
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("此装备已经强化到最高等级无法再强化", false);
			return;
		}

		if (_item.data == null)
		{
			//跳转
			List<HKItemDataL> itemDataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getInBagEquip();
			// The material picker opens only if the bag holds equipment other than the main item;
			// a bag whose single entry is the main item counts as empty.
			if (itemDataList == null || itemDataList.Count == 0 || (itemDataList.Count == 1 && itemDataList[0] == mainItem.data))
			{
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("背包中没有可作为强化材料的装备!", false);
			}
			else
			{
				HKEventSystem.getInstance().broadcastEvent(HKEventDefine.GameEvent_SelectASutableEquip, HKPackDefine.Style.Growup_Materials);
			}
		}
		else if (_item.data != null)
		{
			// A filled slot is emptied: its item is deselected and dropped from materialDataList.
			for (int j = 0; j < materialDataList.Count; j++)
			{
				if (materialDataList[j] == _item.data)
				{
					_item.data.isSelected = false;
					_item.SetData(null);
					materialDataList.RemoveAt(j);
					break;
				}
			}

			// Remaining materials trigger a new preview request for growupEquip with their
			// positions; with none left, the panel is redrawn for the main item alone.
			if (HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList.Count > 0)
			{
				List<short> items = new List<short>();
				for (int i = 0; i < HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList.Count; i++)
				{
					items.Add(HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList[i].postion);
				}
				HKRequestManager.getInstance().reqGrowupPreview(HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().growupEquip.postion, items);
			}
			else
			{
				this.SetMainEquip(mainItem.data, false);
			}
		}

	}

	/// <summary>
	/// 进行自动装备
	/// </summary>
	private void FillMaterialEquips(int maxNum)
	{
		// Empties all slots and the shared selection, then asks HKRoleItemManager for materials
		// suited to the main item; maxNum caps the candidates, with 6 for the fill button and -1
		// for no cap.
		for (int i = 0; i < materialItemList.Count; i++)
		{
			materialItemList[i].SetData(null);
		}

		List<HKItemDataL> itemDataList = HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList;
		for (int i = 0; i < itemDataList.Count; i++)
		{
			itemDataList[i].isSelected = false;
		}
		itemDataList.Clear();

		List<HKItemDataL> tempMainList = new List<HKItemDataL>();
		tempMainList.Add(mainItem.data);
		itemDataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().GetGrowupMaterials(tempMainList);
		// Two messages separate an empty bag from a bag whose equipment fails the filter.
		if (itemDataList == null || itemDataList.Count == 0)
		{//没有任何装备
			List<HKItemDataL> tempList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getInBagEquip();
			if (tempList == null || tempList.Count == 0)
			{
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("背包中没有可作为强化材料的装备!", false);
			}
			else
			{
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("没有符合筛选条件的装备，可手动添加更多高品质装备作为材料使用。", false);
			}
			return;
		}

		//排序
		HKItemDataL.sortType = SortType.CapacityMaxToMin;
		itemDataList.Sort();

		// Keeps the last maxNum entries of the sorted list; these are also the ones the loop below
		// takes first, since it reads from the end.
		if (maxNum != -1 && itemDataList.Count > maxNum)
		{//截取前6条
			itemDataList = itemDataList.GetRange(itemDataList.Count - maxNum, maxNum);
		}

		// Experience span from the current level to max: the table value at maxStrengthenLevel - 1
		// minus the value at strengthenGrade - 1.
		int minExp = HKSingletonMonoBehaviour<HKItemStrengthenUpGradeDataManager>.GetInstance().
			GetGradeExpByLevelAndStrengthLevel(mainItem.data.itemModel.grade_limit, mainItem.data.strengthenGrade - 1, mainItem.data.grade);
		int maxExp = HKSingletonMonoBehaviour<HKItemStrengthenUpGradeDataManager>.GetInstance().
			GetGradeExpByLevelAndStrengthLevel(mainItem.data.itemModel.grade_limit, mainItem.data.maxStrengthenLevel - 1, mainItem.data.grade);
		int totalGrady = maxExp - minExp;
		int tempExp = mainItem.data.strengthenExp;
		List<HKItemDataL> tempItemList = new List<HKItemDataL>();
		// Takes items from the end, marking each selected and adding its strengthenExp plus its
		// model's strengthen_exp, until the sum passes totalGrady. Example: totalGrady 900,
		// current exp 50, items worth 300 each; after three items the sum is 950 and selection
		// stops.
		while (itemDataList.Count > 0)
		{//去除多余的物品
			HKItemDataL item = itemDataList[itemDataList.Count - 1];
			itemDataList.RemoveAt(itemDataList.Count - 1);
			item.isSelected = true;
			tempExp += item.strengthenExp + item.itemModel.strengthen_exp;
			tempItemList.Add(item);
			if (tempExp > totalGrady)
			{
				itemDataList.Clear();
				break;
			}
		}

		// Replaces the manager's list with a new object, so materialDataList follows it only after
		// the next SetMaterials.
		HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList = tempItemList;
		HKEventSystem.getInstance().broadcastEvent(HKEventDefine.GameEvent_FillEquip, HKPackDefine.FunBtn.MaterialReadyBtn);
	}

	private void OnBtnClick()
	{
		// NGUI's UIButton.current is the button whose onClick is running, which lets one handler
		// serve all four buttons.
		UIButton btn = UIButton.current;
		if (btn == startBtn)
		{
			if (mainItem.data == null)
			{
				//请先选择要强化的装备
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("请先选择要强化的装备", false);
				return;
			}
			if (HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList.Count == 0)
			{
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("请至少选择一件材料装备！", false);
				return;
			}
			// p_gold is the cost from the latest preview; too little gold shows tip message 16114
			// if it exists.
			if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.gold < HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_gold)
			{
				HKTipsMsg tipMsg = HKSingletonMonoBehaviour<HKTipMsgDataManager>.GetInstance().getTipMsg(16114);
				if (tipMsg != null)
				{
					HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(tipMsg.value, false);
				}
				return;
			}

			startBtn.gameObject.SetActive(false);
			autoFillAllBtn.gameObject.SetActive(false);

			//允许发送强化请求
			List<short> items = new List<short>();
			// Positions are read before the manager's list is cleared; clearing first could empty
			// materialDataList while both hold the same list.
			for (int i = 0; i < materialDataList.Count; i++)
			{
				materialDataList[i].isSelected = false;
				items.Add(materialDataList[i].postion);
			}
			HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList.Clear();
			HKRequestManager.getInstance().reqStrengthenItem(mainItem.data.postion, items);
		}
		else if (btn == closeBtn)
		{//关闭

			// Closing is blocked while a success sequence plays.
			if (showPar)
				return;

			ClearData();
			// Returns to the forge main view when the forge window opened this panel; otherwise
			// closes all windows and reopens the window recorded in ComeFrome.
			if (HKForgeWindow.ComeFrome == HKUIDefine.WindowType.ForgeWindow)
			{
				baseParent.ShowMainUI();
			}
			else
			{
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKForgeWindow.ComeFrome, false);
			}
		}
		else if (btn == autoFillBtn)
		{//全部选择
			// The fill button caps candidates at 6 and leaves auto mode off; fill-all removes the
			// cap and turns auto mode on, which SetMaterials and SetEquipPreview read.
			isAutoFillAll = false;
			FillMaterialEquips(6);
		}
		else if (btn == autoFillAllBtn)
		{//全部选择
			isAutoFillAll = true;
			FillMaterialEquips(-1);
		}
	}

	/// <summary>
	/// 直接设置主装备
	/// </summary>
	public void SetMainEquip(HKItemDataL data, bool showEffect)
	{
		// Always starts from ClearData, so null leaves an empty panel; otherwise the normal
		// container is shown and level, progress and attributes are drawn.
		HKDebug.Log("设置强化的装备", "g", "HKDEBUG");

		ClearData();
		if (data == null)
			return;

		normalGrowupContainer.gameObject.SetActive(true);
		autoGrowupContainer.gameObject.SetActive(false);

		mainItem.SetData(data);
		// With showEffect the icon stays transparent for 0.1 s while mainEquipPar restarts.
		if (showEffect)
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(mainEquipPar, false);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(mainEquipPar, true);

			this.mainItem.itemIco.alpha = 0;
			this.mainItem.qualitySp1.alpha = 0;
			vp_Timer.In(0.1f, () =>
			{
				this.mainItem.itemIco.alpha = 1f;
				this.mainItem.qualitySp1.alpha = 1f;
			});
		}
		else
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(mainEquipPar, false);
		}

		equipProgress.gameObject.SetActive(true);

		strengthenMaxLv.text = "[aa1236]最大 " + mainItem.data.maxStrengthenLevel + "[-]";
		// At max level the bar is full, the fill buttons and gold cost are hidden, and the max tip
		// is shown.
		if (data.strengthenGrade == data.maxStrengthenLevel)
		{//满级
			strengLevelPreview.text = "[aa1236]+ " + data.strengthenGrade + "[-]";
			strengLevelPreviewNext.text = "[aa1236]最大[-]";
			equipProgress.value = 1f;
			this.autoFillBtn.gameObject.SetActive(false);
			this.autoFillAllBtn.gameObject.SetActive(false);
			this.expendGoldLabel.transform.parent.gameObject.SetActive(false);
			this.isMaxTipLabel.enabled = true;
		}
		else
		{
			// Progress is current exp over the next level's requirement, e.g. 150 / 300 = 0.5.
			equipProgress.value = (float)mainItem.data.strengthenExp / (float)mainItem.data.nextLevelStrenthenExp;
			strengLevelPreview.text = "[aa1236]+ " + data.strengthenGrade + "[-]";
			strengLevelPreviewNext.text = "[aa1236]+ " + (data.strengthenGrade + 1) + "[-]";
			this.autoFillAllBtn.gameObject.SetActive(true);
			this.autoFillBtn.gameObject.SetActive(true);
			this.isMaxTipLabel.enabled = false;
		}

		SetEquipAttr();
	}

	/// <summary>
	/// 设置装备属性
	/// </summary>
	private void SetEquipAttr()
	{
		attrTitleLabel.text = string.Empty;
		attrValueLabel.text = string.Empty;
		autoGrowupTip.attrTitleLabel.text = string.Empty;
		autoGrowupTip.attrValueLabel.text = string.Empty;
		attrOrderList.Clear();

		nowTotalAttrDict.Clear();
		// Merges baseProperty by key, copying each first occurrence into a new HKProperty, then
		// adds strengthenAddProperty on top; base attack 100 with strengthen attack 20 gives a row
		// of 120.
		List<HKProperty> tempSource = mainItem.data.baseProperty;
		HKProperty hkProperty;
		for (int i = 0; i < tempSource.Count; i++)
		{
			hkProperty = tempSource[i];
			if (nowTotalAttrDict.ContainsKey(hkProperty.propertyKey))
			{
				nowTotalAttrDict[hkProperty.propertyKey].int_value += hkProperty.int_value;
				nowTotalAttrDict[hkProperty.propertyKey].float_value += hkProperty.float_value;
				nowTotalAttrDict[hkProperty.propertyKey].long_value += hkProperty.long_value;
			}
			else
			{
				hkProperty = new HKProperty();
				hkProperty.propertyKey = tempSource[i].propertyKey;
				hkProperty.int_value = tempSource[i].int_value;
				hkProperty.float_value = tempSource[i].float_value;
				hkProperty.long_value = tempSource[i].long_value;
				nowTotalAttrDict.Add(hkProperty.propertyKey, hkProperty);
			}
		}

		// oldGrowupDict is rebuilt from copies of the strengthen-added values only, without the
		// base values.
		oldGrowupDict.Clear();
		tempSource = mainItem.data.strengthenAddProperty;
		if (tempSource != null)
		{
			for (int i = 0; i < tempSource.Count; i++)
			{
				hkProperty = tempSource[i];
				if (nowTotalAttrDict.ContainsKey(hkProperty.propertyKey))
				{
					nowTotalAttrDict[hkProperty.propertyKey].int_value += hkProperty.int_value;
					nowTotalAttrDict[hkProperty.propertyKey].float_value += hkProperty.float_value;
					nowTotalAttrDict[hkProperty.propertyKey].long_value += hkProperty.long_value;
				}
				else
				{
					HKProperty p = new HKProperty();
					p.propertyKey = hkProperty.propertyKey;
					p.int_value = hkProperty.int_value;
					p.float_value = hkProperty.float_value;
					p.long_value = hkProperty.long_value;
					nowTotalAttrDict.Add(p.propertyKey, p);
				}

				hkProperty = new HKProperty();
				hkProperty.propertyKey = tempSource[i].propertyKey;
				hkProperty.int_value = tempSource[i].int_value;
				hkProperty.float_value = tempSource[i].float_value;
				hkProperty.long_value = tempSource[i].long_value;
				oldGrowupDict.Add(tempSource[i].propertyKey, hkProperty);
			}
		}

		// Rows follow the dictionary's enumeration order, which attrOrderList records; an unknown
		// property type shows a placeholder title and 0.
		foreach (KeyValuePair<int, HKProperty> cur in nowTotalAttrDict)
		{
			HKPropertyType hkpty = HKSpritePropertyDefine.GetPropertyType(cur.Key);
			attrOrderList.Add(hkpty != null ? hkpty.key : cur.Key);

			if (hkpty == null)
			{
				attrTitleLabel.text += "未知\n";
				attrValueLabel.text += "0\n";
			}
			else
			{
				attrTitleLabel.text += hkpty.keyname + "\n";
				attrValueLabel.text += cur.Value.strValue + "\n";
			}
		}
		// Trims the final newline; the same text is copied to the auto tip labels.
		if (attrTitleLabel.text.EndsWith("\n"))
		{
			attrTitleLabel.text = attrTitleLabel.text.Substring(0, attrTitleLabel.text.LastIndexOf("\n"));
		}
		autoGrowupTip.attrTitleLabel.text = attrTitleLabel.text;
		if (attrValueLabel.text.EndsWith("\n"))
		{
			attrValueLabel.text = attrValueLabel.text.Substring(0, attrValueLabel.text.LastIndexOf("\n"));
		}
		autoGrowupTip.attrValueLabel.text = attrValueLabel.text;
	}



	/// <summary>
	/// 设置材料
	/// </summary>
	public void SetMaterials()
	{
		// Rebinds materialDataList to the manager's current list; the fill button shows in auto
		// mode or when nothing is selected.
		for (int i = 0; i < materialItemList.Count; i++)
		{
			materialItemList[i].SetData(null);
		}
		materialDataList = HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList;
		this.autoFillBtn.gameObject.SetActive((isAutoFillAll || materialDataList.Count == 0));

		// With no materials only the level labels are reset.
		if (materialDataList.Count == 0)
		{
			strengLevelPreview.text = "[aa1236]+ " + mainItem.data.strengthenGrade + "[-]";
			strengLevelPreviewNext.text = "[aa1236]+ " + (mainItem.data.strengthenGrade + 1) + "[-]";
			return;
		}

		//全自动强化的时候直接返回
		if (isAutoFillAll)
			return;

		// Starts the fly-in: slot i gets its item after (i + 1) * 0.2 s, so three materials land
		// at 0.2, 0.4 and 0.6 s and previewDelayTime is 0.6.
		showMaterialIntoEffect = true;
		setMaterialTime = Time.time;
		this.previewDelayTime = materialDataList.Count * 0.2f;
		HKMaterialItem item = null;
		for (int i = 0; i < materialItemList.Count; i++)
		{
			item = materialItemList[i];
			if (i < materialDataList.Count)
			{
				StartCoroutine(DelayMaterialInto((i + 1) * 0.2f, item, materialDataList[i]));
			}
			else
			{
				item.SetData(null);
			}
		}
	}

	private IEnumerator DelayMaterialInto(float delayTime, HKMaterialItem materialItem, HKItemDataL materialData)
	{
		// The slot's incoming particle starts at once with the delay, and the item and sound
		// appear when the wait ends; ClearData's StopAllCoroutines cancels pending ones.
		materialItem.ShowIntoPar(delayTime);
		yield return new WaitForSeconds(delayTime);
		//播放音效
		HKAudio.Play("Sound_UI_Item_Punch");
		materialItem.SetData(materialData);
	}

	/// <summary>
	/// 设置强化预览
	/// </summary>
	public void SetGrowupPreview()
	{
		// Holds the preview until the last material has landed: with previewDelayTime 0.6 and a
		// call 0.25 s after the fly-in began, SetEquipPreview waits 0.35 s.
		if (showMaterialIntoEffect)
		{
			if ((Time.time - setMaterialTime) >= previewDelayTime)
			{
				StartCoroutine(SetEquipPreview(0));
			}
			else
			{
				StartCoroutine(SetEquipPreview(previewDelayTime - (Time.time - setMaterialTime)));
			}
		}
		else
		{
			StartCoroutine(SetEquipPreview(0));
		}
	}

	private IEnumerator SetEquipPreview(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		// Clearing the flag here lets material slot clicks work again.
		showMaterialIntoEffect = false;

		attrAddLabel.text = string.Empty;
		autoGrowupTip.attrAddLabel.text = string.Empty;
		expendGoldLabel.text = HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_gold.ToString();
		if (!expendGoldLabel.transform.parent.gameObject.activeSelf)
		{
			expendGoldLabel.transform.parent.gameObject.SetActive(true);
		}
		// attrDict holds the previewed strengthen-added values; for each row in attrOrderList,
		// keys in oldGrowupDict show the typed difference, new keys their strValue, and absent
		// keys "+ 0". Example: old int 20 and preview 35 give "+15".
		Dictionary<int, HKProperty> tempAdd = HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().attrDict;
		int tempKey;
		for (int i = 0; i < attrOrderList.Count; i++)
		{
			tempKey = attrOrderList[i];
			if (tempAdd.ContainsKey(tempKey))
			{
				var propertyType = HKSpritePropertyDefine.GetPropertyType(tempKey);
				if (oldGrowupDict.ContainsKey(tempKey))
				{
					attrAddLabel.text += "+" + (propertyType.ValueType == 1 ? (tempAdd[tempKey].int_value - oldGrowupDict[tempKey].int_value).ToString() :
						propertyType.ValueType == 2 ? (tempAdd[tempKey].long_value - oldGrowupDict[tempKey].long_value).ToString() :
						(tempAdd[tempKey].float_value - oldGrowupDict[tempKey].float_value).ToString("0.###")) + "\n";
				}
				else
				{
					attrAddLabel.text += "+" + tempAdd[tempKey].strValue + "\n";
				}
			}
			else
			{
				attrAddLabel.text += "  + 0\n";
			}
		}
		if (attrAddLabel.text.EndsWith("\n"))
		{
			attrAddLabel.text = attrAddLabel.text.Substring(0, attrAddLabel.text.LastIndexOf("\n"));
		}
		autoGrowupTip.attrAddLabel.text = attrAddLabel.text;

		// In auto mode the filled tip is shown for confirmation; its onConfirm leads to
		// onAutoConfirm.
		if (isAutoFillAll)
		{
			autoGrowupTip.attrAddLabel.text = attrAddLabel.text;
			autoGrowupTip.Show();
		}

		if (HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList.Count == 0)
		{
			// Without materials the bar shows current exp against the table value at the current
			// level.
			int limitGrade = HKSingletonMonoBehaviour<HKItemStrengthenUpGradeDataManager>.GetInstance().
								GetGradeExpByLevelAndStrengthLevel(mainItem.data.itemModel.grade_limit, mainItem.data.strengthenGrade, mainItem.data.grade);
			equipProgress.value = (float)mainItem.data.strengthenExp / (float)limitGrade;
			strengLevelPreview.text = "[aa1236]+ " + mainItem.data.strengthenGrade + "[-]";
			strengLevelPreviewNext.text = "[aa1236]+ " + (mainItem.data.strengthenGrade + 1) + "[-]";
			equipPreviewProgress.gameObject.SetActive(false);
			autoGrowupTip.lvPreviewLabel.text = "[aa1236]+ " + mainItem.data.strengthenGrade + "[-]";
		}
		else
		{
			equipPreviewProgress.gameObject.SetActive(true);
			breathEffect.PlayEffect(equipPreviewProgress.gameObject);
			//预览进度条
			equipProgress.gameObject.SetActive(mainItem.data.strengthenGrade == HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_growup_grade);
			strengLevelPreview.text = "[aa1236]+ " + HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_growup_grade + "[-]";
			if (mainItem.data.maxStrengthenLevel == HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_growup_grade)
			{
				strengLevelPreviewNext.text = "[aa1236]最大[-]";
				autoGrowupTip.lvPreviewLabel.text = "[aa1236]" + mainItem.data.maxStrengthenLevel + "[-]";
				this.equipPreviewProgress.value = 1f;
			}
			else
			{
				strengLevelPreviewNext.text = "[aa1236]+ " + (HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_growup_grade + 1) + "[-]";
				autoGrowupTip.lvPreviewLabel.text = "[aa1236]+ " + HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_growup_grade + "[-]";
				// preExp is the table value at p_growup_grade - 1 (0 at grade 0) and tempExp the
				// value at p_growup_grade, so the bar is (p_exp - preExp) / (tempExp - preExp);
				// 200, 500 and p_exp 350 give 0.5.
				int preExp = 0;
				if (HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_growup_grade != 0)
				{
					preExp = HKSingletonMonoBehaviour<HKItemStrengthenUpGradeDataManager>.GetInstance().
									GetGradeExpByLevelAndStrengthLevel(mainItem.data.itemModel.grade_limit, HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_growup_grade - 1, mainItem.data.grade);
				}
				int tempExp = HKSingletonMonoBehaviour<HKItemStrengthenUpGradeDataManager>.GetInstance().
								GetGradeExpByLevelAndStrengthLevel(mainItem.data.itemModel.grade_limit, HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_growup_grade, mainItem.data.grade);
				int limitGrade = tempExp;
				HKDebug.Log(limitGrade + "____________" + tempExp, "g", "HKDEBUG");
				this.equipPreviewProgress.value = (float)(HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_exp - preExp) / (float)(tempExp - preExp);
				if (HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_exp < preExp)
				{
					Debug.LogWarning("-------->" + HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_exp + "_" + preExp);
				}
			}

			autoGrowupTip.lvNowLabel.text = "[aa1236]+ " + mainItem.data.strengthenGrade + "[-]";

			// Auto mode leaves only the fill button; otherwise start and fill-all are offered.
			if (isAutoFillAll)
			{
				this.autoFillAllBtn.gameObject.SetActive(false);
				this.startBtn.gameObject.SetActive(false);
				this.autoFillBtn.gameObject.SetActive(true);
			}
			else
			{
				this.autoFillAllBtn.gameObject.SetActive(true);
				this.startBtn.gameObject.SetActive(true);
				this.autoFillBtn.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 强化成功，播放特效
	/// </summary>
	public void ShowSucceedEffect()
	{
		Transform tempTrans;
		ParticleSystem tempPar;

		//检查dotList和materialList
		if (dotParList.Count > 0)
		{
			// Drops pooled particles Unity has destroyed, since they compare equal to null,
			// stepping i back after each removal.
			for (int i = 0; i < dotParList.Count; i++)
			{
				if (dotParList[i] == null)
				{
					dotParList.RemoveAt(i);
					i--;
				}
			}
		}
		if (this.materialParList.Count > 0)
		{
			for (int i = 0; i < materialParList.Count; i++)
			{
				if (this.materialParList[i] == null)
				{
					materialParList.RemoveAt(i);
					i--;
				}
			}
		}

		// Ensures one dot particle and one material particle per slot index, reusing pooled ones
		// and instantiating the rest; dots sit at the slot's position under its parent, material
		// particles at the slot's centre.
		for (int i = 0; i < materialItemList.Count; i++)
		{
			tempTrans = materialItemList[i].transform;
			//设置dotPar父节点位置
			if (i < dotParList.Count)
			{
				tempPar = dotParList[i];
				if (tempPar.transform.parent != tempTrans.parent)
				{
					tempPar.transform.parent = tempTrans.parent;
				}
				tempPar.transform.localScale = Vector3.one;
			}
			else
			{
				tempPar = GetPar(dotParPrefab, tempTrans.parent);
				dotParList.Add(tempPar);
			}

			//设置位置
			tempPar.transform.localPosition = tempTrans.localPosition;

			//设置parIco父节点位置
			if (i < materialParList.Count)
			{
				tempPar = materialParList[i];
				if (tempPar.transform.parent != tempTrans)
				{
					tempPar.transform.parent = tempTrans;
				}
				tempPar.transform.localScale = Vector3.one;
			}
			else
			{
				tempPar = GetPar(materialRongLianPrefab, tempTrans);
				materialParList.Add(tempPar);
			}

			//设置位置
			tempPar.transform.localPosition = Vector3.zero;
		}

		// Resets earlier paths, then for each filled slot restarts its material particle and
		// samples a path from the slot to the main item through pointSp1 and pointSp2.
		showPar = true;
		this.showDotPar = false;
		dotPathDict.Clear();
		dotIndexList.Clear();
		HKMaterialItem item;
		for (int i = 0; i < materialItemList.Count; i++)
		{
			item = materialItemList[i];
			if (item.data != null)
			{
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(materialParList[i], false);
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(materialParList[i], true);

				dotIndexList.Add(i);
				dotPathDict.Add(i, GetBezierPath(this.dotDuration, item.transform.localPosition, this.mainItem.transform.localPosition, pointSp1.transform.localPosition, pointSp2.transform.localPosition));
			}
		}

		// With the defaults the dots start at 1 s and Update moves them; at 1.5 s the upgrade
		// particle plays on the main item and dot movement stops.
		vp_Timer.In(this.delayShowDot, delegate ()
		{
			for (int i = 0; i < dotIndexList.Count; i++)
			{
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotParList[i], false);
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotParList[i], true);

			}
			showDotPar = true;
		});

		vp_Timer.In(this.delayShowDot + this.dotDuration, delegate ()
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(growupEquipPar, false);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(growupEquipPar, true);
			showDotPar = false;
		});
	}

	private ParticleSystem GetPar(GameObject _parPrefab, Transform _parentTransform)
	{
		// Instantiates the prefab under the given parent at unit scale and returns the
		// ParticleSystem on its root object.
		GameObject dotTween = Instantiate(_parPrefab);
		dotTween.transform.parent = _parentTransform;
		dotTween.transform.localScale = Vector3.one;

		return dotTween.GetComponent<ParticleSystem>();
	}

	public void ClearData()
	{
		// Resets the shared preview state in HKForgeDataManager (attrDict, materialList, gold,
		// exp, grade) and deselects every item, then blanks labels and hides bars, buttons and
		// particles.
		HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().attrDict.Clear();
		if (HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList != null)
		{
			List<HKItemDataL> temp = HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList;
			for (int i = 0; i < temp.Count; i++)
			{
				if (temp[i] != null)
				{
					temp[i].isSelected = false;
				}
			}
			HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList.Clear();
		}

		HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_gold = 0;
		HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_exp = 0;
		HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().p_growup_grade = 0;
		for (int i = 0; i < materialItemList.Count; i++)
		{
			if (materialItemList[i].data != null)
			{
				materialItemList[i].data.isSelected = false;
			}
			materialItemList[i].SetData(null);
		}

		expendGoldLabel.text = "0";

		if (!expendGoldLabel.transform.parent.gameObject.activeSelf)
		{
			expendGoldLabel.transform.parent.gameObject.SetActive(true);
		}

		this.isMaxTipLabel.enabled = false;
		attrTitleLabel.text = string.Empty;
		attrValueLabel.text = string.Empty;
		attrAddLabel.text = string.Empty;
		strengthenMaxLv.text = string.Empty;
		equipProgress.gameObject.SetActive(false);
		equipPreviewProgress.gameObject.SetActive(false);
		strengLevelPreview.text = string.Empty;
		strengLevelPreviewNext.text = string.Empty;
		startBtn.gameObject.SetActive(false);

		if (mainItem.data != null)
		{
			mainItem.data.isSelected = false;
			mainItem.SetData(null);
		}

		for (int i = 0; i < materialParList.Count; i++)
		{
			if (materialParList[i] != null)
			{
				materialParList[i].gameObject.SetActive(false);
			}
		}
		for (int i = 0; i < dotParList.Count; i++)
		{
			if (dotParList[i] != null)
			{
				dotParList[i].gameObject.SetActive(false);
			}
		}
		if (growupEquipPar != null)
		{
			growupEquipPar.gameObject.SetActive(false);
		}
		this.autoFillBtn.gameObject.SetActive(false);
		this.autoFillAllBtn.gameObject.SetActive(false);
		if (autoGrowupPar != null)
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(autoGrowupPar, false);
		}
		showPar = false;
		if (breathEffect != null)
		{
			breathEffect.StopEffect();
		}
		// Cancels pending fly-in and preview coroutines, so none of them fills a slot after the
		// reset.
		StopAllCoroutines();
		showMaterialIntoEffect = false;
	}

	/// <summary>
	/// Samples the Bezier built from these four points once per frame at targetFrameRate: 30 fps
	/// and 0.5 s give 15 points at t = 1/15 up to 1, so the start point is skipped and the end
	/// point included. If targetFrameRate is zero or negative the list is empty, and Update stops
	/// that dot as soon as it runs with showDotPar set.
	/// </summary>
	public List<Vector3> GetBezierPath(float duration, Vector3 beginPos, Vector3 endPos, Vector3 point1, Vector3 point2)
	{
		Bezier bezier = new Bezier(beginPos, point1, point2, endPos);
		int frameNum = (int)(Application.targetFrameRate * duration);

		List<Vector3> pathList = new List<Vector3>();
		for (int i = 1; i <= frameNum; i++)
		{
			pathList.Add(bezier.GetPointAtTime((float)i / frameNum));
		}
		return pathList;
	}
}
