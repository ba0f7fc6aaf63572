/*
 * Sets Unity's global time scale from the first parameter. A speed below 1 also pauses the level
 * and remembers the state it had before. A speed of 1 or more returns the level to that remembered
 * state.
 */
using System;
using UnityEngine;

namespace Assets.CymeRix.HKTest.test_Dalrodex.test_Trigger
{
// 修改时间缩放
public class Trigger_T_SetTimeScale : NewTriggerBase
{
    private string Name= "改变游戏全局速度";
    public Trigger_T_SetTimeScale()
    {
    }
	/// <summary>
	/// This field is static, so every instance shares it. A second pause while already paused keeps
	/// the state from before the first pause.
	/// </summary>
	static GuanQiaState LastState = GuanQiaState.Procing;
    public override string GetName()
    {
        return Name;
    }
    public override void Executed(GameObject target, Action<bool> callback)
    {
		float Speed = float.Parse(Params[0]);
		//暂停
		if (Speed < 1)
		{
			if (HKGuanQiaPlay.Instance.data.currentState != GuanQiaState.Paurse)
				LastState = HKGuanQiaPlay.Instance.data.currentState;
			HKGuanQiaPlay.Instance.ToState(GuanQiaState.Paurse);
		}
		else
		{
			HKGuanQiaPlay.Instance.ToState(LastState);
		}

		Time.timeScale = Speed;
        base.Executed(target, callback);
    }
}
}
