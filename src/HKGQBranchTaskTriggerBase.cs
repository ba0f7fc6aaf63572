/*
 * Base class for in-level branch tasks, configured from a JSON Param. The manager calls ToParam
 * first, which parses the config and starts timing when limitTime is set, and then Init, which
 * stores the finish callback. GetSurplusTime adds elapsed time only while the level state is
 * Procing and ends the task when time runs out. Quit runs once, notifies the callback, and loads
 * the finish or timeout trap only if the level is still Procing.
 */
using UnityEngine;
using System;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 关卡内支线任务系统的事件基类
/// </summary>
public class HKGQBranchTaskTriggerBase {

    #region 支线任务参数配置

    public enum GQBranchTaskType
    {
        None,//空类型
        NormalTask,//泛用型
        ProcTask,//进度型
    }
    public enum GQBranchTaskFinishType
    {
        NormalFinish,//正常结束
        TimeEnd,//支线失败，因为时间到了
    }
    /// <summary>
    /// 默认参数部分
    /// </summary>
    [Serializable]
    public class Param
    {
        /// <summary>
        /// 任务类型
        /// </summary>
        public GQBranchTaskType type;
        /// <summary>
        /// 任务标题
        /// </summary>
        public string title = string.Empty;
        /// <summary>
        /// 描述
        /// </summary>
        public string info = string.Empty;
        /// <summary>
        /// 时间限制
        /// </summary>
        public int limitTime = -1;
        /// <summary>
        /// 正常完成时触发的陷阱
        /// </summary>
        public int FinishTrapId = -1;
        /// <summary>
        /// 超时时触发的陷阱
        /// </summary>
        public int TimeEndTrapId = -1;
        /// <summary>
        /// 其他参数
        /// 具体意义根据任务类型不同而不同
        /// </summary>
        public string otherParam = string.Empty;
    }

    #endregion

    /// <summary>
    /// 默认参数
    /// </summary>
    public Param myParam;


    /// <summary>
    /// 从参数中获取该类型
    /// </summary>
    /// <param name="_param"></param>
    /// <returns></returns>
    public static GQBranchTaskType GetTypebyParam(string _param)
    {
        // Empty input and JSON that fails to parse both give None, which the manager treats as an
        // unknown type.
        if (string.IsNullOrEmpty(_param))
        {
            return GQBranchTaskType.None;
        }
        
        try
        {
            // Only the type field is used here; ToParam later parses the same JSON again into
            // myParam.
            return JsonMapper.ToObject<Param>(_param).type;
        }
        catch
        {
            return GQBranchTaskType.None;
        }
    }



    /// <summary>
    /// 以下为需要子类重载的接口
    /// </summary>
    /// 
    /// 
    #region 基类功能函数
    /// <summary>
    /// 返回标题.子类可不重写
    /// </summary>
    /// <returns></returns>
    public virtual string GetTitle()
    {
        return myParam.title;
    }

    /// <summary>
    /// 返回描述内容.子类可不重写
    /// </summary>
    /// <returns></returns>
    public virtual string GetInfo()
    {
        return "[7EADB8]"+ myParam.info;
    }

    /// <summary>
    /// 返回剩余时间.子类可不重写
    /// </summary>
    /// <returns></returns>
    public virtual int GetSurplusTime()
    {
        if (isLimitTime == false)
        {
            //任务没有时间限制
            return -1;
        }

        // Once time has run out this returns 0 without updating the timer, so later refreshes stay
        // at 0.
        if (myParam.limitTime - useTime <= 0)
        {
            //时间超了，注意此时设置剩余时间为0，计时操作才会终止并调用Quit
            return 0;
        }
        // Time spent outside the Procing state is skipped, but lasttime still moves forward so the
        // pause is never counted. Example: with a limit of 60, 10 s in a cutscene followed by 5 s
        // of play leaves 55.
        if (HKGuanQiaPlay.Instance.data.currentState == GuanQiaState.Procing)
        {
            useTime += Time.time - lasttime;
        }
        lasttime = Time.time;

        float result = myParam.limitTime - useTime;
        if (result <= 0)
        {
            Quit(GQBranchTaskFinishType.TimeEnd);
            return 0;
        }
        // The cast truncates toward zero, so 0.7 seconds left shows as 0 without calling Quit.
        return (int)result;
    }


    public virtual void AddProc()
    {
        //不需要的逻辑，忽略，进度任务需要重写
    }


    /// <summary>
    /// 结束该主线任务事件
    /// </summary>
    /// <param name="_type"></param>
    public virtual void Quit(GQBranchTaskFinishType _type)
    {
        //首先保证一个事件发起的任务结束操作只能完成一次
        if (hasDown)
        {
            return;
        }

        // Set before the callback runs, so a Quit reached again from inside the callback returns
        // early.
        hasDown = true;
        //委托通知外部任务的结束
        if (onFinish != null)
        {
            onFinish(_type);
        }
        //防止任务在剧情或战斗中时结束了陷阱还没生效或者时间结束了
        if (HKGuanQiaPlay.Instance.data == null || HKGuanQiaPlay.Instance.data.currentState != GuanQiaState.Procing)
        {
            return;
        }
        switch (_type)
        {
            case GQBranchTaskFinishType.NormalFinish:
                //触发完成时设置的陷阱
                if (myParam.FinishTrapId != -1)
                {
                    HKGuanQiaPlay.LordTrap(myParam.FinishTrapId);
                }
                break;
            case GQBranchTaskFinishType.TimeEnd:
                //触发超时设置的陷阱
                if (myParam.TimeEndTrapId != -1)
                {
                    HKGuanQiaPlay.LordTrap(myParam.TimeEndTrapId);
                }
                break;
        }
    }

    /// <summary>
    /// 初始化事件
    /// </summary>
    /// <param name="_finishCallBack"></param>
    public virtual void Init(Action<GQBranchTaskFinishType> _finishCallBack)
    {
        //子类重写该方法前应调用之
        onFinish = _finishCallBack;
    }

    public virtual void ToParam(string _param)
    {
        //子类重写该方法时应先调用该方法
        if (string.IsNullOrEmpty(_param))
        {
            HKDebug.Error("来源于关卡编辑的支线任务参数配置错误",HKDebug.LogLevel.HKDEBUG);
            return;
        }
        myParam = JsonMapper.ToObject<Param>(_param);
        // -1 means the task has no time limit. Any other value, including 0, makes it timed, with
        // the clock starting when the parameters are parsed.
        if (myParam.limitTime != -1)
        {
            isLimitTime = true;
            useTime = 0;
            //对于超时型任务计时起点应该从编辑器制作的陷阱生效时开始
            lasttime = Time.time;
        }
    }
    #endregion


    /// <summary>
    /// 支线任务事件唯一结束点
    /// </summary>
    private Action<GQBranchTaskFinishType> onFinish;

    /// <summary>
    /// 已经消耗的时间
    /// </summary>
    private float useTime;

    /// <summary>
    /// 上一次计算时间的Time.time
    /// </summary>
    private float lasttime;

    /// <summary>
    /// 是否受时间限制 
    /// </summary>
    public bool isLimitTime;

    /// <summary>
    /// Set by the first Quit; later Quit calls are ignored.
    /// </summary>
    private bool hasDown;
}
