/*
 * Back-to-city button logic that clears the current stage, closes the grade window and broadcasts
 * event 0x463 before the base click handling runs.
 */
using UnityEngine;
using Assets.CymeRix.HKModel.HKUI.L;

public class HKUIBackCity : HKUIBaseL
{
	public HKUIBackCity(UILogicType _type, HKUIInterface _interface) : base(_type, _interface)
	{
	}
	
	public override void OnClick()
	{
		HKGuanQiaPlay.Instance.ClearGuanQia();
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.GradeWindow, true);
		HKEventSystem.getInstance().broadcastEvent(0x463, null);
		base.OnClick();
	}
}
