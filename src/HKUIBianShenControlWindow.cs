/*
 * Transformation gauge window driven by a small state machine. The hero's currentSoul, from 0 to
 * 100, is shown as a 0–1 bar. Once the bar fills in State.None, the window moves to Max after a
 * one-second delay and shows its effects and a tip. Choosing an element calls toStateProc, which
 * transforms the hero and enters TurnedLv1. Update then drains the soul every frame; when it
 * empties, the hero moves to level 2, whose own drain ends in ToNone. heroL is cached by the first
 * UpdateInfo call and read by the drain and reset methods afterwards.
 */
using System;
using UnityEngine;

public class HKUIBianShenControlWindow : HKUIWindowBase, HKGuideCommpant
{
	/// <summary>
	/// None is the only untransformed state, so IsTurned is true in Max as well as in both turned
	/// levels.
	/// </summary>
	private enum State
	{
		None,
		
		Max,
		
		TurnedLv1,
		
		TurnedLv2
	}
	
	private const float TurnedTime = 100f;
	
	public HKHpAnimation readyCd;
	
	public GameObject SelectElmentWindow;
	
	public GameObject bianShengButton;
	
	public ParticleSystem[] particleSystems;
	
	public HKUIShowAnimation uiShowAnimation;
	
	private HKHeroL heroL;
	
	private bool isDungoen;
	
	private HKUIBianShenControlWindow.State myState;
	
	/// <summary>
	/// currentSoul divided by 100, recomputed by each UpdateInfo call after the first; for example,
	/// a soul of 75 gives 0.75 on the bar.
	/// </summary>
	private float currtentHunPoint;
	
	private float startime;
	
	private bool isdev;
	
	public static Action onMax = null;
	
	/// <summary>
	/// Local copy of the gauge that Lv1Proc and Lv2Proc decrement and then write back into the hero
	/// data.
	/// </summary>
	public float currentSoul;
	
	private float LastUpdateTime;
	
	private readonly vp_Timer.Handle timer = new vp_Timer.Handle();
	
	public bool IsTurned
	{
		get
		{
			return this.myState != HKUIBianShenControlWindow.State.None;
		}
	}
	
	private void Start()
	{
	}
	
