/*
 * Shows a full-screen fade overlay for a set time and then hides it again. OnEnable registers the
 * single instance and caches its child TweenAlpha and UISprite, and every static method works
 * through that instance, so it must have been enabled first. Each SetBlackWindow overload shows
 * the overlay, fades it in and closes the joystick panel. It then uses DelayExecute to start the
 * fade-out after _time seconds and to deactivate the overlay one second later, reopening the
 * joystick panel if it was open. GetRemainTime reports how much of the current _time is left.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class HKResCheckBlackWindow : HKUIWindowBase
{
    private TweenAlpha tween;
    private UISprite blackUISprite;
    private float RemainderTime;
    private float startTime;

    private static HKResCheckBlackWindow instance;

    public static HKResCheckBlackWindow GetInstance()
    {
        return instance;
    }


    void OnEnable()
    {
		instance = this;

		tween = transform.GetComponentInChildren<TweenAlpha>();
		blackUISprite = transform.GetComponentInChildren<UISprite>();
    }

	/// <summary>
	/// Returns the seconds left of the last SetBlackWindow span, or 0 when the overlay is inactive
	/// or the span has passed; for example _time 3 started at Time.time 10 gives 1.5 at 11.5 and 0
	/// from 13 on.
	/// </summary>
	public float GetRemainTime()
	{
		if (!instance.gameObject.activeSelf)
		{
			return 0;
		}
		float t = RemainderTime - (Time.time - startTime);
		if (t <= 0)
		{
			return 0;
		}
		return t;
	} 

    /// <summary>
    /// Expects instance to be set already, and schedules no close, so CloseBlackWindow must be
    /// called to hide the overlay.
    /// </summary>
    public static void OpenBlackWindow()
    {
        instance.gameObject.SetActive(true);
        instance.tween.PlayForward();
    }
    
    public static void CloseBlackWindow()
    {
		instance.gameObject.SetActive(false);
        instance.tween.PlayReverse();
	}
	
    public static void SetBlackWindow(float _time, bool _isBlack = true)
	{
		if (instance == null) return;

        // Captured before JoyPanel is closed below, so the delayed callback reopens the panel only
        // if it was open at the start.
        bool joyEnbale = HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance().isOpen();
		
    	instance.gameObject.SetActive(true);
		if (_isBlack)
		{
			// Near-black with zero alpha when _isBlack, otherwise white.
			instance.blackUISprite.color = new Color32(1, 1, 1, 0);
		}
		else
		{
			instance.blackUISprite.color = Color.white;
		}
		instance.RemainderTime = _time;
		// Stamped here so GetRemainTime measures from this call.
		instance.startTime = Time.time;
		instance.tween.PlayForward();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow (HKUIDefine.WindowType.JoyPanel, true);
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(_time, () =>
		{
			instance.tween.PlayReverse();
			HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, () =>
			{
				instance.gameObject.SetActive(false);
                if (joyEnbale) {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
                }
			});
		});
	}
	
    public static void SetBlackWindow(float _time, Action<Action, string> _action, Action _paraAction, string _nextScene, bool _isBlack = true)
    {
        if (instance == null) return;

        bool joyEnbale = HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance().isOpen();
		
        instance.gameObject.SetActive(true);
        if (_isBlack)
        {
            instance.blackUISprite.color = new Color32(1, 1, 1, 0);
        }
        else
        {
            instance.blackUISprite.color = Color.white;
        }
		instance.RemainderTime = _time;
		instance.startTime = Time.time;
        instance.tween.PlayForward();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(_time, () =>
		{
			instance.tween.PlayReverse();
			HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute( 1f, () =>
			{
				instance.gameObject.SetActive(false);
                if (joyEnbale) {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
                }
                // Runs after the overlay is deactivated and the joystick restored, about _time + 1
                // seconds after the call.
                _action(_paraAction, _nextScene);
            });
		});
	}
    
	public static void SetBlackWindow(float _time, Action _action, bool _isBlack = true)
	{
		if (instance == null) return;

        bool joyEnbale = HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance().isOpen();
		
        instance.gameObject.SetActive(true);
		if (_isBlack)
		{
			instance.blackUISprite.color = new Color32(1, 1, 1, 0);
		}
		else
		{
			instance.blackUISprite.color = Color.white;
		}
		instance.RemainderTime = _time;
		instance.startTime = Time.time;
        instance.tween.PlayForward();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(_time, () =>
		{
			instance.tween.PlayReverse();
			HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, () =>
			{
				instance.gameObject.SetActive(false);
                if (joyEnbale) {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
                }
			});
            // Runs as soon as the fade-out starts, before the one-second delay that deactivates
            // the overlay.
            _action();
		});
	}
}
