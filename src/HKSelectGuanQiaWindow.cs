/*
 * Stage-select window with a toggleable info panel. Opening the window hides the panel, and two
 * button handlers show or hide it. CloseMe leaves by closing the map window and reopening the hero
 * info, main city and joystick windows.
 */
using UnityEngine;

public class HKSelectGuanQiaWindow : HKUIWindowBase
{
	public GameObject infoWindow;
	
	public override void OnOpen()
	{
		this.infoWindow.SetActive(false);
	}
	
	public void OpenInfoWindow()
	{
		this.infoWindow.SetActive(true);
	}
	
	public void CloseInfoWindow()
	{
		this.infoWindow.SetActive(false);
	}
	
	public void CloseMe()
	{
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MapWindow, true);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo, false);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainCity, false);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
	}
}
