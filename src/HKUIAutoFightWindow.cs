/*
 * Auto-fight toggle shown beside the hero info panel in scenes that allow automatic fighting.
 * OnOpen closes the window again when the scene or single-player instance does not qualify;
 * otherwise it reparents the toggle and, after a two-second delay, syncs it with the stored
 * HKCommondSetting.IsHeroAutoInstance flag. ToggleChange writes the toggle back to that flag
 * unless the auto-fight module is still locked, and RefreshFx swaps the background sprite to
 * match.
 */
using UnityEngine;

public class HKUIAutoFightWindow : HKUIWindowBase
{
	public GameObject window;
	
	public UIToggle autoToggle;
	
	public ParticleSystem selectedFx;
	
	public UISprite Background;
	
	public UIAnchor anchor;
	
	private bool isInit;
	
	public override void OnOpen()
	{
		if (!CommonTools.IsInAutoFightScene())
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.AutoFightWindow, true);
			return;
		}
		if (HKApplicationEvent.IsInSignleInstance())
		{
			HKInstanceModel instanceModelById = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().data.dituId);
			// Missing instance data or an instance_type above 1 closes the window, so only types
			// up to 1 keep auto fight here.
			if (instanceModelById == null || instanceModelById.instance_type > 1)
			{
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.AutoFightWindow, true);
				return;
			}
		}
		base.OnOpen();
		this.SetWindowParant();
		// ToggleChange ignores every change until isInit is set here, two seconds after opening.
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2f, delegate
		{
			this.isInit = true;
			this.autoToggle.value = HKCommondSetting.IsHeroAutoInstance;
			this.window.gameObject.SetActive(true);
		});
	}
	
	public override void OnClose()
	{
	}
	
	private void RefreshFx()
	{
		if (this.autoToggle.value)
		{
			this.Background.spriteName = "UI_Autofight_Icon";
		}
		else
		{
			this.Background.spriteName = "UI_Autofight_Icon_Off";
		}
	}
	
	public void ToggleChange()
	{
		if (!this.isInit)
		{
			return;
		}
		if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.AutoFight))
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("等级不足，{0}级时开启自动战斗", HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(HKModuleDefine.moduleType.AutoFight).unlock_level), false);
			// While the module is locked, the stored flag and the toggle are both forced off,
			// whatever the player clicked.
			if (HKCommondSetting.IsHeroAutoInstance)
			{
				HKCommondSetting.IsHeroAutoInstance = false;
			}
			if (this.autoToggle.value)
			{
				this.autoToggle.value = false;
			}
			this.RefreshFx();
			return;
		}
		// Turning the toggle off is always stored; turning it on is stored only when
		// IsInRiftShowStartFightTips is false, otherwise the flag keeps its old value while the
		// toggle shows on.
		if (!UIToggle.current.value || !CommonTools.IsInRiftShowStartFightTips())
		{
			HKCommondSetting.IsHeroAutoInstance = UIToggle.current.value;
		}
		this.RefreshFx();
	}
	
	private void SetWindowParant()
	{
		GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainHeroInfo, false);
		// Nothing moves when the hero info window is not open; the fixed offset 18,15 is relative
		// to its topRightOffset anchor.
		if (window != null && this.window != null)
		{
			this.window.transform.parent = window.GetComponent<HKHeroInfoWindow>().topRightOffset;
			this.window.transform.localScale = Vector3.one;
			this.window.transform.localPosition = new Vector3(18f, 15f, 0f);
			HKLifeWithTarget hKLifeWithTarget = this.window.GetComponent<HKLifeWithTarget>();
			if (hKLifeWithTarget == null)
			{
				hKLifeWithTarget = this.window.AddComponent<HKLifeWithTarget>();
			}
			hKLifeWithTarget.SetTarget(base.transform, 0f, -1f, false);
			hKLifeWithTarget.SetActiveWithTarget(true);
			if (this.anchor != null)
			{
				this.anchor.enabled = true;
			}
		}
	}
}
