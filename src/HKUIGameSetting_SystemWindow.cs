/*
 * Settings panel for sound, music, effect quality and display options, writing the player's
 * choices to HKCommondSetting. OnOpen sets the toggles to match the stored values while Enable is
 * false, so handlers running during that step return early, and then sets Enable to true. Each
 * level handler acts only for the toggle being checked; checkbox handlers copy the toggle's state
 * directly.
 */
using System;
using UnityEngine;

public class HKUIGameSetting_SystemWindow : HKUIWindowBase
{
    public HKUILv3ProcessBar[] HkuiLv3ProcessBars;
    public UIToggle[] Toggles;
	public UIToggle[] BGMToggles;
	public UIToggle[] AduioToggles;
	public UIToggle[] EffectToggles;
    public GameObject SomeWindowObj;
	/// <summary>
	/// Blocks writes to the settings while OnOpen is setting toggles from the stored values.
	/// </summary>
	private bool Enable;
	public override void OnOpen()
	{
        if (SomeWindowObj != null)
        {
            // The cd-key area is shown only when has_cdkey is set.
            SomeWindowObj.SetActive(HKGameParam.has_cdkey);
        }

        Enable = false;
        #region toggles
		// Values are matched exactly. For example, a stored music volume of 0.3 selects the third
		// toggle. The middle value must stay the same as the one MediumBgm writes.
		if (HKCommondSetting.BgmVolume.Equals(0f))
		{
			BGMToggles[0].value = true;
		}
		else if (HKCommondSetting.BgmVolume.Equals(0.5f))
		{
			BGMToggles[1].value = true;
		}
		else 
		{
			BGMToggles[2].value = true;
		}
		// Sound uses 0.65 as its middle level. This check and MediumAudio must change together.
		if (HKCommondSetting.AduioVolum.Equals(0f))
		{
			AduioToggles[0].value = true;
		}
		else if (HKCommondSetting.AduioVolum.Equals(0.65f))
		{
			AduioToggles[1].value = true;
		}
		else 
		{
			AduioToggles[2].value = true;
		}
		// Any quality other than Low or Medium selects the third toggle.
		if (HKCommondSetting.GameQuality == GameQualityLevel.Low)
		{
			EffectToggles[0].value = true;
		}
		else if (HKCommondSetting.GameQuality == GameQualityLevel.Medium)
		{
			EffectToggles[1].value = true;
		}
		else 
		{
			EffectToggles[2].value = true;
		}
        #endregion
	    base.OnOpen();
		Enable = true;
	}
	public void LowAudio()
	{
		if (!Enable) return;
		// Handlers in a toggle group run both for the toggle turned off and the one turned on.
		// Only the newly checked one writes its level.
		if (!UIToggle.current.value)
			return;
		HKCommondSetting.AduioVolum = 0;
	}
	public void MediumAudio()
	{
		if (!Enable) return;
		if (!UIToggle.current.value)
			return;
		HKCommondSetting.AduioVolum = 0.65f;
	}
	public void HightAudio()
	{
		if (!Enable) return;
		if (!UIToggle.current.value)
			return;
		HKCommondSetting.AduioVolum = 1f;
	}
	public void LowBgm()
	{
		if (!Enable) return;
		if (!UIToggle.current.value)
			return;
		HKCommondSetting.BgmVolume = 0f;
	}
	public void MediumBgm()
	{
		if (!Enable) return;
		if (!UIToggle.current.value)
			return;
		HKCommondSetting.BgmVolume = 0.5f;
	}
	public void HightBgm()
	{
		if (!Enable) return;
		if (!UIToggle.current.value)
			return;
		HKCommondSetting.BgmVolume = 1f;
	}

    public void BanOtherPlayer()
    {
        if (!Enable) return;
        // Checkbox options store the toggle's current state, on or off, as it is.
        HKCommondSetting.BanOtherPlayer = UIToggle.current.value;
    }
    
	public void BanXuetiao()
	{
		if (!Enable) return;
        HKCommondSetting.IsHideXueTiao = UIToggle.current.value;
	}

    public void BanAttackNum()
    {
        if (!Enable) return;
        HKCommondSetting.IsHideBloodNum = UIToggle.current.value;
    }

	public void LowQuality()
	{
		if (!Enable) return;
		if (!UIToggle.current.value)
			return;
		HKCommondSetting.GameQuality = GameQualityLevel.Low;
	}
	public void MediumQuality()
	{
		if (!Enable) return;
		if (!UIToggle.current.value)
			return;
		HKCommondSetting.GameQuality = GameQualityLevel.Medium;
	}
	public void HightQuality()
	{
		if (!Enable) return;
		if (!UIToggle.current.value)
			return;
		HKCommondSetting.GameQuality = GameQualityLevel.Hight;
	}

    /// <summary>
    /// Takes the label text as it is and sends it without checking whether it is empty.
    /// </summary>
    public void OnCdKeyCommit(UILabel _inputUiLabel)
    {
        string _cdkey = _inputUiLabel.text;
        HKDebug.Log("提交了CDKey:" + _cdkey, "g", "HKDEBUG");
        HKRequestManager.getInstance().SendCDK(_cdkey);
    }
}
