/*
 * Creates and drives the shared popup dialogs used across the UI. Awake loads six prefabs from
 * Resources, parents each under the object named by uiDialogRootName, hides it, and caches its
 * component, so every open or close method depends on Awake having run first. The open methods
 * show a window, fill in its text or style, and store the caller's callback and parameter on the
 * window component. The close methods only deactivate a window. Repeated open calls reuse the same
 * instance and overwrite the callback stored by the previous call.
 */
using System;
using UnityEngine;

public class HKDialogTools : HKSingletonMonoBehaviour<HKDialogTools>
{

	/// <summary>
	/// GameObject.Find only returns active objects, so this root must exist and be active when
	/// Awake runs. HKMsgTipsTools looks up the same literal name.
	/// </summary>
	static public string uiDialogRootName = "HKDialogUI Root(2D)";

	public HKCommonDialogWindow dialogWindow;
	OneButtonCommonDialogWindow oneButtonDialogWindow;
	HKItemOperationConfirmWindow itemOperationConfirmWindow;
	[HideInInspector]
	public HKDescTipWindow descTipWindow;
	[HideInInspector]
	public HKRecoverSPUI recoverSPUI;
	[HideInInspector]
	public HKBuySpConfirmUI buySpConfirmUI;

	// Use this for initialization
	void Awake ()
	{
		#region dialogWindow	
		GameObject prefabDialogWindow = Resources.Load<GameObject> ("HKUI/Prefab/MsgTips/CommonDialogWindow");
		// The root is looked up again for each window, so all six windows end up as siblings under
		// the same parent.
		GameObject dialog = NGUITools.AddChild (GameObject.Find (uiDialogRootName), prefabDialogWindow);
		// Each window starts hidden. The activeSelf checks in the common dialog methods rely on
		// this, so the warning sound plays only when a window actually appears.
		dialog.SetActive (false);		
		dialogWindow = dialog.GetComponent<HKCommonDialogWindow> ();
		#endregion
		
		#region oneButtonDialogWindow	
		GameObject prefabOneButtonDialogWindow = Resources.Load<GameObject> ("HKUI/Prefab/MsgTips/OneButtonCommonDialogWindow");
		GameObject dialogOne = NGUITools.AddChild (GameObject.Find (uiDialogRootName), prefabOneButtonDialogWindow);
		dialogOne.SetActive (false);
		oneButtonDialogWindow = dialogOne.GetComponent<OneButtonCommonDialogWindow> ();
		#endregion
		
		#region itemOperationConfirmWindow	
		GameObject prefabItemOperationConfirmWindow = Resources.Load<GameObject> ("HKUI/Prefab/ItemOperation/ItemOperationConfirmWindow");		
		GameObject itemOperationConfirmWindowObj = NGUITools.AddChild (GameObject.Find (uiDialogRootName), prefabItemOperationConfirmWindow);		
		itemOperationConfirmWindowObj.SetActive (false);		
		itemOperationConfirmWindow = itemOperationConfirmWindowObj.GetComponent<HKItemOperationConfirmWindow> ();
		#endregion
		
		#region recoverSPUI	
		GameObject prefabrecoverSPUI = Resources.Load<GameObject> ("HKUI/Prefab/MsgTips/RecoverSpUI");		
		GameObject recoverSPUIObj = NGUITools.AddChild (GameObject.Find (uiDialogRootName), prefabrecoverSPUI);		
		recoverSPUIObj.SetActive (false);		
		recoverSPUI = recoverSPUIObj.GetComponent<HKRecoverSPUI> ();
		#endregion
		
		#region buySpConfirmUI	
		GameObject buySpConfirmUI = Resources.Load<GameObject> ("HKUI/Prefab/MsgTips/BuySpConfirmUI");		
		GameObject buySpConfirmUIObj = NGUITools.AddChild (GameObject.Find (uiDialogRootName), buySpConfirmUI);		
		buySpConfirmUIObj.SetActive (false);		
		this.buySpConfirmUI = buySpConfirmUIObj.GetComponent<HKBuySpConfirmUI> ();
		#endregion

		#region descTipWindow	
		GameObject prefabDescTipWindow = Resources.Load<GameObject> ("HKUI/Prefab/MsgTips/DescTipWindow");		
		GameObject descTipWindowObj = NGUITools.AddChild (GameObject.Find (uiDialogRootName), prefabDescTipWindow);		
		descTipWindowObj.SetActive (false);		
		descTipWindow = descTipWindowObj.GetComponent<HKDescTipWindow> ();
		#endregion
	}
	
	/// <summary>
	/// Optional labels default to the standard cancel and confirm captions, and alignment defaults
	/// to centred. If the window is already open, no sound plays, and the text and callback are
	/// simply replaced.
	/// </summary>
	public void openCommonDialogWindow (Action<bool,object> action,string txt,object callBackParam = null,string cancelBtn = "取   消",string confirmBtn = "确   认",NGUIText.Alignment _alignment = NGUIText.Alignment.Center)
	{

		if (!dialogWindow.gameObject.activeSelf) {			
			HKAudio.Play("Sound_UI_Fx_Warning",1);
			dialogWindow.gameObject.SetActive(true);
		}
		// The text is wrapped in NGUI colour markup, where [-] closes the colour tag.
		dialogWindow.txt.text = "[5e7479]" + txt + "[-]";
		dialogWindow.txt.alignment = _alignment;		
		dialogWindow.cancelBtn.text = cancelBtn;
		dialogWindow.confirmBtn.text = confirmBtn;		
		dialogWindow.callback = action;
		dialogWindow.callBackParam = callBackParam;		
	}
	
