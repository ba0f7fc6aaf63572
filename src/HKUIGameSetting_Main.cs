/*
 * Switches the settings menu between its sub-windows in Windows. Each open handler hides every
 * entry; only the system-settings handler (index 0) and the username handler (index 2) then show
 * one and call its OnOpen. While this window is open it adds JoyPanel to the UI manager's ban
 * list, and OnClose removes it again, so the two calls must stay paired.
 */
using UnityEngine;

public class HKUIGameSetting_Main : HKUIWindowBase
{
    public HKUIWindowBase[] Windows;
    public GameObject MenuGameObejct;
   
	public void OpenSystemSetting()
	{
		// The handler also runs when a toggle is switched off. Returning then means only the newly
		// checked toggle switches windows.
		if (!UIToggle.current.value)
			return;
		foreach (var win in Windows)
		{
            if (win != null)
                win.gameObject.SetActive(false);
		}
		// Requires Windows to have an entry at index 0; null entries are skipped only in the
		// hiding loop.
		Windows[0].gameObject.SetActive(UIToggle.current.value);
		Windows[0].OnOpen();
	}
	public void OpenPush()
	{
		foreach (var win in Windows)
		{
            if (win != null)
                win.gameObject.SetActive(false);
		}
	}
	public void OpenUsernameSetting()
	{
        if (!UIToggle.current.value)
            return;
		foreach (var win in Windows)
		{
            if (win != null)
                win.gameObject.SetActive(false);
		}
		Windows[2].gameObject.SetActive(UIToggle.current.value);
		Windows[2].OnOpen();
	}
	public void OpenAboutUs()
	{
		foreach (var win in Windows)
		{
            if (win != null)
                win.gameObject.SetActive(false);
		}
	}

    public override void OnOpen()
    {
        base.OnOpen();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
    }

    public override void OnClose()
    {
        base.OnClose();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
    }
}
