/*
 * Runs step-by-step tutorial guides: it picks a guide id, walks that guide's numbered sub-steps,
 * waits for the UI objects each step needs, highlights a target and completes the step when the
 * player clicks, presses or swipes it. Control runs from StartGuide or Register into NextStep,
 * then into the ScanHighLight coroutine, which polls until the target exists. From there it goes
 * to GuidePlayer, which shows an optional plot dialog first and then the highlight, and finally to
 * a FinishLightEvent handler, FinishStep and MarkFinish. The pair m_nextSeq/m_currentSubSeq keys
 * every model lookup, and m_paused gates NextStep. m_panelState holds a snapshot of the joystick
 * panel that FinishGuide may restore.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RadicalFramework;
using UnityEngine;

public class HKGuideManager : HKSingletonMonoBehaviour<HKGuideManager>
{
	/// <summary>
	/// Invoked by MarkFinish with the model of the step just completed; each of the four
	/// m_onStepFinish fields holds one subscriber, wired per scene in SetUp.
	/// </summary>
	public delegate void OnStepFinish(HKGuideBaseModel _data);

	/// <summary>
	/// Invoked by ShowDialog right after the plot starts playing, not when the dialog is closed.
	/// </summary>
	public delegate void DialogFinish(HKGuideBaseModel _data);

	public delegate void OnGuideFinish();

	/// <summary>
	/// Combination of "JoyPanel is banned" and "joystick object is active", captured by
	/// GetPanelState and replayed by FinishGuide; Finish and NoLoad mean nothing is restored.
	/// </summary>
	private enum PanelState
	{
		NoLoad = 0,
		BanAndClose = 1,
		RemoveBanAnClose = 2,
		BanAndOpen = 3,
		RemoveBanAndOpen = 4,
		Finish = 5
	}

	/// <summary>
	/// Guide id whose step has actually been shown; GuidePlayer copies m_nextSeq here in its
	/// delayed callback, and MarkFinish, SkipStepGuide and GaeaStageEvent read it. -1 means no step
	/// shown yet, which also makes StartGuide start a new guide.
	/// </summary>
	public int m_currentSeq = -1;

	/// <summary>
	/// Guide id being run; with m_currentSubSeq it forms the (id, subseq) key passed to
	/// GetBaseModelById.
	/// </summary>
	public int m_nextSeq = -1;

	/// <summary>
	/// Sub-step within the guide, starting at 1 by default; advanced by NextStep, SkipStepGuide and
	/// the swipe handler, never by GuidePlayer.
	/// </summary>
	public int m_currentSubSeq = -1;

	public HKGuideManager.OnStepFinish m_onStepFinish_Ex;

	public HKGuideManager.OnStepFinish m_onStepFinish_In;

	public HKGuideManager.OnStepFinish m_onStepFinish_ShiLian;

	public HKGuideManager.OnStepFinish m_onStepFinish_AutoFight;

	public HKGuideManager.DialogFinish m_dialogFinish;

	public HKGuideManager.OnGuideFinish m_guideFinish;

	/// <summary>
	/// When true NextStep returns at once; it is loaded from the model's pause_bool whenever a step
	/// is entered, so a step configured as paused waits for Resume.
	/// </summary>
	private bool m_paused;

	/// <summary>
	/// Every transform that SetObjectLayer moved to the highlight layer; HideGuideObject walks it
	/// to restore layers and detach handlers.
	/// </summary>
	private List<Transform> m_highListTrs;

	/// <summary>
	/// Layer of the highlighted root before it was moved; HideGuideObject puts this single value
	/// back on every recorded descendant.
	/// </summary>
	private int m_hightLayer;

	/// <summary>
	/// Guide id to (subseq to model); it is the same dictionary object the model data manager
	/// holds, so objects bound by Register are seen by every GetBaseModelById lookup.
	/// </summary>
	private Dictionary<int, Dictionary<int, HKGuideBaseModel>> m_guideDataDic;

	public GameObject Root_Guide;

	private HKGuideManager.PanelState m_panelState;

	/// <summary>
	/// Touches both helper singletons so they exist, then runs the callback synchronously.
	/// </summary>
	public void LoadData(Action _action)
	{
		HKGuideInstanceHelper.GetInstance();
		HKGuideMainCityHelper.GetInstance();
		if (_action != null)
		{
			_action();
		}
	}

	/// <summary>
	/// Each piece is created only while still null, so the repeated calls from Register and
	/// StartGuide neither reload the root prefab nor subscribe a callback twice. Callbacks
	/// subscribed in an earlier scene stay until ClearData clears them.
	/// </summary>
	public void SetUp()
	{
		if (Root_Guide == null)
		{
			Root_Guide = (HKResLoad.GetInstance().Load("HKUI Root_Guide", true, AssetBundleType.Prefab, "HKUI", true) as GameObject);
		}
		if (m_guideDataDic == null)
		{
			m_guideDataDic = HKGuideModelDataManager.GetInstance().m_guideModelDic;
		}
		// The experience scene only wires the experience helper's step and dialog callbacks; every
		// other scene wires the three instance-helper step callbacks instead.
		if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_Experience")
		{
			if (m_onStepFinish_Ex == null)
			{
				m_onStepFinish_Ex += new HKGuideManager.OnStepFinish(HKGuideExperienceHelper.GetInstance().FinishStep);
			}
			if (m_dialogFinish == null)
			{
				m_dialogFinish += new HKGuideManager.DialogFinish(HKGuideExperienceHelper.GetInstance().DialogFinish);
			}
		}
		else
		{
			if (m_onStepFinish_In == null)
			{
				m_onStepFinish_In += new HKGuideManager.OnStepFinish(HKGuideInstanceHelper.GetInstance().FinishStep);
			}
			if (m_onStepFinish_ShiLian == null)
			{
				m_onStepFinish_ShiLian += new HKGuideManager.OnStepFinish(HKGuideInstanceHelper.GetInstance().FinishStep_ShiLian);
			}
			if (m_onStepFinish_AutoFight == null)
			{
				m_onStepFinish_AutoFight += new HKGuideManager.OnStepFinish(HKGuideInstanceHelper.GetInstance().FinishStep_AutoFight);
			}
		}
	}

	/// <summary>
	/// Does nothing unless the guide root exists. Indices and guide visuals are reset only when a
	/// step had been shown (m_currentSeq of 1 or more).
	/// </summary>
	public void UnInstall()
	{
		if (Root_Guide != null)
		{
			HKDebug.Log("卸载新手引导", "g", "HKDEBUG");
			if (m_currentSeq >= 1)
			{
				HideGuideObject();
				m_currentSeq = -1;
				m_nextSeq = -1;
				m_currentSubSeq = -1;
			}
			// Pausing plus stopping coroutines ends a running ScanHighLight poll, and later
			// Register calls then no longer trigger NextStep until Resume.
			m_paused = true;
			StopAllCoroutines();
			UnityEngine.Object.Destroy(Root_Guide);
		}
	}

	/// <summary>
	/// Called when a guide-aware UI script appears. It binds the object and component to every
	/// model in every guide whose script_name matches, so one script can serve many steps, then
	/// advances only if the current step is waiting for it.
	/// </summary>
	public void Register(HKGuideCommpant _guideCommpant, GameObject _gameObject, string _scriptName)
	{
		if (HKTaskNoviceDataManager.GetInstance().m_finishAllGuide)
		{
			HKDebug.LogMagenta("引导结束。。。", "HKDEBUG");
			UnInstall();
			return;
		}
		HKDebug.Log("注册引导对象 " + _scriptName, "g", "HKDEBUG");
		string currentSceneNameByRuntime = HKToolsUtil.GetCurrentSceneNameByRuntime();
		// In the resource-check scene this dialog window never takes part in guides.
		if (currentSceneNameByRuntime == "HKScene_ResCheck" && _scriptName == "HKCommonDialogWindow")
		{
			return;
		}
		if (m_guideDataDic != null)
		{
			foreach (Dictionary<int, HKGuideBaseModel> guideRows in m_guideDataDic.Values)
			{
				foreach (KeyValuePair<int, HKGuideBaseModel> entry in guideRows)
				{
					if (entry.Value.script_name == _scriptName)
					{
						entry.Value.m_guideObject = _gameObject;
						entry.Value.m_guideCommpant = _guideCommpant;
						HKDebug.Log(string.Concat(new object[]
						{
							"注册引导对象成功 ",
							_scriptName,
							" NextStep = ",
							entry.Value.id,
							" ",
							entry.Value.subseq_index
						}), "g", "HKDEBUG");
					}
				}
			}
			// Registration for a later step only stores references; NextStep runs only when the
			// current step needs this script and the guide is not paused.
			bool needsThisScript = this.CurrentNeedCommpant(_scriptName);
			if (needsThisScript && !m_paused)
			{
				NextStep();
			}
		}
		else
		{
			// Data not yet loaded: SetUp assigns the dictionary and the call is retried, which
			// then takes the branch above once the dictionary is non-null.
			SetUp();
			Register(_guideCommpant, _gameObject, _scriptName);
		}
	}

	/// <summary>
	/// Tears down when every guide is done, unless a transformation objective is pending.
	/// Otherwise, if no step has been shown (m_currentSeq is -1), it chooses a guide id and starts
	/// it at _defalutSubseq.
	/// </summary>
	public void StartGuide(int _defalutSubseq = 1)
	{
		bool bianShenObjective = HKTaskManager.GetInstance().GetBianShenObjective();
		if (HKTaskNoviceDataManager.GetInstance().m_finishAllGuide && !bianShenObjective)
		{
			UnInstall();
		}
		else
		{
			SetUp();
			if (m_currentSeq != -1)
			{
			}
			else
			{
				Table_TaskNovice table_TaskNovice = null;
				int guideId = -1;
				string currentSceneNameByRuntime = HKToolsUtil.GetCurrentSceneNameByRuntime();
				// Guide id priority: the experience scene always uses 1. Elsewhere the pending
				// task-novice row's guide_id comes first, then the transformation, click-skill and
				// auto-fight guide ids; -1 means nothing to start.
				if (currentSceneNameByRuntime == "HKScene_Experience")
				{
					guideId = 1;
				}
				else
				{
					table_TaskNovice = HKTaskNoviceDataManager.GetInstance().WantGuideTaskNovice(-1);
					if (table_TaskNovice != null)
					{
						guideId = table_TaskNovice.guide_id;
					}
					else if (HKTaskNoviceDataManager.GetInstance().BianShengGuide())
					{
						guideId = HKTaskNoviceDataManager.GetInstance().m_bianshenGuideId;
					}
					else if (HKTaskNoviceDataManager.GetInstance().ClickSkillGuide())
					{
						guideId = HKTaskNoviceDataManager.GetInstance().m_guideClickSkillId;
					}
					else if (HKTaskNoviceDataManager.GetInstance().AutoFightGuide())
					{
						guideId = HKTaskNoviceDataManager.GetInstance().m_autofightGuideId;
					}
				}
				if (guideId == -1)
				{
				}
				else
				{
					SetGuideIndexData(guideId, _defalutSubseq);
					NextStep();
				}
			}
		}
	}

	/// <summary>
	/// Commits the indices only when a model exists for (_id, _subseq). Pause comes from that
	/// model, so a paused first step leaves NextStep waiting for Resume.
	/// </summary>
	private void SetGuideIndexData(int _id, int _subseq)
	{
		HKDebug.Log("开始引导。。。StartGuide", "g", "HKDEBUG");
		HKGuideBaseModel baseModelById = HKGuideModelDataManager.GetInstance().GetBaseModelById(_id, _subseq);
		if (baseModelById == null)
		{
			HKDebug.Log("引导id不存在 id =" + _id, "g", "HKDEBUG");
			return;
		}
		m_nextSeq = _id;
		m_currentSubSeq = _subseq;
		m_paused = baseModelById.pause_bool;
		HKDebug.Log(string.Concat(new object[]
		{
			"引导 step = ",
			m_nextSeq,
			" subSeq = ",
			m_currentSubSeq,
			" pause ",
			m_paused
		}), "g", "HKDEBUG");
	}

	/// <summary>
	/// Returns early when guides are switched off outside the experience scene, when paused, when
	/// the step has no model, when the scene does not match, or when the step's script is not
	/// registered yet. Otherwise it shows the mask and schedules a highlight scan.
	/// </summary>
	private void NextStep()
	{
		if (!HKApplicationDefine.GuideFlag && HKToolsUtil.GetCurrentSceneNameByRuntime() != "HKScene_Experience")
		{
			HKDebug.LogMagenta("设置不引导主城", "HKDEBUG");
			return;
		}
		if (m_paused)
		{
			HKDebug.LogMagenta("引导被配置暂停", "HKDEBUG");
			return;
		}
		HKGuideBaseModel hKGuideBaseModel = HKGuideModelDataManager.GetInstance().GetBaseModelById(m_nextSeq, m_currentSubSeq);
		if (hKGuideBaseModel == null)
		{
			HKDebug.LogMagenta("后续引导没有开启", "HKDEBUG");
			return;
		}
		// A step whose window_name is 0 or more is passed over to the following sub-step. For
		// example, subseq 3 with window_name 5 makes this run use subseq 4.
		if (hKGuideBaseModel.window_name > -1)
		{
			m_currentSubSeq++;
			hKGuideBaseModel = HKGuideModelDataManager.GetInstance().GetBaseModelById(m_nextSeq, m_currentSubSeq);
		}
		string currentSceneNameByRuntime = HKToolsUtil.GetCurrentSceneNameByRuntime();
		// scene_name is tested with Contains, so one entry can name several scenes.
		if (!hKGuideBaseModel.scene_name.Contains(currentSceneNameByRuntime))
		{
			HKDebug.LogMagenta("现在场景不能进行引导 现在" + currentSceneNameByRuntime + " 配置 " + hKGuideBaseModel.scene_name, "HKDEBUG");
			return;
		}
		// Guide 46 gets its mask here even if its script has not registered yet.
		if (m_nextSeq == 46)
		{
			ShowMask(hKGuideBaseModel);
		}
		// No component yet: stop here; Register calls NextStep again once the matching script
		// appears.
		if (hKGuideBaseModel.m_guideCommpant == null)
		{
			HKDebug.Log(string.Concat(new object[]
			{
				"引导",
				m_nextSeq,
				"步骤 ",
				m_currentSubSeq,
				" 缺少",
				hKGuideBaseModel.script_name
			}), "g", "HKDEBUG");
			return;
		}
		if (hKGuideBaseModel.m_guideCommpant != null)
		{
			ShowMask(hKGuideBaseModel);
			float waittime_search = hKGuideBaseModel.waittime_search;
			// After waittime_search seconds any running scan is stopped before a new one starts.
			// Both use the string name, because StopCoroutine(string) only stops coroutines
			// started by name, so at most one scan runs.
			vp_Timer.In(waittime_search, delegate()
			{
				StopCoroutine("ScanHighLight");
				StartCoroutine("ScanHighLight", hKGuideBaseModel);
			}, null);
		}
	}

	/// <summary>
	/// Repeats every 0.1 s until the highlight target is active in the hierarchy, then hands over
	/// to GuidePlayer. A helper-supplied name or an empty highlight_name skips the search.
	/// </summary>
	public IEnumerator ScanHighLight(HKGuideBaseModel _guideBaseData)
	{
		string currentSceneNameByRuntime = HKToolsUtil.GetCurrentSceneNameByRuntime();
		if (!_guideBaseData.scene_name.Contains(currentSceneNameByRuntime))
		{
			HKDebug.LogMagenta("现在场景不能进行引导 现在" + currentSceneNameByRuntime + " 配置 " + _guideBaseData.scene_name, "HKDEBUG");
			Pause();
		}
		HKGuideMainCityHelper.GetInstance().OpenButtomMenuList(_guideBaseData);
		HKGuideMainCityHelper.GetInstance().ByProgressValueShowUI_gameObject(_guideBaseData);
		string highlightName = ChangeHightLightName(_guideBaseData);
		if (!string.IsNullOrEmpty(highlightName))
		{
			HKDebug.LogOrange(string.Concat(new object[]
			{
				"动态更换高亮物体 id = ",
				_guideBaseData.id,
				" ",
				_guideBaseData.subseq_index
			}), "HKDEBUG");
			// The replacement name is written into the shared model, so later lookups of this step
			// use it too.
			_guideBaseData.highlight_name = highlightName;
			GuidePlayer();
		}
		else if (_guideBaseData.highlight_name == string.Empty)
		{
			GuidePlayer();
		}
		else if (_guideBaseData.m_guideObject != null)
		{
			// Searches only under the object Register bound to this step; with no bound object and
			// a non-empty name the coroutine ends without acting.
			Transform childTransform = GetChildTransform(_guideBaseData.m_guideObject.transform, _guideBaseData.highlight_parentName, _guideBaseData.highlight_name);
			if (childTransform != null)
			{
				HKDebug.Log(string.Concat(new object[]
				{
					"引导找到高亮物体 = ",
					_guideBaseData.highlight_name,
					" step = ",
					m_nextSeq,
					" ",
					m_currentSubSeq
				}), "g", "HKDEBUG");
				GuidePlayer();
			}
			else
			{
				HKDebug.Log(string.Concat(new object[]
				{
					"循环引导需找高亮物体 = ",
					_guideBaseData.highlight_name,
					" step = ",
					m_nextSeq,
					" ",
					m_currentSubSeq
				}), "g", "HKDEBUG");
				// Each retry is a fresh coroutine started by name, so Pause or
				// StopCoroutine("ScanHighLight") can end the chain between polls.
				yield return new WaitForSeconds(0.1f);
				StartCoroutine("ScanHighLight", _guideBaseData);
			}
		}
	}

	/// <summary>
	/// Asks the main-city and instance helpers for a replacement name and uses it only when exactly
	/// one returns non-empty. If both or neither do, the result is null and the configured name
	/// stands.
	/// </summary>
	private string ChangeHightLightName(HKGuideBaseModel _guideBaseModel)
	{
		string result = null;
		string a = HKGuideMainCityHelper.GetInstance().GuideHighlightInMainCity(_guideBaseModel);
		string b = HKGuideInstanceHelper.GetInstance().GuideHighlightInMainCity(_guideBaseModel);
		if (!string.IsNullOrEmpty(a) && string.IsNullOrEmpty(b))
		{
			result = a;
		}
		else if (string.IsNullOrEmpty(a) && !string.IsNullOrEmpty(b))
		{
			result = b;
		}
		return result;
	}

	/// <summary>
	/// Opens the window whose type number is given, unless it is already active; type 91 first bans
	/// five other windows.
	/// </summary>
	public void OpenUIWindow(int _windowName)
	{
		GameObject window = HKUIManager.GetInstance().GetWindow((HKUIDefine.WindowType)_windowName, false);
		if (window != null && window.activeSelf)
		{
			return;
		}
		if (_windowName == 91)
		{
			HKUIManager.GetInstance().AddBanWindow(HKUIDefine.WindowType.MainCity);
			HKUIManager.GetInstance().AddBanWindow(HKUIDefine.WindowType.MainHeroInfo);
			HKUIManager.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
			HKUIManager.GetInstance().AddBanWindow(HKUIDefine.WindowType.TaskProgressWindow);
			HKUIManager.GetInstance().AddBanWindow(HKUIDefine.WindowType.MenuWindow);
		}
		HKUIManager.GetInstance().OpenWindow((HKUIDefine.WindowType)_windowName, false);
	}

	/// <summary>
	/// Shows the current step. A step that is not yet allowed to highlight and has not loaded its
	/// dialog plays the dialog first, and CloseDialog calls back here. Otherwise the highlight is
	/// set up once per model after waittime_action seconds, or with no delay when ShowOpenModel is
	/// true for the script.
	/// </summary>
	public void GuidePlayer()
	{
		string currentSceneNameByRuntime = HKToolsUtil.GetCurrentSceneNameByRuntime();
		Table_TaskNovice table_TaskNovice = HKTaskNoviceDataManager.GetInstance().WantGuideTaskNovice(-1);
		// Outside the experience scene, the pending task-novice row is marked as being guided.
		if (currentSceneNameByRuntime != "HKScene_Experience" && table_TaskNovice != null)
		{
			HKTaskNoviceDataManager.GetInstance().GuidingTakTableTaskNovice(table_TaskNovice.id);
		}
		StopCoroutine("ScanHighLight");
		HKGuideBaseModel hKGuideBaseModel = HKGuideModelDataManager.GetInstance().GetBaseModelById(m_nextSeq, m_currentSubSeq);
		if (hKGuideBaseModel == null)
		{
			HKDebug.Log(string.Concat(new object[]
			{
				"引导步骤数据查询失败  m_nextSeq= ",
				m_nextSeq,
				" m_currentSubSeq ",
				m_currentSubSeq
			}), "g", "HKDEBUG");
			return;
		}
		if (!hKGuideBaseModel.m_canShowHighLight && !hKGuideBaseModel.m_loadedDialog)
		{
			HKDebug.LogMagenta("现在不能显示高亮物体", "HKDEBUG");
			// Joystick state is captured before the dialog alters windows, so FinishGuide has
			// something to restore.
			m_panelState = GetPanelState();
			ShowDialog(hKGuideBaseModel);
			return;
		}
		// AddHighLight guards against a second setup when GuidePlayer is reached again through
		// both CloseDialog and ScanHighLight.
		if (hKGuideBaseModel.AddHighLight)
		{
			HKDebug.LogMagenta("引导，已经添加过高亮显示", "HKDEBUG");
			return;
		}
		hKGuideBaseModel.AddHighLight = true;
		float delay = hKGuideBaseModel.waittime_action;
		bool showsOpenModel = HKGuideMainCityHelper.GetInstance().ShowOpenModel(hKGuideBaseModel.script_name);
		if (showsOpenModel)
		{
			delay = 0f;
		}
		vp_Timer.In(delay, delegate()
		{
			if (hKGuideBaseModel != null)
			{
				if (!string.IsNullOrEmpty(hKGuideBaseModel.talksomehting_start))
				{
					// A step with start talk text snapshots the joystick panel again, just before
					// this step changes it.
					m_panelState = GetPanelState();
				}
				// showjoy_bool false closes and bans the joystick panel so it cannot reopen during
				// the step; true lifts the ban and opens it.
				if (!hKGuideBaseModel.showjoy_bool)
				{
					HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
					HKUIManager.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
				}
				else
				{
					HKUIManager.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
					HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
				}
				if (HKGuidePopUpManager.GetInstance() == null)
				{
					HKDebug.LogMagenta("fdfffffff", "HKDEBUG");
				}
				this.ShowOrHideMask(hKGuideBaseModel.showmask_bool);
				// An empty highlight name has two hard-coded cases. Guide 1 sub-step 2 hooks the
				// joystick itself and puts the tip at fixed point (145, 800). Guide 46 sub-step 2
				// talks to the configured NPC or walks the hero toward it, then completes the step
				// at once.
				if (hKGuideBaseModel.highlight_name == string.Empty)
				{
					if (hKGuideBaseModel.id == 1 && hKGuideBaseModel.subseq_index == 2)
					{
						this.AddOrRemoveButtonEvent(HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance().joystick.gameObject, hKGuideBaseModel, true);
						Vector3 vector = new Vector3(145f, 800f, 0f);
						HKGuidePopUpManager.GetInstance().SetTipPosition(hKGuideBaseModel.id, hKGuideBaseModel.subseq_index, hKGuideBaseModel.tip_type1, hKGuideBaseModel.tip_type2, vector, hKGuideBaseModel.highlight_offeset_v3);
						HKGuidePopUpManager.GetInstance().ShowJoyStickFingerTip(hKGuideBaseModel.anchor, hKGuideBaseModel.tip_font_i18n);
					}
					else if (hKGuideBaseModel.id == 46 && hKGuideBaseModel.subseq_index == 2)
					{
						Table_NpcModel npcDataById = HKNpcDataManager.GetInstance().GetNpcDataById(HKNpcDataManager.JunXuShang);
						if (npcDataById != null)
						{
							HKNpcL npcL = HKSpriteManager.GetInstance().npcL;
							if (npcL != null && npcL.Data.id == HKNpcDataManager.JunXuShang)
							{
								npcL.ShowDialogWindow_Guide();
							}
							else
							{
								HKSpriteManager.GetInstance().Hero.NavToTargetPosition(npcDataById.local_around_point, 8f);
							}
							// m_currentSeq must be set before FinishStep because MarkFinish looks
							// the model up by m_currentSeq.
							m_currentSeq = m_nextSeq;
							this.FinishStep();
						}
					}
				}
				else
				{
					Transform childTransform = this.GetChildTransform(hKGuideBaseModel.m_guideObject.transform, hKGuideBaseModel.highlight_parentName, hKGuideBaseModel.highlight_name);
					if (childTransform != null)
					{
						// Tips are placed at the target's world position, the target is lifted
						// into its own panel and layer, and the completion handler is attached to
						// it.
						HKGuidePopUpManager.GetInstance().SetTipPosition(hKGuideBaseModel.id, hKGuideBaseModel.subseq_index, hKGuideBaseModel.tip_type1, hKGuideBaseModel.tip_type2, childTransform.transform.position, hKGuideBaseModel.highlight_offeset_v3);
						HKGuidePopUpManager.GetInstance().ShowFontTips(hKGuideBaseModel.id, hKGuideBaseModel.subseq_index, childTransform.transform.position, hKGuideBaseModel.anchor, hKGuideBaseModel.offset_v3, hKGuideBaseModel.tip_font_i18n);
						StartCoroutine(this.SetObjectLayer("HKAttackLayer", childTransform.gameObject));
						this.AddOrRemoveButtonEvent(childTransform.gameObject, hKGuideBaseModel, true);
					}
					else
					{
						HKDebug.Log("引导没有找到高亮物体。。。", "g", "HKDEBUG");
					}
				}
				// Only now does the step count as shown; MarkFinish, SkipStepGuide and
				// GaeaStageEvent key off this value.
				m_currentSeq = m_nextSeq;
			}
			else
			{
				HKDebug.Log("引导当前步骤没有数据配置", "g", "HKDEBUG");
			}
		}, null);
	}

	/// <summary>
	/// Stops a pending scan; Resume clears the flag and retries NextStep from the stored indices.
	/// </summary>
	public void Pause()
	{
		m_paused = true;
		StopCoroutine("ScanHighLight");
	}

	public void Resume()
	{
		m_paused = false;
		NextStep();
	}

	/// <summary>
	/// Hides tips and the mask, then detaches the completion handler. If highlight transforms were
	/// recorded, it also restores their layers and removes the temporary UIPanel from the transform
	/// named highlight_name, where SetObjectLayer added it.
	/// </summary>
	private void HideGuideObject()
	{
		HKGuidePopUpManager.GetInstance().ShowOrHideTips(false);
		this.ShowOrHideMask(false);
		HKGuidePopUpManager.GetInstance().ShowOrHideFontTip(false);
		HKGuidePopUpManager.GetInstance().ShowOrHideJoyTip(false);
		HKGuideBaseModel hKGuideBaseModel = HKGuideModelDataManager.GetInstance().GetBaseModelById(m_nextSeq, m_currentSubSeq);
		if (hKGuideBaseModel == null || hKGuideBaseModel.m_guideCommpant == null)
		{
			HKDebug.Log("没有找到执行引导的gameojbect = ", "g", "HKDEBUG");
			return;
		}
		if (m_highListTrs == null || m_highListTrs.Count == 0)
		{
			// With nothing recorded the handler is still removed; for OnSwipe the static swipe
			// event needs no object.
			this.AddOrRemoveButtonEvent(null, hKGuideBaseModel, false);
			return;
		}
		foreach (Transform current in m_highListTrs)
		{
			GameObject gameObject = current.gameObject;
			this.AddOrRemoveButtonEvent(gameObject, hKGuideBaseModel, false);
			gameObject.layer = m_hightLayer;
			if (current.name == hKGuideBaseModel.highlight_name)
			{
				gameObject.RemoveComponent(typeof(UIPanel));
			}
		}
	}

	/// <summary>
	/// Completes the shown step: reports its stage event, clears the component and visuals, and
	/// calls each non-null step-finish callback with the model. Setting Finish tells FinishGuide
	/// not to replay the joystick snapshot.
	/// </summary>
	private void MarkFinish()
	{
		GaeaStageEvent();
		HKGuideBaseModel hKGuideBaseModel = HKGuideModelDataManager.GetInstance().GetBaseModelById(m_currentSeq, m_currentSubSeq);
		if (hKGuideBaseModel.m_guideCommpant != null)
		{
			hKGuideBaseModel.m_guideCommpant.GuideClear();
		}
		HideGuideObject();
		if (m_onStepFinish_Ex != null)
		{
			m_onStepFinish_Ex(hKGuideBaseModel);
		}
		if (m_onStepFinish_In != null)
		{
			m_onStepFinish_In(hKGuideBaseModel);
		}
		if (m_onStepFinish_ShiLian != null)
		{
			m_onStepFinish_ShiLian(hKGuideBaseModel);
		}
		if (m_onStepFinish_AutoFight != null)
		{
			m_onStepFinish_AutoFight(hKGuideBaseModel);
		}
		m_panelState = HKGuideManager.PanelState.Finish;
	}

	/// <summary>
	/// Ends the running guide. It clears its data while m_nextSeq still holds the id, unbans the
	/// joystick, hides visuals, pauses and resets all indices to -1. When reached through
	/// FinishStep, MarkFinish has already set Finish, so the snapshot switch is skipped.
	/// </summary>
	public void FinishGuide()
	{
		HKGuideModelDataManager.GetInstance().ClearDataWithGuideId(m_nextSeq);
		HKUIManager.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
		HideGuideObject();
		Pause();
		m_nextSeq = -1;
		m_currentSeq = -1;
		m_currentSubSeq = -1;
		if (m_panelState == HKGuideManager.PanelState.Finish || m_panelState == HKGuideManager.PanelState.NoLoad)
		{
			return;
		}
		switch (m_panelState)
		{
		case HKGuideManager.PanelState.BanAndOpen:
			HKUIManager.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
			HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
			break;
		case HKGuideManager.PanelState.BanAndClose:
			HKUIManager.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
			HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
			break;
		case HKGuideManager.PanelState.RemoveBanAndOpen:
			HKUIManager.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
			HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
			break;
		case HKGuideManager.PanelState.RemoveBanAnClose:
			HKUIManager.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
			HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
			break;
		}
	}

	/// <summary>
	/// Attaches or detaches the completion handler matching the step's event_type: OnClick and
	/// OnPress go through the object's UIEventListener, and OnSwipe goes through the static
	/// EasyTouch swipe event.
	/// </summary>
	public void AddOrRemoveButtonEvent(GameObject _gameObject, HKGuideBaseModel _baseData, bool _addEvent)
	{
		if (_addEvent)
		{
			// During guide 1 the long-press handler of the fight window's third skill object is
			// cancelled when that window is open.
			if (m_nextSeq == 1)
			{
				GameObject window = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.FightButton, false);
				if (window != null && window.activeSelf)
				{
					HKUISkillControlWindow skillControl = window.GetComponent<HKUISkillControlWindow>();
					HKUINormalAttack normalAttack = skillControl.skillsObject[2].GetComponent<HKUINormalAttack>();
					HKDebug.LogMagenta("HKTaskNoviceDataManager.m_startGuideId", "HKDEBUG");
					normalAttack.longPressHandle.Cancel();
				}
			}
			// Every type but OnSwipe needs a target object; without one nothing is attached.
			if (_gameObject == null && _baseData.event_type != "OnSwipe")
			{
				return;
			}
			string event_type = _baseData.event_type;
			switch (event_type)
			{
			case "OnClick":
			{
				UIEventListener listener = _gameObject.GetComponent<UIEventListener>();
				if (listener != null)
				{
					if (listener.onClick != null)
					{
						Delegate[] invocationList = listener.onClick.GetInvocationList();
						if (invocationList != null)
						{
							bool hasFinishClick = false;
							for (int i = 0; i < invocationList.Length; i++)
							{
								Delegate handler = invocationList[i];
								// The handler is added only once, and only when no existing
								// delegate already has its name.
								if (handler.Method.Name == "FinishLightEvent_Click")
								{
									hasFinishClick = true;
								}
							}
							// Click handler is added only when none already carries its name, so
							// repeated setup yields one call per click.
							if (!hasFinishClick)
							{
								UIEventListener.Get(_gameObject).onClick += new UIEventListener.VoidDelegate(this.FinishLightEvent_Click);
							}
						}
					}
					else
					{
						UIEventListener.Get(_gameObject).onClick += new UIEventListener.VoidDelegate(this.FinishLightEvent_Click);
					}
				}
				else
				{
					UIEventListener.Get(_gameObject).onClick += new UIEventListener.VoidDelegate(this.FinishLightEvent_Click);
				}
				break;
			}
			case "OnSwipe":
				EasyTouch.On_Swipe += new EasyTouch.SwipeHandler(this.FinishLightEvent_Swipe);
				break;
			case "OnPress":
			{
				UIEventListener listener = _gameObject.GetComponent<UIEventListener>();
				if (listener != null)
				{
					if (listener.onPress != null)
					{
						Delegate[] invocationList = listener.onPress.GetInvocationList();
						if (invocationList != null)
						{
							for (int i = 0; i < invocationList.Length; i++)
							{
								Delegate handler = invocationList[i];
								if (handler.Method.Name != "FinishLightEvent_Press")
								{
									UIEventListener.Get(_gameObject).onPress += new UIEventListener.BoolDelegate(this.FinishLightEvent_Press);
								}
							}
						}
					}
					else
					{
						UIEventListener.Get(_gameObject).onPress += new UIEventListener.BoolDelegate(this.FinishLightEvent_Press);
					}
				}
				else
				{
					UIEventListener.Get(_gameObject).onPress += new UIEventListener.BoolDelegate(this.FinishLightEvent_Press);
				}
				break;
			}
			}
		}
		else
		{
			if (_gameObject == null && _baseData.event_type != "OnSwipe")
			{
				return;
			}
			string event_type2 = _baseData.event_type;
			switch (event_type2)
			{
			case "OnClick":
			{
				UIEventListener listener = _gameObject.GetComponent<UIEventListener>();
				if (listener != null && listener.onClick != null)
				{
					Delegate[] invocationList = listener.onClick.GetInvocationList();
					if (invocationList != null)
					{
						for (int i = 0; i < invocationList.Length; i++)
						{
							Delegate handler = invocationList[i];
							if (handler.Method.Name == "FinishLightEvent_Click")
							{
								UIEventListener.Get(_gameObject).onClick -= new UIEventListener.VoidDelegate(this.FinishLightEvent_Click);
							}
						}
					}
				}
				break;
			}
			case "OnSwipe":
				EasyTouch.On_Swipe -= new EasyTouch.SwipeHandler(this.FinishLightEvent_Swipe);
				break;
			case "OnPress":
			{
				UIEventListener listener = _gameObject.GetComponent<UIEventListener>();
				if (listener != null && listener.onPress != null)
				{
					Delegate[] invocationList = listener.onPress.GetInvocationList();
					if (invocationList != null)
					{
						for (int i = 0; i < invocationList.Length; i++)
						{
							Delegate handler = invocationList[i];
							if (handler.Method.Name == "FinishLightEvent_Press")
							{
								listener.enabled = false;
								UIEventListener.Get(_gameObject).onPress -= new UIEventListener.BoolDelegate(this.FinishLightEvent_Press);
								listener.enabled = true;
							}
						}
					}
				}
				HKDebug.LogMagenta("移除OnPress 事件 " + m_currentSubSeq, "HKDEBUG");
				break;
			}
			}
		}
	}

	public void FinishLightEvent_Press(GameObject _object, bool _press)
	{
		if (_press)
		{
			FinishStep();
		}
	}

	public void FinishLightEvent_Click(GameObject _object)
	{
		HKDebug.LogMagenta("完成某个引导步骤, = FinishLightEvent", "HKDEBUG");
		this.FinishStep();
	}

	/// <summary>
	/// Completes the step, optionally reopens the joystick and reports completion through
	/// SendFinishGuide. When m_currentSubSeq equals the guide's sub-step count it ends the guide,
	/// or uninstalls if all guides are done. Otherwise SkipStepGuide picks the next sub-step, e.g.
	/// 3 of 5 becomes 4.
	/// </summary>
	private void FinishStep()
	{
		this.MarkFinish();
		HKGuideBaseModel hKGuideBaseModel = HKGuideModelDataManager.GetInstance().GetBaseModelById(m_nextSeq, m_currentSubSeq);
		if (hKGuideBaseModel.showJoy_finish_bool)
		{
			HKUIManager.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
			HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
		}
		HKGuideMainCityHelper.GetInstance().SendFinishGuide(hKGuideBaseModel);
		int seqCountById = HKGuideModelDataManager.GetInstance().GetSeqCountById(m_nextSeq);
		if (seqCountById == m_currentSubSeq)
		{
			HKDebug.Log("完成一个引导" + m_nextSeq, "g", "HKDEBUG");
			if (HKTaskNoviceDataManager.GetInstance().m_finishAllGuide)
			{
				HKDebug.Log("引导新手引导全部结束，", "g", "HKDEBUG");
				UnInstall();
			}
			else
			{
				FinishGuide();
			}
		}
		else
		{
			bool skip = this.SkipStepGuide();
			if (skip)
			{
				FinishGuide();
			}
			else
			{
				HKDebug.Log("下一个引导步骤 " + m_currentSubSeq, "g", "HKDEBUG");
				HKGuideBaseModel nextModel = HKGuideModelDataManager.GetInstance().GetBaseModelById(m_nextSeq, m_currentSubSeq);
				if (nextModel == null)
				{
					HKDebug.Log(string.Concat(new object[]
					{
						"引导出错 ",
						m_nextSeq,
						" ",
						m_currentSubSeq
					}), "g", "HKDEBUG");
				}
				else
				{
					// The next step's pause flag is applied before NextStep, so a paused step
					// stops here until Resume.
					m_paused = nextModel.pause_bool;
					NextStep();
				}
			}
		}
	}

	public void FinishLightEvent_Swipe(Gesture gesture)
	{
		this.MarkFinish();
		HKGuideBaseModel hKGuideBaseModel = HKGuideModelDataManager.GetInstance().GetBaseModelById(m_currentSeq, m_currentSubSeq);
		if (hKGuideBaseModel.showJoy_finish_bool)
		{
			HKJoystickManager.GetInstance().Show(false);
		}
		int seqCountById = HKGuideModelDataManager.GetInstance().GetSeqCountById(m_currentSeq);
		if (seqCountById != m_currentSubSeq)
		{
			m_currentSubSeq++;
		}
		HKGuideBaseModel nextModel = HKGuideModelDataManager.GetInstance().GetBaseModelById(m_nextSeq, m_currentSubSeq);
		m_paused = nextModel.pause_bool;
		NextStep();
	}

	/// <summary>
	/// Picks the next sub-step and returns true when the guide should end instead. Guide 15
	/// branches: at sub-step 2 without a verified free recruit it jumps to 7, otherwise it goes to
	/// 3. At sub-step 10 it ends once a first fight mercenary exists. Every other case adds one.
	/// </summary>
	private bool SkipStepGuide()
	{
		if (m_currentSeq == 15 && m_currentSubSeq == 2)
		{
			if (!HKMercenRecruitManager.GetInstance().VerifyShengFreeRecruit())
			{
				m_currentSubSeq = 7;
				return false;
			}
		}
		else if (m_currentSeq == 15 && m_currentSubSeq == 10)
		{
			HKMercenBaseData firstFightMercen = HKMercenNetData.GetInstance().GetFirstFightMercen();
			if (firstFightMercen != null)
			{
				return true;
			}
		}
		m_currentSubSeq++;
		return false;
	}

	/// <summary>
	/// Passes a fixed stage label to HKToolsUtil.GaeaStageEvent for the listed (guide, sub-step)
	/// pairs of the shown step; any other pair reports nothing.
	/// </summary>
	private void GaeaStageEvent()
	{
		if (m_currentSeq == 1 && m_currentSubSeq == 1)
		{
			HKToolsUtil.GaeaStageEvent("Learn-Attack");
		}
		else if (m_currentSeq == 1 && m_currentSubSeq == 2)
		{
			HKToolsUtil.GaeaStageEvent("Learn-Move");
		}
		else if (m_currentSeq == 1 && m_currentSubSeq == 5)
		{
			HKToolsUtil.GaeaStageEvent("Learn-SoulSplit");
		}
		else if (m_currentSeq == 2 && m_currentSubSeq == 2)
		{
			HKToolsUtil.GaeaStageEvent("Learn-Menu");
		}
		else if (m_currentSeq == 2 && m_currentSubSeq == 4)
		{
			HKToolsUtil.GaeaStageEvent("Learn-Assembly-Skill");
		}
		else if (m_currentSeq == 2 && m_currentSubSeq == 5)
		{
			HKToolsUtil.GaeaStageEvent("Back-Menu");
		}
		else if (m_currentSeq == 3 && m_currentSubSeq == 2)
		{
			HKToolsUtil.GaeaStageEvent("Task-Main-Start");
		}
		else if (m_currentSeq == 4 && m_currentSubSeq == 4)
		{
			HKToolsUtil.GaeaStageEvent("Learn-Upgrade-Skill");
		}
		else if (m_currentSeq == 6 && m_currentSubSeq == 3)
		{
			HKToolsUtil.GaeaStageEvent("Learn-Dress-Equips");
		}
		else if (m_currentSeq == 7 && m_currentSubSeq == 6)
		{
			HKToolsUtil.GaeaStageEvent("Learn-Strengthen-Equip");
		}
		else if (m_currentSeq == 8 && m_currentSubSeq == 2)
		{
			HKToolsUtil.GaeaStageEvent("Learn-Enter-ShuangSheng");
		}
		else if (m_currentSeq == 33 && m_currentSubSeq == 4)
		{
			HKToolsUtil.GaeaStageEvent("Learn-Enter-MoRiZhengFa");
		}
		else if (m_currentSeq == 10 && m_currentSubSeq == 3)
		{
			HKToolsUtil.GaeaStageEvent("Learn-ShuangSheng-UpStar");
		}
		else if (m_currentSeq == 31 && m_currentSubSeq == 5)
		{
			HKToolsUtil.GaeaStageEvent("Learn-Difficult-Qia");
		}
		else if (m_currentSeq == 11 && m_currentSubSeq == 5)
		{
			HKToolsUtil.GaeaStageEvent("Learn-SecondStage-Skill");
		}
		else if (m_currentSeq == 21 && m_currentSubSeq == 4)
		{
			HKToolsUtil.GaeaStageEvent("Learn-Enter-1V1");
		}
		else if (m_currentSeq == 34 && m_currentSubSeq == 3)
		{
			HKToolsUtil.GaeaStageEvent("Learn-JingJiChangShop");
		}
		else if (m_currentSeq == 15 && m_currentSubSeq == 11)
		{
			HKToolsUtil.GaeaStageEvent("Learn-Send-Mercen");
		}
		else if (m_currentSeq == 15 && m_currentSubSeq == 3)
		{
			HKToolsUtil.GaeaStageEvent("Learn-Recruit-Diamond-Mercen");
		}
		else if (m_currentSeq == 15 && m_currentSubSeq == 13)
		{
			HKToolsUtil.GaeaStageEvent("Learn-Mercen-UpGrade");
		}
	}

	/// <summary>
	/// Two-stage name search over active descendants. The root itself is included, because
	/// GetComponentsInChildren returns it too. The first active match for the parent name is taken,
	/// or the root when that name is empty, and then the first active match for the highlight name
	/// below it. Empty or unmatched names give null, which keeps ScanHighLight polling.
	/// </summary>
	private Transform GetChildTransform(Transform _parentTrs, string _highlightParentName, string _highlightName)
	{
		Transform[] componentsInChildren = _parentTrs.GetComponentsInChildren<Transform>();
		Transform transform = null;
		if (!string.IsNullOrEmpty(_highlightParentName))
		{
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				Transform child = componentsInChildren[i];
				if (child.gameObject.activeInHierarchy && child.name == _highlightParentName)
				{
					transform = child;
					break;
				}
			}
			if (transform == null)
			{
				return null;
			}
		}
		else
		{
			transform = _parentTrs;
		}
		if (transform != null && !string.IsNullOrEmpty(_highlightName))
		{
			Transform[] componentsInChildren2 = transform.GetComponentsInChildren<Transform>();
			for (int j = 0; j < componentsInChildren2.Length; j++)
			{
				Transform child = componentsInChildren2[j];
				if (child.gameObject.activeInHierarchy && child.name == _highlightName)
				{
					return child;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Gives the target its own UIPanel starting at render queue 2999 with depth -1, then moves it
	/// and all descendants to the named layer. Only one highlight is tracked at a time, since the
	/// list is cleared each call.
	/// </summary>
	private IEnumerator SetObjectLayer(string _layerName, GameObject _gameObject)
	{
		UIPanel temPanel = _gameObject.AddComponent<UIPanel>();
		temPanel.depth = -1;
		temPanel.renderQueue = UIPanel.RenderQueue.StartAt;
		temPanel.startingRenderQueue = 2999;
		if (m_highListTrs != null)
		{
			m_highListTrs.Clear();
		}
		else
		{
			m_highListTrs = new List<Transform>();
		}
		m_hightLayer = _gameObject.layer;
		int tempLayer = LayerMask.NameToLayer(_layerName);
		Transform[] tempChildTransform = _gameObject.GetComponentsInChildren<Transform>();
		for (int i = 0; i < tempChildTransform.Length; i++)
		{
			if (_layerName == "HKAttackLayer")
			{
				m_highListTrs.Add(tempChildTransform[i]);
			}
			tempChildTransform[i].gameObject.layer = tempLayer;
		}
		// The object is deactivated and reactivated on the next frame, after its layers change.
		_gameObject.SetActive(false);
		yield return null;
		_gameObject.SetActive(true);
	}

	/// <summary>
	/// True only when the current step's script_name equals the given name and Register has bound
	/// an object to that step.
	/// </summary>
	private bool CurrentNeedCommpant(string _commpantName)
	{
		HKGuideBaseModel hKGuideBaseModel = HKGuideModelDataManager.GetInstance().GetBaseModelById(m_nextSeq, m_currentSubSeq);
		if (hKGuideBaseModel != null)
		{
			if (hKGuideBaseModel.m_guideObject == null)
			{
				HKDebug.LogMagenta("tempGuideBaseData.m_guideObject = nulls", "HKDEBUG");
			}
			if (hKGuideBaseModel.script_name == _commpantName && hKGuideBaseModel.m_guideObject != null)
			{
				return true;
			}
		}
		HKDebug.Log(string.Concat(new object[]
		{
			"现在脚本不是当前引导步骤想要 = ",
			_commpantName,
			" step = ",
			m_nextSeq,
			" m_currentSubSeq = ",
			m_currentSubSeq
		}), "g", "HKDEBUG");
		return false;
	}

	/// <summary>
	/// talksomehting_start must be two integers joined by '|', e.g. "3|1" plays PlayPlot(3, 1,
	/// CloseDialog); other text makes int.Parse throw or the index fail. Skipped if a plot dialog
	/// is already open.
	/// </summary>
	private void ShowDialog(HKGuideBaseModel _guideBaseData)
	{
		GameObject window = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.PlotDialogWindow, false);
		if (window != null && window.activeSelf)
		{
			return;
		}
		// Set before playing so GuidePlayer's dialog branch does not run twice for this model.
		_guideBaseData.m_loadedDialog = true;
		this.ShowOrHideMask(false);
		string talksomehting_start = _guideBaseData.talksomehting_start;
		string[] parts = talksomehting_start.Split(new char[]
		{
			'|'
		});
		// The window auto open/close flag follows the step while the dialog runs; CloseDialog sets
		// it back to true.
		HKUIManager.IsAutoOpenCloseWindow = _guideBaseData.openwindow_auto_bool;
		HKPlotDialogManager.GetInstance().PlayPlot(int.Parse(parts[0]), int.Parse(parts[1]), new Action(this.CloseDialog));
		if (m_dialogFinish != null)
		{
			m_dialogFinish(_guideBaseData);
		}
	}

	/// <summary>
	/// Runs when the plot ends. It allows the highlight, closes the dialog window, sets the mask
	/// from mask_guidestart_bool and calls GuidePlayer, which now passes the dialog gate.
	/// </summary>
	private void CloseDialog()
	{
		HKGuideBaseModel hKGuideBaseModel = HKGuideModelDataManager.GetInstance().GetBaseModelById(m_nextSeq, m_currentSubSeq);
		if (hKGuideBaseModel == null)
		{
			return;
		}
		hKGuideBaseModel.m_canShowHighLight = true;
		HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.PlotDialogWindow, true);
		HKUIManager.IsAutoOpenCloseWindow = true;
		this.ShowOrHideMask(hKGuideBaseModel.mask_guidestart_bool);
		GuidePlayer();
	}

	private void ShowOrHideMask(bool _showMask)
	{
		HKGuidePopUpManager.GetInstance().ShowOrHideMask(_showMask, -2);
	}

	/// <summary>
	/// Can only turn the mask on: it shows when the step or either window asks for it and otherwise
	/// leaves the mask as it is.
	/// </summary>
	private void ShowMask(HKGuideBaseModel _guideBaseData)
	{
		bool cityMainShowsMask = HKCityMainWindowLayer.GuideShowMask();
		bool heroInfoShowsMask = HKHeroInfoWindow.GuideShowMask();
		if (_guideBaseData.mask_guidestart_bool || cityMainShowsMask || heroInfoShowsMask)
		{
			this.ShowOrHideMask(true);
		}
	}

	/// <summary>
	/// Maps ban and visibility of the joystick panel to the four replayable states, e.g. banned and
	/// hidden gives BanAndClose.
	/// </summary>
	private HKGuideManager.PanelState GetPanelState()
	{
		GameObject gameObject = HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance().gameObject;
		if (gameObject == null)
		{
			return HKGuideManager.PanelState.NoLoad;
		}
		bool banned = HKUIManager.GetInstance().IsBan(HKUIDefine.WindowType.JoyPanel);
		bool activeSelf = gameObject.activeSelf;
		if (banned && activeSelf)
		{
			return HKGuideManager.PanelState.BanAndOpen;
		}
		if (!banned && activeSelf)
		{
			return HKGuideManager.PanelState.RemoveBanAndOpen;
		}
		if (banned && !activeSelf)
		{
			return HKGuideManager.PanelState.BanAndClose;
		}
		if (!banned && !activeSelf)
		{
			return HKGuideManager.PanelState.RemoveBanAnClose;
		}
		return HKGuideManager.PanelState.NoLoad;
	}

	/// <summary>
	/// Fuller reset than UnInstall: it drops every callback so the next SetUp subscribes again,
	/// clears the highlight list and leaves the manager unpaused.
	/// </summary>
	public void ClearData()
	{
		Pause();
		m_onStepFinish_Ex = null;
		m_onStepFinish_In = null;
		m_onStepFinish_ShiLian = null;
		m_onStepFinish_AutoFight = null;
		m_dialogFinish = null;
		m_guideFinish = null;
		m_currentSeq = -1;
		m_nextSeq = -1;
		m_currentSubSeq = -1;
		m_paused = false;
		m_highListTrs = null;
		if (Root_Guide != null)
		{
			UnityEngine.Object.Destroy(Root_Guide);
		}
		if (HKGuidePopUpManager.GetInstance() != null)
		{
			HKGuidePopUpManager.GetInstance().CloseLayer();
		}
	}

	/// <summary>
	/// Starts the given guide at sub-step 1 directly, bypassing StartGuide's checks and guide
	/// selection.
	/// </summary>
	public void TestGuide(int _nextStep)
	{
		m_nextSeq = _nextStep;
		m_currentSubSeq = 1;
		m_paused = false;
		SetGuideIndexData(m_nextSeq, m_currentSubSeq);
		NextStep();
	}

	public void TestGuide()
	{
	}
}
