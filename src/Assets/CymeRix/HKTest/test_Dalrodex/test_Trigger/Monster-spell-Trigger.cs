/*
 * Trigger actions for ending a level, driving traps and playing a hero animation, each run from an
 * Executed(target, callback) override that reads its settings from the string list Params; none of
 * these Executed bodies call the callback. Trigger_E_TongGuan kills the remaining enemies, idles
 * the hero's mercenaries, moves the level to GuanQiaState.Finish and bans the pause window, then
 * runs a three-second vp_Timer countdown that ends in ExecuteTongGuan, which HKHeroInfoWindow can
 * reach early through StopCountDown. The trap triggers find traps through HKGuanQiaPlay, by
 * numeric id for messages and by group name and index for animations.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

// 通关
public class Trigger_E_TongGuan : NewTriggerBase
{
    /// <summary>
    /// Countdown state shared by Executed, the timer ticks and StopCountDown: -1 means no countdown
    /// is running, 3 starts one, each tick lowers it by one, and reaching 0 leads to the leave.
    /// </summary>
    public int CountDownTime = -1;
    private string Name = "通关";

    public Trigger_E_TongGuan()
    {
    }

    public override string GetName()
    {
        return this.Name;
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        // Nothing happens without level data, while IsCanPass is false, or once the state is
        // already Finish, so firing this trigger again after the level has ended does not repeat
        // the ending.
        if (HKGuanQiaPlay.Instance.data != null)
        {
            if (!HKGuanQiaPlay.Instance.data.IsCanPass)
            {
                return;
            }
            if (HKGuanQiaPlay.Instance.data.currentState == GuanQiaState.Finish)
            {
                return;
            }
            // Only exact HKSpriteMonsterL instances with Enemy power are killed; subclasses and the
            // triggering object itself are skipped.
            foreach (HKSpriteMonsterL monster in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().monsters.Values)
            {
                if ((monster != null) && (monster.GetType() == typeof(HKSpriteMonsterL)))
                {
                    if (monster.gameObject == target)
                    {
                        continue;
                    }
                    if ((monster.gameObject != null) && (monster.power == HKSpriteDefine.HKSpritePower.Enemy))
                    {
                        // Only living monsters are killed: hp is forced to 0 before Dead() runs,
                        // and a monster already at 0 hp is not killed a second time.
                        if (monster.Data.hp > 0)
                        {
                            monster.Data.hp = 0;
                            monster.Dead();
                        }
                    }
                }
            }

            HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
            
            hero.ResumeHuman();
            // The hero returns to human form and holds the SpellStart_WuDi disable action through
            // the countdown; ExecuteTongGuan removes it again.
            hero.AddDisableAction(HKSpriteStateDisableActionDefine.SpellStart_WuDi);

            // Every mercenary's AI is switched off and set to Idle, so none keeps acting after the
            // level is finished.
            foreach (KeyValuePair<string, HKMercenL> pair in hero.mercenLs)
            {
                pair.Value.Behavior.Enable = false;
                pair.Value.Idle();
            }
            HKGuanQiaPlay.Instance.ToState(GuanQiaState.Finish);
            HKGuanQiaPlay.Instance.data.isPassCensorship = 1;
            // The pause window is closed and then put on the ban list so it cannot be opened
            // again.
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.PauseWindow, true);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.PauseWindow);

            // Trace: with 3 the first call only schedules a tick; ticks at about 1, 2 and 3
            // seconds show 3, 2 and 1 and lower the value to 0, and the call after the last tick
            // runs ExecuteTongGuan.
            CountDownTime = 3;
            ShowGradeCountDown();
            // StopCountDown is handed to HKHeroInfoWindow so the wait can be skipped;
            // ExecuteTongGuan clears this delegate, so the window can cause the leave only once.
            HKHeroInfoWindow.OnStopShowGradeWinCountTime = new HKHeroInfoWindow.OnStopShowGradeWinCountTimeDelegate(StopCountDown);
        }
    }

    /// <summary>
    /// Schedules one tick per second by calling itself from inside the vp_Timer callback;
    /// CountDownTime at each call decides whether to stop (below 0), leave (0) or wait another
    /// second.
    /// </summary>
    public void ShowGradeCountDown()
    {
        if (CountDownTime < 0)
        {
            return;
        }

        if (CountDownTime == 0)
        {
            ExecuteTongGuan();
            return;
        }

        vp_Timer.In(1f, () =>
        {
            // A tick arriving after StopCountDown set -1 stops here without rescheduling, so
            // ExecuteTongGuan does not run a second time.
            if (CountDownTime < 1)
            {
                return;
            }
            if (HKGuanQiaPlay.Instance.data != null)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("还有[77e8ef]{0}[-]秒进入通关结算", CountDownTime), true);
            }
            CountDownTime--;
            ShowGradeCountDown();
        });
    }
    /// <summary>
    /// -1 is set before leaving so any pending tick drops out at its guard.
    /// </summary>
    public void StopCountDown()
    {
        CountDownTime = -1;
        ExecuteTongGuan();
    }

    public void ExecuteTongGuan()
    {
        HKHeroInfoWindow.OnStopShowGradeWinCountTime = null;
        if (HKGuanQiaPlay.Instance.data != null)
        {
            HKDebug.Log("通关了，我操小鲜肉！", "g");
            HKGuanQiaPlay.Instance.ApplayLeaveGuanQia();
        }
        // The disable action is removed even when level data is gone and no leave request was
        // sent.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RemoveDisableAction(HKSpriteStateDisableActionDefine.SpellStart_WuDi);
    }
}

public class Trigger_E_TrapMessage : NewTriggerBase
{
    private string Name = "给机关发送消息";

    public Trigger_E_TrapMessage()
    {
    }

    public override string GetName()
    {
        return this.Name;
    }

    /// <summary>
    /// Params[0] is a trap id read with int.Parse, which throws on a non-number; Params[1] is the
    /// message, and an empty message does nothing.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        if (string.IsNullOrEmpty(base.Params[1]))
        {
            return;
        }
        List<HKTrapBase> traps = HKGuanQiaPlay.GetTrap(int.Parse(base.Params[0]));
        if ((traps == null) || (traps.Count == 0))
        {
            HKDebug.LogBlue("找不到机关:" + base.Params[0], "iphone6");
        }
        else
        {
            HKDebug.LogBlue(traps[0] + "发送信息 :" + base.Params[1], "iphone6");
            if (traps != null)
            {
                // PlayTrap, StopTrap and InitTrap call the HKTrapBase methods directly and return;
                // any other text falls through to SendMessage below, where DontRequireReceiver
                // lets traps without a matching method ignore it.
                switch (base.Params[1])
                {
                    case "PlayTrap":
                        foreach (HKTrapBase trap in traps)
                        {
                            if (trap != null)
                            {
                                trap.GetComponent<HKTrapBase>().PlayTrap();
                            }
                        }
                        return;

                    case "StopTrap":
                        foreach (HKTrapBase trap in traps)
                        {
                            if (trap != null)
                            {
                                trap.GetComponent<HKTrapBase>().StopTrap();
                            }
                        }
                        return;

                    case "InitTrap":
                        foreach (HKTrapBase trap in traps)
                        {
                            if (trap != null)
                            {
                                trap.GetComponent<HKTrapBase>().InitTrap();
                            }
                        }
                        return;
                }
                foreach (HKTrapBase trap in traps)
                {
                    if ((trap != null) && (trap.gameObject != null))
                    {
                        trap.gameObject.SendMessage(base.Params[1], SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }
}
public class Trigger_E_TrapPlayAnimation : NewTriggerBase
{
    private string Name = "播放注册机关的动画";

    public Trigger_E_TrapPlayAnimation()
    {
    }



    public override string GetName()
    {
        return this.Name;
    }

    /// <summary>
    /// Params layout: [0] true for a whole group or false for one trap, [1] group name, [2] index
    /// within the group (single mode only), [3] Animator state to play, [4] optional sound played
    /// at the animator's transform.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
		if (HKGuanQiaPlay.Instance == null)
		{
			HKDebug.LogOrange("关卡还没有被加载，奇怪的bug");
			return;
		}

		// bool.Parse accepts only true or false, in any letter case, and throws on anything else.
		bool multtraps = bool.Parse (Params[0]);
		if (multtraps)
		{
			List<HKTrapItem> lst = HKGuanQiaPlay.Instance.GetTrap(Params[1]);
			// An empty group is only logged and the loop then does nothing; a group member without
			// an Animator is logged and skipped, whereas single mode returns on either failure.
			if (lst.Count==0)
			{
				HKDebug.LogOrange("没有找到机关组："+Params[1]);
			}
			
			foreach(HKTrapItem trap in lst)
			{
				Animator animator = trap.GetComponent<Animator>();
				if (animator!=null)
				{
					animator.Play(Params[3]);
					if (!string.IsNullOrEmpty(Params[4]))
					{
						HKAudio.Play(Params[4],animator.transform);
					}

				}
				else
				{
					HKDebug.LogOrange("没找到组件");
				}
			}
		}
		else
		{
			HKTrapItem trap = HKGuanQiaPlay.Instance.GetTrap(Params[1],int.Parse(Params[2]));
			if (trap==null)
			{
				HKDebug.LogOrange("没有找到机关："+Params[1]+"的"+Params[2]);
				return;
			}
			Animator animator = trap.GetComponent<Animator>();
			if (animator==null)
			{
				HKDebug.LogOrange("没有找到动画组件");
				return;
				
			}
			animator.Play(Params[3]);
			if (!string.IsNullOrEmpty(Params[4]))
			{
				HKAudio.Play(Params[4],animator.transform);
			}


		}

    }
}
namespace Assets.CymeRix.HKTest.test_Dalrodex.test_Trigger
{
    public class Trigger_E_heroPlayAnimation : NewTriggerBase
    {
        private string Name = "播放英雄动画";

        public Trigger_E_heroPlayAnimation()
        {
        }

        public override string GetName()
        {
            return this.Name;
        }

        /// <summary>
        /// Plays the hero action named in Params[0], passing Params[2] parsed as a float; with no
        /// hero nothing happens.
        /// </summary>
        public override void Executed(GameObject target, Action<bool> callback)
        {
            HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
            if (hero != null)
            {
                hero.ActionPlayAction.PlayActionByName(Params[0], float.Parse(Params[2]));
            }
        }
    }
}
