/*
 * Shows one chapter's instance map and lets the player step between unlocked chapters and switch
 * between normal and hard difficulty. Every chapter or difficulty change goes through
 * UpdateChatperInfo, which points the world map at the chapter, clears and refills m_instanceDic
 * from the reuse pool m_cacheItemList, and places items and hard-mode effects. It then either
 * shows everything at once (m_showAll) or hides the items and fades them in through two
 * coroutines, and refreshes the star boxes and the title reward. ShowOrHideAllInstanceItem hides
 * or brings back every instance except one, together with the arrows, effects and star box panel.
 * Instance items open the unlock-condition dialog through a callback, and box slots open the
 * reward layer.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class HKChapterWindowManager : HKUIWindowBase,HKGuideCommpant
{
	/// <summary>
	/// Difficulty values held in m_difficulty and compared with a model's difficulty;
	/// SelectDifficulty only ever sets one of these two.
	/// </summary>
	private const int DefaultDifficulty = 1;
	private const int HardDifficulty = 2;
	/// <summary>
	/// Value of HKInstanceModel.hide that marks an instance as hidden; such items are built
	/// inactive and skip their refresh.
	/// </summary>
	private const int HiddenInstance = 1;
	/// <summary>
	/// Hard instance ids share map positions with normal ones: SetInstanceInfo subtracts this, so
	/// hard id 1203 reads the position stored for 1103.
	/// </summary>
	private const int HardToNormalInstanceIdOffset = 100;
	/// <summary>
	/// Event code that ShowTitleInfo broadcasts, with the chapter's title id as payload.
	/// </summary>
	private const int OpenTitleInfoEventCode = 1144;

	#region Object

	public UIButton m_backButton;

	public UIButton m_forthChapter;

	public UIButton m_nextChapter;

	public UIButton m_selectDifficultyButton;

	public UILabel m_selectButtonName;

	public UILabel m_titleName;

	public UILabel m_chapterNumLabel;
	//有多少个Instance在里面
	public GameObject m_instancesDefault;
	// 每个instance的预制
	public GameObject m_instanceItemObject;

	public GameObject commonDialogWindow;

	public UILabel m_dialogDescLabel;
	public GameObject m_dialogConfirmButton;
	public GameObject m_DialogBackGroundButton;

	public ParticleSystem m_particleSystem;
	public ParticleSystem m_difficultyEffect;

	#endregion

	#region Setting
	/// <summary>
	/// Static, so shared by every instance of this class; when true, ClearItems destroys items
	/// instead of hiding them, the world map is found by object name, and items appear at once with
	/// no fades, star boxes or title refresh.
	/// </summary>
	public static bool m_showAll = false;



	/// <summary>
	/// Fixed reward slots assigned outside the code; InitWithBoxReward fills them in order and
	/// Start hooks each slot's open event.
	/// </summary>
	public List<HKBoxRewardItem> m_boxRewardList = new List<HKBoxRewardItem>();

	public int m_chapterId;
	[HideInInspector]
	public int m_difficulty = 1;

	/// <summary>
	/// Items of the current chapter and difficulty keyed by instance id; rebuilt by each
	/// UpdateChatperInfo, so a model list with a repeated id makes Add throw.
	/// </summary>
	public Dictionary<int, HKInstanceItem> m_instanceDic = new Dictionary<int, HKInstanceItem>();
	/// <summary>
	/// Created items, reused by list position on the next build, so in normal mode prefabs are
	/// instantiated only when a chapter needs more items than were built before.
	/// </summary>
	private List<HKInstanceItem> m_cacheItemList = new List<HKInstanceItem>();

	//普通精英相关特效
	private List<ParticleSystem> m_difficultyEffectList = new List<ParticleSystem>();

	/// <summary>
	/// Star box panel that ShowOrHideAllInstanceItem toggles with the instances.
	/// </summary>
	public GameObject m_starsBoxRewardObject;


#endregion


	private void Awake()
	{

	}
	private void Start()
	{
		HKGuideManager.GetInstance().Register(this,gameObject,this.GetType().FullName);
		// Both arrows share one handler; SwithChapter tells them apart by GameObject name.
		UIEventListener.Get(m_forthChapter.gameObject).onClick += new UIEventListener.VoidDelegate(SwithChapter);
		UIEventListener.Get(m_nextChapter.gameObject).onClick += new UIEventListener.VoidDelegate(SwithChapter);

		// Clicking either the dialog backdrop or its confirm button closes the unlock-condition
		// dialog.
		UIEventListener.Get(m_DialogBackGroundButton).onClick += new UIEventListener.VoidDelegate(CloseUnlockConditionDesLayer);
		UIEventListener.Get(m_dialogConfirmButton).onClick += new UIEventListener.VoidDelegate(CloseUnlockConditionDesLayer);

		//选择难度的按钮
		EventDelegate.Add(m_selectDifficultyButton.onClick, SelectDifficult);

		//奖励点击事件
		EventDelegate.Add(m_showTitleInfoButton.onClick, ShowTitleInfo);

		// Each slot reports a click through its event, which opens the reward layer for that box.
		for(int i = 0; i < m_boxRewardList.Count ; i ++)
		{
			HKBoxRewardItem item = m_boxRewardList [i];
			item.m_showBoxRewardLayer += ShowBoxReward;

		}


	}


	/// <summary>
	/// Steps one chapter back or forward inside the unlocked range, then rebuilds the view. Example
	/// with first unlocked 1, newest 3, last 10: from 3, next gives 4 &gt; 3 and 4 &lt; 10, so a
	/// "not open" tip shows and nothing changes; from 2, the id becomes 3 and the next arrow stays
	/// on because 3 is not the last chapter.
	/// </summary>
	private void SwithChapter(GameObject _gameObject)
	{

		int _minUnlockChapterId = HKChapterDataManager.GetInstance ().MinUnlockDefaultChapterId ();
		int _maxUnlockChapterId = HKChapterDataManager.GetInstance ().NewestUnlockDefaultChapterId ();
		int _maxChapterId = HKInstanceModelManager.GetInstance ().MaxChapterId ();


		//向上翻
		if (_gameObject.name == "Button_Froth") {
			if (m_chapterId > _minUnlockChapterId) {
				m_chapterId--;
				m_forthChapter.gameObject.SetActive (true);
			}
			if (m_chapterId == _minUnlockChapterId) {
				m_forthChapter.gameObject.SetActive (false);
			}

			m_nextChapter.gameObject.SetActive (true);

		}
			//向下翻
		else {
			if (m_chapterId + 1 > _maxUnlockChapterId && m_chapterId + 1 < _maxChapterId) {
				HKMsgTipsTools.GetInstance ().sendRoleMsg (string.Format ("第{0}章尚未开启", m_chapterId + 1), false);
				return;
			}
			if (m_chapterId < _maxUnlockChapterId) {
				m_chapterId++;
				m_nextChapter.gameObject.SetActive (true);
			}

			// At the newest unlocked chapter the next arrow stays visible unless that is also the
			// last chapter, so clicking it can still bring up the tip.
			if (m_chapterId == _maxUnlockChapterId) {
				if (_maxUnlockChapterId == _maxChapterId) {
					m_nextChapter.gameObject.SetActive (false);
				} else {
					m_nextChapter.gameObject.SetActive (true);
				}
			}

			m_forthChapter.gameObject.SetActive (true);
		}


		// UpdateChatperInfo sets both arrows again by its own rules, which can override the
		// choices made above.
		UpdateChatperInfo(m_chapterId);
	}

	//选择难度
	public void SelectDifficult()
	{
		// The old value is kept so the chapter is rebuilt only when difficulty really changed.
		// From normal, hard is chosen only if the hard module is open; otherwise a tip with the
		// unlock level is shown and normal is applied again. From hard, it always returns to
		// normal.
		int _tempDifficulty = m_difficulty;
		if (_tempDifficulty == DefaultDifficulty)
		{
			bool _isOpen = HKModuleOpenDataManager.GetInstance().IsOpen(HKModuleDefine.moduleType.InstacenHard_Open);

			if (!_isOpen)
			{
				Table_ModuleOpenModel _moduleModel = HKModuleOpenManager.GetInstance().GetModuleOpenDataByModuleId(HKModuleDefine.moduleType.InstacenHard_Open);

				if(_moduleModel != null)
				{
					HKMsgTipsTools.GetInstance().sendRoleMsg(string.Format("等级不足，{0}级时开启精英模式",_moduleModel.unlock_level),false);
				}
			}

			SelectDifficulty(_isOpen);
		}
		else
		{

			SelectDifficulty(false);
		}


		//刷新ui
		if(_tempDifficulty != m_difficulty)
		{
			UpdateChatperInfo (m_chapterId);
		}

	}

	/// <summary>
	/// Sets m_difficulty and the button caption only; callers that change difficulty must call
	/// UpdateChatperInfo to rebuild the items.
	/// </summary>
	public void SelectDifficulty(bool _hard)
	{
		m_difficulty = _hard ? HardDifficulty : DefaultDifficulty;
		string _nameStr;
		string _pictureStr;

		if (m_difficulty == DefaultDifficulty)
		{
			_nameStr = "普通";
			_pictureStr = HKAtlasDefine.MAPSELECT + "common_021_01";
		} 
		else
		{
			_nameStr = "精英";
			_pictureStr = HKAtlasDefine.MAPSELECT + "common_2_0211261";
		}
		m_selectButtonName.text = _nameStr;
	}

	//显示或隐藏精英特效
	public void ShowOrHidedifficultyEffect(bool _show)
	{

		// Counts items that have progress data, in the same enumeration order SetInstanceInfo used
		// to place effects, so effect i sits on the i-th such item. Example: 5 effects and 3 items
		// with data play effects 0 to 2 and stop 3 and 4.
		if (_show)
		{
			int _effectIndex = 0;
			List<HKInstanceItem> _instanceItemList = m_instanceDic.Values.ToList ();
		    for(int i = 0; i < _instanceItemList.Count; i++)
			{

				HKInstanceItem _instanceItem = _instanceItemList [i];
				int _taskId = _instanceItem.m_instanceID;
				HKFuBenItemData fuBenItemData = HKChapterDataManager.GetInstance().GetFuBenDatById(_taskId);
				if (fuBenItemData == null) {
					continue;
				}
				_effectIndex++;
			}
			for (int i = 0; i < m_difficultyEffectList.Count; i++)
			{
				if (i < _effectIndex)
				{
					HKUIManager.GetInstance().PlayUIEffect(m_difficultyEffectList[i],true);
				}
				else
				{
					HKUIManager.GetInstance().PlayUIEffect(m_difficultyEffectList[i], false);
				}
			}
		}
		else
		{
			for (int i = 0; i < m_difficultyEffectList.Count; i++)
			{
			    HKUIManager.GetInstance().PlayUIEffect(m_difficultyEffectList[i],false);
			}
		}
	}


	/// <summary>
	/// 清除界面显示的Items
	/// </summary>
	public void ClearItems()
	{
		// Pooled items are only hidden in normal play. In show-all mode they are destroyed and
		// taken out of the pool list.
		foreach (KeyValuePair<int, HKInstanceItem> _pair in m_instanceDic)
		{

			if (m_showAll)
			{
				m_cacheItemList.Remove(_pair.Value);
				GameObject.DestroyImmediate(_pair.Value.gameObject);

			}
			else
			{
				_pair.Value.gameObject.SetActive(false);
			}
		}
        // Emptied so the next build can Add the same ids again without a duplicate-key exception.
        m_instanceDic.Clear();
    }

	/// <summary>
	/// 更新章节显示信息
	/// </summary>
	public void UpdateChatperInfo(int _chapterId)
	{
		HKDebug.Log("UpdateChatperInfo","g","HKDEBUG");

		// Stored first because the arrow rules below compare m_chapterId.
		m_chapterId = _chapterId;
		int _minUnlockChapterId = HKChapterDataManager.GetInstance().MinUnlockDefaultChapterId();
		int _maxUnlockChapterId = HKChapterDataManager.GetInstance().NewestUnlockDefaultChapterId();
		int _maxChapterId = HKInstanceModelManager.GetInstance().MaxChapterId();

		// Checked in order: one unlocked chapter, or being at the first unlocked one, hides back
		// and shows next; at the last chapter back shows and next hides; otherwise both show.
		// Example: first and newest both 1 gives back hidden, next shown.
		if (_minUnlockChapterId == _maxUnlockChapterId)
		{
			m_forthChapter.gameObject.SetActive(false);
			m_nextChapter.gameObject.SetActive(true);
		}
		else if(m_chapterId == _minUnlockChapterId)
		{
			m_forthChapter.gameObject.SetActive(false);
			m_nextChapter.gameObject.SetActive(true);
		}
		else if(m_chapterId == _maxChapterId)
		{
			m_forthChapter.gameObject.SetActive(true);
			m_nextChapter.gameObject.SetActive(false);
		}
		else
		{
			m_forthChapter.gameObject.SetActive(true);
			m_nextChapter.gameObject.SetActive(true);
		}
		m_chapterNumLabel.text = string.Format("第{0}章", _chapterId);
		// The name table needs an entry for this chapter; a missing key throws.
		m_titleName.text = HKItemDefine.ChapterNameDic[m_chapterId];
		// Both branches point the world map at this chapter and call ZoomOut(0); show-all mode
		// finds the window by scene object name, normal mode asks the UI manager for it.
		if (m_showAll)
		{
			GameObject worldWindow = GameObject.Find("WorldMapWindow");

			worldWindow.GetComponent<HKWorldWindowManager>().m_currentChapterIndex = m_chapterId;

            worldWindow.GetComponent<HKWorldWindowManager>().ZoomOut(0);
		}
		else
		{
			GameObject des = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.WorldMap, true);

			des.GetComponent<HKWorldWindowManager>().m_currentChapterIndex = m_chapterId;

            des.GetComponent<HKWorldWindowManager>().ZoomOut(0);
        }
		// Runs before building so the dictionary is empty when the new ids are added.
		ClearItems();
		List<HKInstanceModel> _instanceModels = HKInstanceModelManager.GetInstance().GetInstanceModelListById(m_chapterId, m_difficulty);
		for (int i = 0; i < _instanceModels.Count; i++)
		{
			//根据配用进行渲染
			HKInstanceModel _data = _instanceModels[i];

			//界面渲染
			HKInstanceItem _instanceItem;
			GameObject _item;

			// Reuses the pooled item at the same position if there is one; otherwise creates one
			// from the prefab and appends it to the pool.
			if (m_cacheItemList.Count > i)
			{
				_instanceItem = m_cacheItemList[i];
				_item = _instanceItem.gameObject;
			}
			else
			{
				_item = Instantiate(m_instanceItemObject);
				_instanceItem = _item.GetComponent<HKInstanceItem>();
				m_cacheItemList.Add(_instanceItem);
			}

			// Local position is reset here; SetInstanceInfo sets the real map position later.
			_item.transform.parent = m_instancesDefault.transform;
			_item.name = "Instance_" + i;
			_item.transform.localPosition = Vector3.zero;
			_item.transform.localScale = Vector3.one;
			_instanceItem.m_instanceID = _data.id;
			_instanceItem.m_showUnlockCondition += ShowUnlockConditionDes;
			m_instanceDic.Add(_instanceItem.m_instanceID, _instanceItem);

			// Hidden instances stay in the dictionary but inactive; ShowInstances later decides
			// whether they fade in.
			if (_data.hide == HiddenInstance)
			{
				_item.SetActive(false);
			}
			else
			{
				_instanceItem.m_isHard = m_difficulty == HardDifficulty;
				_instanceItem.UpdateStar();
				_instanceItem.UpdateInstanceShow();
			}

        }

		//根据地图信息 设置条例 地图按钮位置
		SetInstanceInfo();

		//最新解锁显示
		SetNewestUnlockEffect();

		//精英普通切换，需要特效显示
		bool _hard = m_difficulty == HardDifficulty;
		// Must follow SetInstanceInfo, which creates and places the effects this call plays.
		ShowOrHidedifficultyEffect(_hard);

		// Show-all activates every item and its task event objects immediately; normal mode starts
		// the hide-then-fade coroutines and refreshes star boxes and the title reward.
		if (m_showAll)
		{

			foreach (HKInstanceItem _instanceItem in m_instanceDic.Values)
			{
				_instanceItem.gameObject.SetActive(true);
				foreach (HKTaskEventObject _taskEventObject in _instanceItem.m_taskEventObjectDic.Values)
				{
					_taskEventObject.gameObject.SetActive(true);
				}
			}
		}
		else
		{
			//普通模式显示所有item 
			StartCoroutine(SetChapterAlpla());

			// Started in the same frame as SetChapterAlpla; its 0.2 second wait lets items be
			// hidden and set to zero alpha, one frame in, before fading starts.
			StartCoroutine(ShowInstances());


			InitWithBoxReward();

			//显示章节奖励
			InitWithTitle();
		}
	}

	//设置透明度为0
	private IEnumerator SetChapterAlpla(int _instanceId = 0)
	{
		// Deactivates every item except _instanceId, then one frame later sets their alpha to 0
		// with a zero-length tween. The default 0 leaves no item out unless an instance id is 0.
		foreach (var _instanceItem in m_instanceDic.Values)
		{
			
			if (_instanceItem.m_instanceID == _instanceId)
			{
				continue;
			}
			_instanceItem.gameObject.SetActive(false);
		}
		yield return 0;
		foreach (var _instanceItem in m_instanceDic.Values)
		{
			if (_instanceItem.m_instanceID == _instanceId)
			{
				continue;
			}
			TweenAlpha.Begin(_instanceItem.gameObject, 0, 0);
		}
	}

	private IEnumerator ShowInstances(int _instanceId = 0)
	{
		// Two timed passes: after 0.2 seconds each item gets the alpha action, after another 0.35
		// seconds each item's task event objects do; _instanceId is skipped in both.
		yield return new WaitForSeconds(0.2f);
		foreach (var _instanceItem in m_instanceDic.Values)
		{
			HKFuBenItemData tempBase = HKChapterDataManager.GetInstance().GetFuBenDatById(_instanceItem.m_instanceID);
			HKInstanceModel tempJsonBase = HKInstanceModelManager.GetInstance().GetInstanceModelById(_instanceItem.m_instanceID);
			// A hidden instance fades in only if it has progress data whose showState is not 2;
			// without data, or with showState 2, it is deactivated instead. Each item id needs a
			// model, since the model is read before any check.
			if (tempJsonBase.hide == 1)
			{
				if (tempBase != null)
				{
					if (tempBase.showState == 2)
					{
					    _instanceItem.gameObject.SetActive(false);
					    continue;
					}
				}
				else
				{
					_instanceItem.gameObject.SetActive(false);
					continue;
				}
			}
			if (_instanceId == tempJsonBase.id)
			{
				continue;
			}
			HKSpriteActionDefine.AlphaAction(_instanceItem.gameObject);
		}
		yield return new WaitForSeconds(0.35f);
		foreach (var _instanceItem in m_instanceDic.Values)
		{
			foreach (var _taskEventObject in _instanceItem.m_taskEventObjectDic.Values)
			{
				HKInstanceModel tempJsonBase = HKInstanceModelManager.GetInstance().GetInstanceModelById(_instanceItem.m_instanceID);

				if (_instanceId == tempJsonBase.id)
				{
					continue;
				}
				HKSpriteActionDefine.AlphaAction(_taskEventObject.gameObject);
			}

		}
	}

	/// <summary>
	/// 显示或者隐藏传入传
	/// </summary>
	/// <param name="_instanceId"></param>
	/// <param name="_ShowOrHide"></param>
	public void ShowOrHideAllInstanceItem(int _instanceId, bool _ShowOrHide)
	{
		// Hides every instance except _instanceId, or brings them back, along with effects, arrows
		// and the star box panel; an id with no model does nothing.
		HKInstanceModel chapterData = HKInstanceModelManager.GetInstance().GetInstanceModelById(_instanceId);
		if (chapterData == null)
		{
			return;
		}

		//精英普通切换，需要特效显示
		if (chapterData.difficulty == HardDifficulty)
		{
			ShowOrHidedifficultyEffect(_ShowOrHide);
		}
		else
		{
			ShowOrHidedifficultyEffect(false);
		}
		// Showing replays the hide-and-fade coroutines of a chapter build but leaves _instanceId
		// untouched.
		if (_ShowOrHide)
		{
		    StartCoroutine(SetChapterAlpla(_instanceId));

		    StartCoroutine(ShowInstances(_instanceId));

			SetNewestUnlockEffect();

		}
		else
		{
			HideUnlockEffect();
			foreach (var _instanceItem in m_instanceDic.Values)
			{

				if (_ShowOrHide == false)
				{
					if (_instanceItem.m_instanceID == _instanceId)
					{
						continue;
					}
				}
				_instanceItem.gameObject.SetActive(_ShowOrHide);
			}
		}


		//右侧的隐藏每一章的显示
		if (_ShowOrHide)
		{
			// Arrow rule here differs from UpdateChatperInfo: back shows above the first unlocked
			// chapter and next shows below the last chapter, regardless of the newest unlocked
			// one.
			int _minUnlockChapterId = HKChapterDataManager.GetInstance().MinUnlockDefaultChapterId();
			int _maxChapterId = HKInstanceModelManager.GetInstance().MaxChapterId();

            m_forthChapter.gameObject.SetActive(false);
			m_nextChapter.gameObject.SetActive(false);

			if (m_chapterId > _minUnlockChapterId) {
				m_forthChapter.gameObject.SetActive(true);
			}

			if (m_chapterId < _maxChapterId) {
				m_nextChapter.gameObject.SetActive(true);
			}
		}
		else
		{
			m_forthChapter.gameObject.SetActive(false);
			m_nextChapter.gameObject.SetActive(false);			
		}
		m_starsBoxRewardObject.SetActive(_ShowOrHide);
	}

	//设置各条例页面上位置
	private void SetInstanceInfo()
	{

		//instance 默认位置
		int _effectIndex = 0; 
		// In hard mode, one effect per item with progress data is created or reused, filling slots
		// in order; nothing is played here, ShowOrHidedifficultyEffect does that.
		ParticleSystem _tempEffect;
		Dictionary<int, HKInstancePosition> instancePositionDic = HKInstancePositionManager.GetInstance().instancePositionDic;
		List<HKInstanceItem> _instanceItemList = m_instanceDic.Values.ToList();
		for (int i = 0; i < _instanceItemList.Count; i++)
		{
			HKInstanceItem _instanceItem = _instanceItemList[i];
			int _taskId = _instanceItem.m_instanceID;
			// Positions are keyed by normal ids, so hard ids are shifted down; the indexer throws
			// if no entry exists.
			int posIndex = m_difficulty == HardDifficulty ? _taskId - HardToNormalInstanceIdOffset  : _taskId;
			_instanceItem.transform.localPosition = instancePositionDic[posIndex].InstancePos;

			if (m_difficulty == HardDifficulty)
			{

				HKFuBenItemData fuBenItemData = HKChapterDataManager.GetInstance().GetFuBenDatById(_taskId);
				if (fuBenItemData == null)
				{
					continue;
				}
				if (m_difficultyEffectList.Count > _effectIndex)
				{
					_tempEffect = m_difficultyEffectList[_effectIndex];
					// A Unity object destroyed elsewhere compares equal to null, so its slot gets
					// a fresh copy.
					if (_tempEffect == null)
					{
						_tempEffect = Instantiate(m_difficultyEffect) as ParticleSystem;
						m_difficultyEffectList[_effectIndex] = _tempEffect;

					}
				}
				else
				{
					_tempEffect = Instantiate(m_difficultyEffect) as ParticleSystem;
					m_difficultyEffectList.Add(_tempEffect);
				}
				// World position is read after the local position was set above, so the effect
				// lands on the item.
				_tempEffect.transform.position = _instanceItemList[i].transform.position;
				_effectIndex++;


			}
			
		}
	}

	public GameObject m_titleItemInstanceObject;

	//最新解锁特效: 放在已解锁(有进度数据)但未通关的据点上, 没有这样的据点就隐藏
	public void SetNewestUnlockEffect()
	{
		// Only the first match in enumeration order is marked, since there is one particle system;
		// the return ends the search.
		foreach (HKInstanceItem _instanceItem in m_instanceDic.Values)
		{
			HKFuBenItemData _fuBenData = HKChapterDataManager.GetInstance().GetFuBenDatById(_instanceItem.m_instanceID);
			if (_fuBenData != null && !_fuBenData.isPass)
			{
				m_particleSystem.transform.position = _instanceItem.transform.position;
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_particleSystem, true);
				return;
			}
		}
		HideUnlockEffect();
	}

	//隐藏解锁特效
	public void HideUnlockEffect()
	{
		HKDebug.LogMagenta("隐藏据点解锁特效","HKDEBUG");
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_particleSystem, false);
	}

	/// <summary>
	/// 清除Map中的Instance，通过直接Destroy
	/// </summary>
	public void DelectInstances()
	{
		// Only active items are found, since GetComponentsInChildren is called without
		// includeInactive.
		HKInstanceItem[] _instanceItemArray = m_instancesDefault.GetComponentsInChildren<HKInstanceItem>();
		foreach (HKInstanceItem _item in _instanceItemArray)
		{
			GameObject.DestroyImmediate(_item.gameObject);
		}
		m_instanceDic.Clear();
	}

	/// <summary>
	/// 显示解锁条件
	/// </summary>
	public void ShowUnlockConditionDes(string _desc1, string _desc2)
	{
		commonDialogWindow.SetActive(true);
		string _textContent = string.Empty;

		if (_desc1 != null)
		{
			string spaceStr = string.IsNullOrEmpty(_desc2) ? string.Empty : "\n";
			_textContent += string.Format("{0}[C7E8EF]{1}[-]{2}", "1." + HKI18NDefine.Translate_47, _desc1, spaceStr);
		}

		if(_desc2 != null)
		{
			string _conditionStr = _desc1 == null ? "1." + HKI18NDefine.Translate_32 : "2." + HKI18NDefine.Translate_32;
			_textContent += _conditionStr + string.Format("[C7E8EF]{0}[-]", _desc2);
		}

		// The outer tag colors the whole text; inner tags override it for the descriptions.
		m_dialogDescLabel.text = string.Format("[7EADB8]{0}[-]",_textContent);
	}

	public void CloseUnlockConditionDesLayer(GameObject _gameObject)
	{
		commonDialogWindow.SetActive(false);
	}

	#region StarBox


	public HKInstanceStarsBoxRewardLayer m_boxRewardLayer;
	//初始化星星奖励箱子
	public void InitWithBoxReward()
	{

		// With no boxes for the chapter every slot is hidden and the star label and slider keep
		// their old values.
		List<InstanceStarsBox> _boxRewardList = HKInstanceStarBoxDataManager.GetInstance().GetStarsBoxsByChapterId(m_chapterId);
		//检查箱子 
		if (_boxRewardList == null || _boxRewardList.Count == 0)
		{
			for (int i = 0; i < m_boxRewardList.Count; i++)
			{
				m_boxRewardList[i].gameObject.SetActive(false);
			}
			return;
		}
		//设置箱子
		for (int i = 0; i < m_boxRewardList.Count; i++)
		{
			// Boxes fill slots in order, each slot renamed to its box id; extra slots are hidden
			// and boxes beyond the slot count are not shown.
			if (i < _boxRewardList.Count)
			{
				InstanceStarsBox _instanceStarBox = _boxRewardList[i];
				HKBoxRewardItem _BoxRewardItem = m_boxRewardList[i];
				_BoxRewardItem.gameObject.name = _instanceStarBox.id.ToString();
			    _BoxRewardItem.gameObject.SetActive(true);
			    _BoxRewardItem.InitWithLayer(_instanceStarBox,2);

			}
			else
			{
				m_boxRewardList[i].gameObject.SetActive(false);
			}
		}
		//刷新滑块的值

		int _currentChapterStars = HKChapterDataManager.GetInstance().GetStarsByChapterId(m_chapterId);
		m_currentStarLabel.text = _currentChapterStars.ToString();
		// Slider value comes from the box manager for this chapter and its current star total.
		float _value = HKInstanceStarBoxDataManager.GetInstance().GetSliderValue(m_chapterId, _currentChapterStars);
		m_slider.value = _value;
		
	}

	//根据id 获取奖励箱子对象
	public HKBoxRewardItem GetRewardItemById(int _id)
	{

		// Linear search by box id; returns null when no slot matches.
		for (int i = 0; i < m_boxRewardList.Count; i++)
		{
			HKBoxRewardItem boxRewardItem = m_boxRewardList[i];

			if (boxRewardItem.m_id == _id)
			{
				return boxRewardItem;
			}
		}
		return null;
	}

	private void ShowBoxReward(System.Object _object)
	{
		// The cast throws for an object that is not a box; a null box passes and is ignored.
		InstanceStarsBox _starsBox = (InstanceStarsBox)_object;
		if (_starsBox != null)
		{
			//开启显示宝箱奖励层
			m_boxRewardLayer.gameObject.SetActive(true);
			m_boxRewardLayer.InitWithLayer(_starsBox);
		}
	}

    #endregion

    #region titlereward
    public UILabel m_currentStarLabel;
	public UILabel titleNameLabel;
	public UIButton m_showTitleInfoButton;
	public UISprite m_titleIconSprite;
	public UISlider m_slider;
    //初始化称号
    public void InitWithTitle()
	{
		//获取称号ID
		int _titleId = HKApplicationDefine.TitleIdDic[m_chapterId];

		TitleModel _titleTable = HKTitleDataManager.GetInstance().GetTitleModelById(_titleId);

		m_showTitleInfoButton.normalSprite = _titleTable.title_icon;
		titleNameLabel.text = _titleTable.title_name_i18n;

		HKTitleSystemDefine.TitleUnit titleUnit = HKTitleManager.GetInstance().data.getUnit(_titleId);
		// All four button state colors are set alike, white when the title is owned and black
		// otherwise, so hover and press do not change the tint.
		if (titleUnit.IsGet)
		{
			m_showTitleInfoButton.defaultColor = Color.white;
			m_showTitleInfoButton.hover = Color.white;
			m_showTitleInfoButton.pressed = Color.white;
			m_showTitleInfoButton.disabledColor = Color.white;

		}
		else
		{
			m_showTitleInfoButton.defaultColor = Color.black;
			m_showTitleInfoButton.hover = Color.black;
			m_showTitleInfoButton.pressed = Color.black;
			m_showTitleInfoButton.disabledColor = Color.black;
		}
		return;

	}
	//点击奖励按钮
	public void ShowTitleInfo()
	{
		int _titleId = HKApplicationDefine.TitleIdDic[m_chapterId];
		HKEventSystem.getInstance().broadcastEvent(OpenTitleInfoEventCode, _titleId);
	}
	#endregion

	private void OnDisable()
	{
		// Re-enables both arrows whenever the window is disabled, undoing any hiding until the
		// next UpdateChatperInfo sets them again.
		m_forthChapter.gameObject.SetActive(true);
		m_nextChapter.gameObject.SetActive(true);
	}



	#region 引导相关
	public void GuideProgress(HKGuideBaseData _baseData)
	{
		if (_baseData != null)
		{
			// Only step 1 is handled, and only by logging; other steps and null data do nothing.
			if (_baseData.sequence == 1)
			{
				HKDebug.LogOrange("引导第一步。。。。", "HKDEBUG");
				return; 
            }
		}
	}
	public void GuideClear()
	{
		HKDebug.Log("引导完毕，处理后续事件","g","HKDEBUG");
	}
	#endregion
}
