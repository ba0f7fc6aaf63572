/*
 * Tracks a list of events for one animator state, each meant to fire once. AddStateEvent registers
 * the events. ReceiverAnimatorEvent marks events whose normalized time has passed, and
 * ReceiverAnimatorTransitionEvent marks a transition event by its type. ResetAllState rearms every
 * event. The isDone flags are the shared state, so an event fires once between resets, however
 * many frames or loops pass.
 */
using System.Collections.Generic;

public class HKActionStates
{
    public string animatorStateName;

    public List<HKAnimatorEvent> states = new List<HKAnimatorEvent>();

    public HKActionStates(string _stateName)
    {
        animatorStateName = _stateName;
    }

    /// <summary>
    /// 设置动画状态回调
    /// </summary>
    /// <param name="_normalTime"></param>
    /// <param name="_event"></param>
    public void ReceiverAnimatorTransitionEvent(float _normalTime, AnimatorEvent _event)
    {
        // The lookup is by event type only, so a type that was never registered makes this call do
        // nothing.
        HKAnimatorEvent _animatorEvent = IsHaveState(_event);
        if (_animatorEvent != null)
        {
            HKDebug.Log("ReceiverAnimatorTransitionEvent = " + _animatorEvent.eventType);
            _animatorEvent.isDone = true;
        }
    }

    /// <summary>
    /// 用来监听动画播放回调 , On的出发是从更上层触发
    /// </summary>
    /// <param name="_normlaTime"></param>
    public HKAnimatorEvent ReceiverAnimatorEvent(float _normlaTime)
    {
        for (int i = 0; i < states.Count; i++)
        {
            HKAnimatorEvent _state = states[i];
            if (null == _state)
            {
                continue;
            }
            if (_state.isDone)
            {
                continue;
            }
            // The comparison is strict and uses the raw normalized time, which keeps growing past
            // 1 on loops, so each event passes once per reset. Events are visited in list order,
            // and the return below leaves any entries after a Start for the next call.
            if (_normlaTime > _state.eventTime)
            {
                HKDebug.Log("animator name = " + animatorStateName + "    state = " + _state.eventType + "         _normalTime = " + _normlaTime);
                _state.isDone = true;
                if (_state.eventType == AnimatorEvent.Start)
                {
                    return _state;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 添加一个动画状态监听
    /// </summary>
    /// <param name="_stateEventName">动画事件类型 On 一般默认指的是动画播放; Transition_In/out 也是某个动画开始或者结束</param>
    /// <param name="_time">动画时间0-1,直接使用动画播放的进度,如果超过999999表示最大时间,为0表示初始化,transition不需要（会自动获取）</param>
    /// <param name="_transition"></param>
    public void AddStateEvent(AnimatorEvent _stateEventName, float _time, bool _transition = false)
    {
        // Only one event per type is kept. A second registration is logged and ignored, so the
        // first time given wins.
        if (IsHaveState(_stateEventName) != null)
        {
            HKDebug.Log("包含重复的状态监听");
            return;
        }
        if (_stateEventName == AnimatorEvent.Start)
        {
            _time = 0;
        }
        states.Add(new HKAnimatorEvent
        {
            eventType = _stateEventName,
            eventTime = _time,
            isTransitionEvent = _transition
        });
    }

    private HKAnimatorEvent IsHaveState(AnimatorEvent _animatorEvent)
    {
        if (states.Count <= 0)
        {
            return null;
        }
        for (int i = 0; i < states.Count; i++)
        {
            HKAnimatorEvent _tmp = states[i];
            if (_tmp.eventType == _animatorEvent)
            {
                return _tmp;
            }
        }
        return null;
    }

    /// <summary>
    /// 重置动画状态监听
    /// </summary>
    public void ResetAllState()
    {
        // Clears every fired flag so the events can fire again, for example before the state is
        // replayed.
        for (int i = 0; i < states.Count; i++)
        {
            HKAnimatorEvent _state = states[i];
            _state.isDone = false;
        }
    }
}
