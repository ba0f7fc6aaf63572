using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 需要提醒的功能
/// </summary>
public class HKRemindManage : HKSingletonMonoBehaviour<HKRemindManage>
{
    /// <summary>
    /// Holds messages queued outside the main city; ExecutiveRemind runs them and then clears the
    /// list.
    /// </summary>
    private List<Action> FunctionAction = new List<Action>();

    private bool remindGuildFirst;

    public HKRemindManage()
    {
        
    }
    //---------佣兵招募--
    /// <summary>
    /// 可以免费招募提示
    /// </summary>
    /// <param name="_currValue">Current value.</param>
    /// <param name="_newValue">New value.</param>
    public void RemindMercenRecruit(int _currValue, int _newValue)
    {
        // Nothing is sent while the JiTan module is closed, and both value arguments go unused.
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.JiTan))
        {
            return;
        }

        //是否可以进行免费招募
        if (HKSingletonMonoBehaviour<HKMercenRecruitManager>.GetInstance().VerifyRecruitTips())
        {
            SendMess("您还有免费招募次数！");
        }
    }
    //-------------公会--------
    /// <summary>
    /// 提醒领取公会战备--
    /// </summary>
    /// <param name="_value">Value.初始为-1</param>
    public void RemindGuildOfflineRewards(int _value)
    {
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Group))
        {
            return;
        }
        //过滤掉初始化刷新数据
        if (!remindGuildFirst)
        {
            remindGuildFirst = true;
            return;
        }

        // The flag is set on the first call after the module opens, which returns without sending.
        // Every later call goes on to the reward check.

        // The message is sent only when _value is at least guildLineRewardNum.
        if (_value < HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildLineRewardNum)
        {
            return;
        }
        SendMess("新的一批战备物资已送达公会");
    }

    private void SendMess(string str)
    {
        // In the main city scene the message is shown at once. In any other scene it is queued as
        // a closure over str.
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_MainCity")
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(str);
        }
        else
        {
            FunctionAction.Add(() =>
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(str);
            });
        }
    }

    public void ExecutiveRemind()
    {
        // The count is read once, so actions queued while the loop runs are not run, and the Clear
        // below drops them.
        for (int i = 0, j = FunctionAction.Count; i < j; i++)
        {
            if (FunctionAction[i] != null)
            {
                FunctionAction[i]();
            }
        }
        FunctionAction.Clear();
    }
}
