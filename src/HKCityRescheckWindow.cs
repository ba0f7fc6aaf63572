/*
 * Progress window for the city recheck. OnOpen closes every other window and resets the bar,
 * OnUpdate reports text and progress, and OnClose lifts the JoyPanel ban and reopens the city main
 * UI.
 */
using UnityEngine;

public class HKCityRescheckWindow : HKUIWindowBase {

	public UILabel Info;
	public UIProgressBar ProgressBar;

	public void OnUpdate(string _info,float _value)
	{
		if (Info != null) 
		{
			Info.text = _info;
		}
		if (ProgressBar != null) 
		{
			// Progress is clamped to 0..1, so 1.3 shows as a full bar.
			if (_value > 1.0f)
				_value = 1.0f;
			if (_value < 0.0f)
				_value = 0.0f;
			ProgressBar.value = _value;
		}
	}

	public override void OnOpen ()
	{
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance ().closeAllWindow (new System.Collections.Generic.List<HKUIDefine.WindowType>(){ HKUIDefine.WindowType.CityRecheckWindow});
		HKUIPadBackWindow.Open ();
		if (ProgressBar != null)
			ProgressBar.value = 0.0f;
	}

	public override void OnClose () 
	{
	
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance ().RemoveBanWindow (HKUIDefine.WindowType.JoyPanel);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance ().OpenCityMainUI ();
	}
}
