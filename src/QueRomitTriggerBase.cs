/*
 * Base lifecycle for tile events: construction records the start time, Init stores the table row
 * and runs ParseParam, and Excuted runs CameroEvent, ShowTaskInfo and Enter in that order. After
 * Enter has set _isProcess, Update calls Process each frame until clean_time seconds have passed
 * since construction, and then calls TimeEnd instead. A clean_time of -1 means no limit. Quit
 * stops processing and either reports completion to the server with PackSendParam or asks the
 * manager to exit the trigger.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class QueRomitTriggerBase
{
    /// <summary>
    /// QRColorName, ShowTaskInfo, Update, GetRemainderTime and Quit read this row, so Init must set
    /// it first.
    /// </summary>
    public Table_RoomTaskModel data;
    private float StartTime;
    protected const string NumColor = "[e37123]";

    /// <summary>
    /// Name of the event's color, looked up by casting data.type to a color type.
    /// </summary>
    protected string QRColorName
    {
        get
        {
            return QueRomitDefine.ColorNameDict[(QueRomitDefine.QRColorType) data.type];
        }
    }
    
    /// <summary>
    /// Returns false on a null row or a parse failure and logs an error in either case.
    /// </summary>
    public virtual bool Init(Table_RoomTaskModel _data)
    {
        this.data = _data;
        if (data == null)
        {
            HKDebug.Error("奇怪的错误，联系Alex");
            return false;
        }

        HKDebug.Log("id:" + data.id +"进入事件：" + this.GetType().ToString() +
              (" 当前索引：" + HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.CurrentIndex));
        if (!ParseParam())
        {
            HKDebug.Error("事件" + typeof(QueRomitTriggerBase).ToString() + "的字符串参数解析错误。");
            return false;
        }

        return true;
    }

    public QueRomitTriggerBase()
    {
        // The time limit counts from construction, not from Enter.
        StartTime = Time.time;
    }

    public virtual bool ParseParam() { return true; }

    public virtual string PackSendParam() { return string.Empty; }

    public virtual void ReceiveServerParam(string _str) { }

    public virtual void CameroEvent()
    {
        //摄像机相关
        HKToolsUtil.CameraFllowToTarget(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform,0.5f,null);
        //对话框相关
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f,()=>
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.PlotDialogWindow,true);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MainHeroInfo,true);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo, false);
        });
    }

    public virtual void ShowTaskInfo()
    {
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().ChangeTaskInfo(QRColorName,data.des_i18n);
    }

    /// <summary>事件执行</summary>
    public virtual void Excuted() { CameroEvent(); ShowTaskInfo(); Enter();}

    /// <summary>事件进入</summary>
    public virtual void Enter() { _isProcess = true;}
    /// <summary>事件处理</summary>
    public virtual void Process() { }
    /// <summary>
    /// Seconds left, floored at 0: with clean_time 30 and 12.5 seconds elapsed it returns 17.5;
    /// with clean_time -1 it returns 0.
    /// </summary>
    protected float GetRemainderTime(){
        float restTime = data.clean_time - (Time.time - StartTime);
        if (restTime <0){
            restTime = 0;
        }
        return restTime;
    }
    /// <summary>每帧更新</summary>
    public void Update()
    {
        if (!_isProcess) return;
        // On timeout, TimeEnd runs instead of Process for that frame; base TimeEnd clears
        // _isProcess, so later frames return early.
        if (data.clean_time != -1 && Time.time - StartTime >= data.clean_time) { TimeEnd();HKDebug.Log("时间到了");return;}
        Process();
    }
    /// <summary>时间截止</summary>
    public virtual void TimeEnd() { _isProcess = false;}
    /// <summary>
    /// Set by Enter and cleared by TimeEnd and Quit; Update does nothing while it is false.
    /// </summary>
    protected bool _isProcess;

    /// <summary>事件完成或退出</summary>
    /// <param name="isOk">是否是完成事件而退出 (超时或逻辑流通)</param>
    public virtual void Quit(bool isOk)
    {
        _isProcess = false;
        HKDebug.LogGreen("退出事件了");
        // Success sends the event id with PackSendParam's result; failure asks the manager to exit
        // the trigger.
        if (isOk)
        {
            string _str = PackSendParam();
            HKRequestManager.getInstance().reqQueRomitTriggerFinish(data.id,_str);
        }//isok表示逻辑返回成功，结束该逻辑
        else//表示逻辑没有返回成功，结束该逻辑
        {
            HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().ExitTrigger(data.id, true);
        }
    }
}
