/*
 * Runs a survival trigger on the board: four monsters spawn in front of the center point and
 * attack, and the player must outlast the timer without being hit three times. Enter registers a
 * heroHit listener that counts hits in HeroDead, bans the reborn window and schedules the spawns.
 * Process refreshes the countdown text, TimeEnd quits with success, and the third hit quits with
 * failure. Quit is guarded by _isProcess, so whichever ending comes first wins.
 */
using System.Collections.Generic;
using UnityEngine;

public class QRTrigger_SaveInWizard : QueRomitTriggerBase
{
    List<HKSpriteL> monsters = new List<HKSpriteL>();
    List<Vector3> poses = new List<Vector3>();
    HKHeroL hero;
    int injutedTimes;
    /// <summary>
    /// Remaining seconds as last shown, truncated to whole seconds; Process compares the live time
    /// against it to decide when to redraw.
    /// </summary>
    float lastTime;

    /// <summary>
    /// Camera values saved by ChangeCamera before it tweens, and restored when it is called with
    /// _isNear true.
    /// </summary>
    float oldDistance;
    float oldHeight;

    float oldCenterOffsetX;
    float oldCenterOffsetY;

    float oldTargetY;

    public override void ShowTaskInfo()
    {
        // The cast drops the fraction, so 9.7 remaining seconds shows as 9 and anything under one
        // second shows the time-up text.
        lastTime = (int)GetRemainderTime();

        string limitTime;
        if (lastTime <= 0)
        {
            limitTime = "时间到";
        }
        else
        {
            limitTime = data.des_i18n + NumColor + lastTime + "秒";
        }

        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().ChangeTaskInfo(QRColorName, limitTime);
    }