	public override void OnOpen()
	{
		base.OnOpen();
		HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, base.gameObject, base.GetType().FullName);
		string currentSceneNameByRuntime = HKToolsUtil.GetCurrentSceneNameByRuntime();
		// The window closes itself outside the dungeon scene when HKUIXiHun.isWork is false, yet
		// the rest of OnOpen still runs.
		if (!HKUIXiHun.isWork && currentSceneNameByRuntime != "HKScene_Dungeon")
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BianShenControlWindow, true);
		}
		this.uiShowAnimation.gameObject.SetActive(true);
		this.isDungoen = false;
		this.UpdateInfo();
	}
	
	public override void OnClose()
	{
		this.SelectElmentWindow.SetActive(false);
		base.OnClose();
	}
	
	public override void Init()
	{
		if (!HKUIXiHun.isWork)
		{
			return;
		}
		this.ToNone();
	}
	
	public override void OnUpdateInfo()
	{
		this.UpdateInfo();
	}
	
	public void ResetToMax()
	{
		// Zeroing first lets ToNone and UpdateInfo reset the state with an empty bar; setting 100
		// and updating again makes None see a full gauge (1.0) and schedule the switch to Max.
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currentSoul = 0f;
		this.ToNone();
		this.UpdateInfo();
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currentSoul = 100f;
		this.UpdateInfo();
	}
	
	public void DungeonInit()
	{
		this.uiShowAnimation.gameObject.SetActive(false);
		this.SelectElmentWindow.SetActive(true);
		this.isDungoen = true;
	}
	
	public void UpdateInfo()
	{
		// The first call only caches the hero and zeroes its soul, so currtentHunPoint keeps its
		// previous value until the next call.
		if (this.heroL == null)
		{
			this.heroL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
			this.heroL.Data.currentSoul = 0f;
		}
		else
		{
			this.currtentHunPoint = (float)this.heroL.Data.currentSoul / 100f;
		}
		switch (this.myState)
		{
		case HKUIBianShenControlWindow.State.None:
			this.None();
			break;
		case HKUIBianShenControlWindow.State.Max:
			// Max does no work here; it changes only when ToNone, ToLv2 or toStateProc sets
			// another state.
			break;
		case HKUIBianShenControlWindow.State.TurnedLv1:
			this.TurendLv1();
			break;
		case HKUIBianShenControlWindow.State.TurnedLv2:
			this.TurnedLv2();
			break;
		default:
			return;
		}
	}
	
	public override void OnHide()
	{
		// particleSystems needs at least two entries; index 1 is the effect kept running only
		// while the gauge is in Max.
		if (this.myState == HKUIBianShenControlWindow.State.Max)
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(this.particleSystems[1], false, false);
		}
	}
	
	public override void OnShow()
	{
		if (this.myState == HKUIBianShenControlWindow.State.Max)
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(this.particleSystems[1], true, false);
		}
	}
	
	private void TurendLv1()
	{
		if (this.currtentHunPoint > 0f)
		{
			this.readyCd.hp.value = this.currtentHunPoint;
		}
		else
		{
			// An empty level-1 gauge moves the hero to level 2 when it is an HKHeroTurnedL; the
			// window's own state stays TurnedLv1 until ToLv2 sets it.
			HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
			HKDebug.Log("老子进入第二阶段了,对象：" + hero.gameObject.name, "g", "HKDEBUG");
			if (hero is HKHeroTurnedL)
			{
				(hero as HKHeroTurnedL).ToLv2();
			}
		}
	}
	
	private void TurnedLv2()
	{
		if (this.currtentHunPoint > 0f)
		{
			this.readyCd.hp.value = this.currtentHunPoint;
		}
		else
		{
			this.ToNone();
		}
	}
	
	public void SelectWindowButton()
	{
		// The element selector opens only from Max; other states ignore the button.
		if (this.myState != HKUIBianShenControlWindow.State.Max)
		{
			return;
		}
		if (this.SelectElmentWindow.activeSelf)
		{
			this.SelectElmentWindow.SetActive(false);
		}
		else
		{
			this.SelectElmentWindow.SetActive(true);
		}
	}
	
	private void None()
	{
		if (this.currtentHunPoint < 1f)
		{
			this.readyCd.setValue(this.currtentHunPoint, 0f, 1f);
		}
		else
		{
			this.readyCd.setValue(this.currtentHunPoint, 0f, 1f);
			// Each call that sees a full gauge in None schedules its own one-second switch to Max,
			// which then fires onMax when it is set.
			HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, delegate
			{
				this.myState = HKUIBianShenControlWindow.State.Max;
				this.Max();
				if (HKUIBianShenControlWindow.onMax != null)
				{
					HKUIBianShenControlWindow.onMax();
				}
			});
		}
	}
	
	private void Max()
	{
		if (base.gameObject.activeSelf)
		{
			HKAudio.Play("Sound_UI_Trans", 1f);
		}
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(this.particleSystems[0], true, false);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(this.particleSystems[1], true, false);
		HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().ShowTips(HKMenuButtonTipsManager.ModelBubbleTipsType.None, this.bianShengButton, this.bianShengButton, HKMenuButtonTipsManager.TipsDirection.Left, "点击变身", false);
	}
	
	private void time()
	{
		// Starts the level-1 drain from a full gauge of 100, and startime records when it began.
		this.currentSoul = 100f;
		this.isDev = true;
		HKDebug.Log("变身时间：" + this.heroL.Data.turned_life_time, "g", "HKDEBUG");
		this.startime = Time.time;
	}
	
	public bool isDev
	{
		get
		{
			return this.isdev;
		}
		set
		{
			HKDebug.LogBlue("isDev = " + value, "HKDEBUG");
			this.isdev = value;
		}
	}
	
	/// <summary>
	/// Static entry points that find the window through HKUIManager, move it to level 2 or back to
	/// human, and refresh the bar afterwards.
	/// </summary>
	public static void ToStateLv2()
	{
		GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.BianShenControlWindow, false);
		window.GetComponent<HKUIBianShenControlWindow>().ToLv2();
		window.GetComponent<HKUIBianShenControlWindow>().UpdateInfo();
	}
	
	public static void ToHuman()
	{
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currentSoul = 0f;
		GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.BianShenControlWindow, false);
		window.GetComponent<HKUIBianShenControlWindow>().ToNone();
		window.GetComponent<HKUIBianShenControlWindow>().UpdateInfo();
	}
	
	private void Update()
	{
		if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.humanPlayerL == null && !HKSingletonMonoBehaviour<HKTurnManager>.GetInstance().HasTurned)
		{
			// Deactivating does not return, so the rest of this frame's Update still runs.
			base.gameObject.SetActive(false);
		}
		if (!CommonTools.IsInRift() && !HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance().isOpen())
		{
			return;
		}
		// Inside a stage whose BianShenLimit is false, the gauge never drains.
		if (HKGuanQiaPlay.Instance != null && HKGuanQiaPlay.Instance.data != null && !HKGuanQiaPlay.Instance.data.BianShenLimit)
		{
			return;
		}
		if (this.isDev)
		{
			switch (this.myState)
			{
			case HKUIBianShenControlWindow.State.TurnedLv1:
				this.Lv1Proc();
				break;
			case HKUIBianShenControlWindow.State.TurnedLv2:
				this.Lv2Proc();
				break;
			}
		}
	}
	
	private void Lv1Proc()
	{
		if ((float)this.heroL.Data.currentSoul <= 0f)
		{
			this.currentSoul = 0f;
		}
		// The gauge falls 100 units over turned_lv1_time seconds: with 20 seconds it loses 5 per
		// second, so a full gauge lasts 20 seconds. If the hero data was zeroed elsewhere, the
		// drain restarts from 0 and the level ends at once.
		this.currentSoul -= Time.deltaTime / (HKGameParam.turned_lv1_time / 100f);
		this.heroL.Data.currentSoul = this.currentSoul;
		this.UpdateInfo();
	}
	
	private void Lv2Proc()
	{
		if ((float)this.heroL.Data.currentSoul <= 0f)
		{
			this.currentSoul = 0f;
		}
		// Same rate rule using the hero's turned_life_time; reaching 0 stops the drain, and
		// UpdateInfo then calls ToNone through TurnedLv2.
		this.currentSoul -= Time.deltaTime / ((float)this.heroL.Data.turned_life_time / 100f);
		this.heroL.Data.currentSoul = this.currentSoul;
		if (this.currentSoul <= 0f)
		{
			this.isDev = false;
			this.currentSoul = 0f;
		}
		this.UpdateInfo();
	}
	
	public void ToNone()
	{
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ResumeHuman();
		this.readyCd.gameObject.GetComponent<UISprite>().spriteName = "UI_Trans_Icon_CD";
		this.currentSoul = 0f;
		this.heroL.Data.currentSoul = 0f;
		this.myState = HKUIBianShenControlWindow.State.None;
		this.isDev = false;
		this.UpdateInfo();
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(this.particleSystems[0], false, false);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(this.particleSystems[1], false, false);
	}
	
	public void ToLv2()
	{
		this.myState = HKUIBianShenControlWindow.State.TurnedLv2;
		// Refills the gauge to 100 with the second-level bar sprite; isDev is left unchanged, so a
		// running drain carries on in Lv2Proc.
		this.readyCd.gameObject.GetComponent<UISprite>().spriteName = "UI_Trans_Icon_CD02";
		this.heroL.Data.currentSoul = 100f;
		this.currentSoul = 100f;
		this.readyCd.hp.value = 1f;
	}
	
	private void Disable()
	{
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.4f, delegate
		{
			this.CloseEffect();
		});
	}
	
	public void ToState()
	{
		// The element comes from the HKUIBianShenControlWindowElementUnit on the button that was
		// just clicked.
		HKUIBianShenControlWindowElementUnit elementUnit = UIButton.current.GetComponent<HKUIBianShenControlWindowElementUnit>();
		HKSpriteDefine.HKPlayerState playerStatebyElment = HKSpriteDefine.GetPlayerStatebyElment(elementUnit.ElementType);
		// In PVP and multi-player PVE the server is asked to transform, and no local state changes
		// here.
		if (HKApplicationEvent.IsInPvpScene() || HKApplicationEvent.IsInMultiPVEScene())
		{
			HKRequestManager.getInstance().tellServerBianShen((int)playerStatebyElment);
			this.SelectElmentWindow.SetActive(false);
			return;
		}
		this.toStateProc(playerStatebyElment);
	}
	
	public void ToStateByState(HKSpriteDefine.HKPlayerState _state)
	{
		// A hero with hp at or below 0, or a dead hero, is ignored, as are multi-player PVE
		// scenes.
		if ((int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp <= 0 || HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.IsDead())
		{
			return;
		}
		if (HKApplicationEvent.IsInMultiPVEScene())
		{
			return;
		}
		this.toStateProc(_state);
	}
	
	public void toStateProc(HKSpriteDefine.HKPlayerState _state)
	{
		if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.IsDead())
		{
			this.SelectElmentWindow.SetActive(false);
			return;
		}
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.TurnPlayerState(_state, 1);
		this.SelectElmentWindow.SetActive(false);
		// Outside dungeons the window enters TurnedLv1 and starts draining; in a dungeon the state
		// stays unchanged and the joystick and fight button windows open instead.
		if (!this.isDungoen)
		{
			this.CloseEffect();
			this.myState = HKUIBianShenControlWindow.State.TurnedLv1;
			this.time();
		}
		else
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton, false);
		}
		// The transformation line plays 1.5 seconds later, using the state captured by the
		// closure.
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1.5f, delegate
		{
			HKSingletonMonoBehaviour<HKTurnManager>.GetInstance().PlayTurnedSpeak(_state);
		});
		HKDebug.Log("老子变身了", "g", "HKDEBUG");
	}
	
	public void CloseEffect()
	{
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(this.particleSystems[0], false, false);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(this.particleSystems[1], false, false);
	}
	
	public void GuideProgress(HKGuideBaseData _baseData)
	{
	}
	
	public void GuideClear()
	{
	}
}
