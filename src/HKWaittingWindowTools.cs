/*
 * Singleton that, in Awake, creates the common waiting-window prefab under the dialog root and
 * hides it. The open overloads show it with y set to 0 and set its text, and one of them also
 * schedules a close. Closing hides it and moves it to the local origin.
 */
using UnityEngine;

/// <summary>
///  等待窗口工具工具
///  使用方法 ：HKWaittingWindowTools.Instance.XXXWaittingWindow(arg);
/// </summary>
public class HKWaittingWindowTools:HKSingletonMonoBehaviour<HKWaittingWindowTools>
{
	private HKCommonWaitingWindow watiingWindow;//等待窗口
	
	void Awake ()
	{
        // An object named HKDialogTools.uiDialogRootName must exist when Awake runs.
        GameObject game = NGUITools.AddChild (
		GameObject.Find (HKDialogTools.uiDialogRootName),
		Resources.Load<GameObject> ("HKUI/Prefab/MsgTips/CommonWaitingWindow"));
		game.SetActive (false);
		watiingWindow = game.GetComponent<HKCommonWaitingWindow> ();
		
   
    }
    /// <summary>
    /// 打开等待窗口
    /// </summary>
    public void openWaittingWindow(string txt = ""){
		//显示等待界面
		if(!watiingWindow.gameObject.activeSelf){
			watiingWindow.gameObject.SetActive(true);
			// Only y is reset and x and z are kept. If the window is already visible, its position
			// is left alone and only the text changes.
			Vector3 moveV3 = watiingWindow.gameObject.transform.localPosition;
			moveV3.y = 0;
			watiingWindow.gameObject.transform.localPosition = moveV3;
		}
		
		watiingWindow.lable.text = txt;
	}
	
	/// <summary>
	/// 打开等待窗口 并在countDownNum秒后自动关闭
	/// </summary>
	public void openWaittingWindow(int countDownNum,string txt = ""){
		//显示等待界面
		if(!watiingWindow.gameObject.activeSelf){
			watiingWindow.gameObject.SetActive(true);
			Vector3 moveV3 = watiingWindow.gameObject.transform.localPosition;
			moveV3.y = 0;
			watiingWindow.gameObject.transform.localPosition = moveV3;
		}
		
		watiingWindow.lable.text = txt;
		//定时关闭窗口
        vp_Timer.In(countDownNum, delegate ()
        {
            closeWaittingWindow();
        });
	}
	
	/// <summary>
    /// 关闭等待窗口
    /// </summary>
    public void closeWaittingWindow(){
		if(watiingWindow.gameObject.activeSelf){
			watiingWindow.gameObject.SetActive(false);
		}
		// Resets the whole local position to zero whether or not the window was visible.
		watiingWindow.gameObject.transform.localPosition = Vector3.zero;
	}
}