	/// <summary>
	/// Unlike the main overload, this one never sets alignment, so the label keeps whatever
	/// alignment the last call left on it. The countdown starts only when starCountDown is true.
	/// </summary>
	public void openCommonDialogWindowCountDown (Action<bool,object> action,string txt,object callBackParam,bool starCountDown=false,int countDownNum=3,bool isHideJoyPanel=false)
	{

		// hideJoy is written even when the window is already showing.
		dialogWindow.hideJoy = isHideJoyPanel;

		if (!dialogWindow.gameObject.activeSelf) {			
			HKAudio.Play("Sound_UI_Fx_Warning",1);
			dialogWindow.gameObject.SetActive(true);
		}
		dialogWindow.txt.text = "[5e7479]" + txt + "[-]";		
		dialogWindow.cancelBtn.text = "取   消";
		dialogWindow.confirmBtn.text = "确   认";		
		dialogWindow.callback = action;
		dialogWindow.callBackParam = callBackParam;				

		if (starCountDown) {
			dialogWindow.StartCountDown (countDownNum);
		}
	}

	public void openCommonDialogWindow(Action<bool,object> action,string txt,object callBackParam,bool isHideJoyPanel)
	{
		dialogWindow.hideJoy = isHideJoyPanel;
		// The delegated call leaves hideJoy untouched. Calling the plain overload afterwards
		// therefore inherits the hideJoy value from the previous call.
		openCommonDialogWindow (action,txt,callBackParam);
	}
	
	/// <summary>
	/// Works like the common dialog, but it has a single callback that takes only the parameter,
	/// and its button label is fixed.
	/// </summary>
	public void openoOneButtonDialogWindow (Action<object> action,string txt,object callBackParam = null)
	{
		if (!oneButtonDialogWindow.gameObject.activeSelf) {			
			HKAudio.Play("Sound_UI_Fx_Warning",1);
			oneButtonDialogWindow.gameObject.SetActive(true);
		}
		
		oneButtonDialogWindow.txt.text = "[5e7479]" + txt + "[-]";	
		oneButtonDialogWindow.callback = action;
		oneButtonDialogWindow.callBackParam = callBackParam;
	}

	public void openoOneButtonDialogWindow (Action<object> action, string txt, object callBackParam, bool isHideJoyPanel)
	{
		oneButtonDialogWindow.hideJoy = isHideJoyPanel;
		openoOneButtonDialogWindow (action ,txt , callBackParam );
	}

	public void openItemOperationConfirmWindow (HKItemDataL _data)
	{
		// There is no activeSelf check here, so the reminder sound plays on every call, even when
		// the window is already open.
		HKAudio.Play("Sound_UI_Fx_Remind",1);
		itemOperationConfirmWindow.gameObject.SetActive (true);
		itemOperationConfirmWindow.SetData (_data);
	}

	public void openDescWindow(TableModelDescModel model,EventDelegate _closeWinAction = null)
	{
		HKAudio.Play("Sound_UI_Fx_Remind",1);
		descTipWindow.gameObject.SetActive (true);
		descTipWindow.SetData (model,_closeWinAction);
	}
	
	/// <summary>
	/// Style and callback are stored on the recover-SP component, which is then shown.
	/// closeRecoverSpUI hides it again.
	/// </summary>
	public void openRecoverSpUI (Action<int> callBack,HKBuySpConfirmUI.styleTypeDefine _styleType)
	{
		HKAudio.Play("Sound_UI_Fx_Remind",1);
		recoverSPUI.styleType = _styleType;
		recoverSPUI.gameObject.SetActive (true);
		recoverSPUI.callBack = callBack;
	}

	/// <summary>
	/// Same pattern as openRecoverSpUI, using the buy-SP confirmation window.
	/// </summary>
	public void openBuySpConfirmUI (Action<int> callBack,HKBuySpConfirmUI.styleTypeDefine _styleType)
	{
		HKAudio.Play("Sound_UI_Fx_Remind",1);
		buySpConfirmUI.styleType = _styleType;
		buySpConfirmUI.gameObject.SetActive (true);
		buySpConfirmUI.callBack = callBack;
	}

	/// <summary>
	/// Only deactivates the window. The stored callBack stays in place until the next open call
	/// replaces it.
	/// </summary>
	public void closeBuySpConfirmUI()
	{
		buySpConfirmUI.gameObject.SetActive (false);
	}

	public void closeRecoverSpUI()
	{
		recoverSPUI.gameObject.SetActive (false);
	}

	/// <summary>
	/// The stored callback and parameter stay on the window after it is hidden.
	/// </summary>
	public void closeDialogWindow() {
		dialogWindow.gameObject.SetActive (false);
	}
}