    void HeroDead()
    {
        HKDebug.Log("主角被攻击", "g");
        injutedTimes++;
        // Hits after the third are ignored, so the failure path cannot run twice.
        if (injutedTimes > 3)
            return;

        if (injutedTimes == 3)
        {
            HKMsgTipsTools.GetInstance().sendRoleMsg("你被击中了三次,任务失败！", false);
            Quit(false);
            // Health is refilled to hp_max two seconds after the failure, once Quit(false) has
            // already begun.
            HKToolsUtil.GetInstance().DelayExecute(2, () =>
            {
                hero.Data.hp = hero.Data.hp_max;
                HKToolsUtil.GetInstance().DelayExecute(1, () =>
                {
                    HKUIManager.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.RebornWindow);
                });
            });
        }
    }

    public override void Enter()
    {
        HKMsgTipsTools.GetInstance().sendRoleMsg(string.Format("在法师攻击下坚持{0}秒且不被击中3次", data.clean_time), false);
        hero = HKSpriteManager.GetInstance().Hero;
        if (hero == null)
        {
            Quit(false);
            return;
        }

        // HeroDead runs on each heroHit event, so it counts hits.
        HKEventController.GetInstance().AddGlobleEventListener<HKAttackParams>(QueRomitManager.GetInstance(), "heroHit", (_args) =>
        {
            HeroDead();
        });

        GameObject center = HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().GetCenterPoint();

        Vector3 centerPos = center.transform.position;

        poses.Clear();
        // Four spawn points in a row, 12 units along +z from the center, at x offsets of +8, -8,
        // +4 and -4.
        poses.Add(new Vector3(centerPos.x + 8, centerPos.y, centerPos.z + 12));
        poses.Add(new Vector3(centerPos.x - 8, centerPos.y, centerPos.z + 12));
        poses.Add(new Vector3(centerPos.x + 4, centerPos.y, centerPos.z + 12));
        poses.Add(new Vector3(centerPos.x - 4, centerPos.y, centerPos.z + 12));

        // The reborn window is banned while the challenge runs; the three-hit failure path and a
        // successful quit lift the ban.
        HKUIManager.GetInstance().AddBanWindow(HKUIDefine.WindowType.RebornWindow);

        HKToolsUtil.GetInstance().DelayExecute(1, () =>
        {
            for (int i = 0; i < poses.Count; i++)
            {
                // Monsters appear one second after Enter, face the center and get a new behavior
                // that is not started yet; each also gets the Banlock disable action.
                HKSpriteMonsterL monster = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(1165, poses[i], center.transform.localEulerAngles, -1);
                monster.RotateToTargetByPoint(centerPos);
                monster.Behavior = new HKAi_Behavior(monster);
                monsters.Add(monster);
                monster.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
            }

            HKToolsUtil.GetInstance().DelayExecute(4, () =>
            {
                for (int i = 0; i < monsters.Count; i++)
                {
                    var _i = i;
                    // Behaviors start four seconds after spawning, staggered by index, so the four
                    // monsters engage at 0, 1, 2 and 3 seconds. _i is a per-iteration copy so that
                    // each delayed call uses its own monster rather than the shared loop variable.
                    HKToolsUtil.GetInstance().DelayExecute(i, () =>
                    {
                        monsters[_i].Behavior.Enter();
                    });
                }
            });
        });

        // base.Enter runs last, after the listener, the ban and the spawn timers are in place.
        base.Enter();
    }

    public override void Process()
    {
        base.Process();

        if (_isProcess && lastTime > 0)
        {
            // Redraws only when the whole-second value changes, for example from 9.2 to 8.9 but
            // not from 9.8 to 9.2; once lastTime reaches 0, updates stop.
            if ((int)lastTime != (int)GetRemainderTime())
            {
                ShowTaskInfo();
            }
        }
    }

    public override void Quit(bool isOk)
    {
        // Returns at once when the trigger is no longer running, so a later call from TimeEnd or
        // the hit counter does nothing.
        if (!_isProcess)
            return;

        if (isOk)
            HKUIManager.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.RebornWindow);
        
        HKToolsUtil.GetInstance().DelayExecute(1, () =>
        {
            HKEventController.GetInstance().RemoveGlobleEventListener(HKSingletonMonoBehaviour<QueRomitManager>.GetInstance(), "heroHit");
        });

        foreach (HKSpriteL ksl in monsters)
        {
            ksl.Dead();
        }

        if (hero.Behavior.DeadActions.Contains(HeroDead))
        {
            hero.Behavior.DeadActions.Remove(HeroDead);
        }

        // _isProcess is cleared before the base quit, so Process and repeated Quit calls stop at
        // once while base.Quit waits two more seconds.
        _isProcess = false;
        HKToolsUtil.GetInstance().DelayExecute(2, () =>
        {
            base.Quit(isOk);
        });
    }

    public override void TimeEnd()
    {
        Quit(true);
    }

    /// <summary>
    /// 改变摄像机位置
    /// </summary>
    /// <param name="_isNear"></param>
    void ChangeCamera(bool _isNear = false)
    {
        // Without an argument it saves the current follow values and tweens them to fixed values
        // over a duration of 1. With _isNear true it tweens back to the saved values, which stay 0
        // unless an earlier call saved them.
        HKSmoothFollow smooth = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
        if (smooth != null)
        {
            if (!_isNear)
            {
                oldDistance = smooth.distance;
                oldHeight = smooth.height;

                oldCenterOffsetX = smooth.centerOffsetX;
                oldCenterOffsetY = smooth.centerOffsetY;

                oldTargetY = smooth.targetY;

                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(smooth.distance, 25.52f, 1, (_currentValue) =>
                {
                    smooth.distance = _currentValue;
                });

                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(smooth.height, 4.1f, 1, (_currentValue) =>
                {
                    smooth.height = _currentValue;
                });

                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(smooth.centerOffsetX, 0.15f, 1, (_currentValue) =>
                {
                    smooth.centerOffsetX = _currentValue;
                });

                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(smooth.centerOffsetY, 2.5f, 1, (_currentValue) =>
                {
                    smooth.centerOffsetY = _currentValue;
                });

                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(smooth.targetY, 0.7f, 1, (_currentValue) =>
                {
                    smooth.targetY = _currentValue;
                });
            }
            else
            {
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(smooth.distance, oldDistance, 1, (_currentValue) =>
                {
                    smooth.distance = _currentValue;
                });

                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(smooth.height, oldHeight, 1, (_currentValue) =>
                {
                    smooth.height = _currentValue;
                });

                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(smooth.centerOffsetX, oldCenterOffsetX, 1, (_currentValue) =>
                {
                    smooth.centerOffsetX = _currentValue;
                });

                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(smooth.centerOffsetY, oldCenterOffsetY, 1, (_currentValue) =>
                {
                    smooth.centerOffsetY = _currentValue;
                });

                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(smooth.targetY, oldTargetY, 1, (_currentValue) =>
                {
                    smooth.targetY = _currentValue;
                });
            }
        }
    }
}
