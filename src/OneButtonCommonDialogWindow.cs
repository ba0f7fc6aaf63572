/*
 * Single-button dialog: closeWindow passes callBackParam to callback and then hides the object.
 * When hideJoy is set before activation, the JoyPanel is closed while the dialog shows and
 * reopened when it hides; OnDisable clears hideJoy, so each showing must set it again.
 */
using UnityEngine;

///<summary>
///一个按钮的通用对话窗口
///</summary>
public class OneButtonCommonDialogWindow : HKUIWindowBase
{
    public System.Action<object> callback;

    public object callBackParam;
    public bool hideJoy = false;
    public UILabel txt;
    public void closeWindow()
    {
        if (callback != null)
        {
            callback(callBackParam);
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// gameobject.SetActive(true);
    /// </summary>
    void OnEnable()
    {
        if (hideJoy)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel);
        }
    }

    /// <summary>
    /// gameobject.SetActive(false);
    /// </summary>
    void OnDisable()
    {
        if (hideJoy)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
        }
        hideJoy = false;
    }

 

}
