/*
 * Two-button dialog that reports the choice through callback, passing true for confirm or false
 * for cancel along with callBackParam. Both buttons hide the object before calling back, so
 * OnDisable runs first and restores the joystick panel if hideJoy hid it. An optional countdown
 * ticks each second and cancels the dialog when it runs out.
 */
using UnityEngine;
using System;




/// <summary>
/// 通用对话界面
/// </summary>
public class HKCommonDialogWindow : HKUIWindowBase,HKGuideCommpant {
    /// <summary>
    /// Reset to false on every disable, so a caller must set it again before each showing.
    /// </summary>
    public bool hideJoy = false;

    public UILabel cancelBtn;
    public UILabel confirmBtn;
    public UILabel txt;
    public Action<bool, object> callback;
    public object callBackParam;
    public HKUIKeyValueUnit CountDownUnit;
    public bool isCountDown = false;
    int lastTime = 0;
    /// <summary>
    /// 确定按钮点击
    /// </summary>
    public void onConfirmClick()
    {
        HKAudioCommon.playOk();
        this.isCountDown = false;
        this.gameObject.SetActive(false);
        if (callback != null)
        {
            callback(true, callBackParam); 
        }
    }
    /// <summary>
    /// 取消按钮点击
    /// </summary>
    public void onCancelClick()
    {
        HKAudioCommon.playCancel();
        this.isCountDown = false;
        this.gameObject.SetActive(false);
        if (callback != null)
        {
            callback(false, callBackParam); 
        }
    }

    
    // Use this for initialization
    void Start()
    {
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, this.gameObject, this.GetType().FullName);
       

    }

    public override void OnOpen()
    {
        base.OnOpen();
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, this.gameObject, this.GetType().FullName);
    }

    void OnEnable()
    {
        if (hideJoy)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
        }

        if (CountDownUnit != null)
        {
            CountDownUnit.gameObject.SetActive(false);
        }

    }
    void OnDisable()
    {
        isCountDown = false;
        if (hideJoy)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
        }
        hideJoy = false;
        if (CountDownUnit != null)
        {
            CountDownUnit.gameObject.SetActive(false);
        }
    }

    #region 处理引导消息
    public void GuideProgress(HKGuideBaseData _baseData)
    {
    }
    public void GuideClear()
    {
    } 

    public void StartCountDown(int _lastTime=3)
    {
        
        if (CountDownUnit != null) { 
            CountDownUnit.gameObject.SetActive(true);
        }
        lastTime = _lastTime;
        this.isCountDown = true;
        // StopTime runs first so repeated calls never leave two repeating ticks, and the first
        // tick fires at once.
        StopTime(); 
        InvokeRepeating("UpdatePassTime", 0, 1);
        
        
    }

    public void StopTime()
    {
            CancelInvoke("UpdatePassTime");
    }

    void UpdatePassTime()
    {
        // Ticks keep arriving after confirm, cancel or disable, but those all clear isCountDown,
        // so the ticks return here.
        if (!this.isCountDown)
        { 
            return;
        }
        // With the default of 3, the ticks at 0, 1, 2 and 3 seconds each decrement the count. The
        // tick at about four seconds finds it below zero and cancels.
        if (lastTime < 0)
        {  
            onCancelClick();
            return;
        }
        lastTime--;
        if (CountDownUnit != null)
        {
            CountDownUnit.SetValue(string.Format("[7EADB8][2FDCD6]{0}[-]秒",lastTime));
        }  
    }
    #endregion
}
