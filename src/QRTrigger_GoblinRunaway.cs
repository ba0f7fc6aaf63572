/*
 * Runs a timed hunt: ParseParam reads a monster ID and a count, and Enter spawns that many copies
 * at distinct random trap positions with stats scaled to the hero and a goblin AI node. Each kill
 * lowers the count and refreshes the text. The trigger completes when the count reaches zero and
 * fails on timeout. Process refreshes the countdown once per whole second. Quit kills the
 * remaining living monsters after clearing their death callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class QRTrigger_GoblinRunaway :QueRomitTriggerBase
{

    int MonsterId;
    int MonsterNum;

    /// <summary>
    /// Whole seconds left as last shown; ShowTaskInfo sets it and Process compares against it.
    /// </summary>
    float lastTime;
    public override void ShowTaskInfo()
    {
        // Remaining time is truncated: 12.7 seconds shows as 12, and 0 shows the time-up text.
        lastTime = (int)GetRemainderTime();
        string leftStr;
        if (lastTime<=0)
        {
            leftStr = "时间到";
        }else
        {
            leftStr = data.des_i18n +  NumColor + lastTime + "秒";
        }
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().ChangeTaskInfo(QRColorName, leftStr);
    }
    public override void Process()
    {
        base.Process();
        // Refreshes only when the whole-second value changes, for example shown 12 and now 11.9
        // remaining; refreshing stops once 0 has been shown or processing ends.
        if (_isProcess && lastTime >0 && (int)lastTime !=  (int)GetRemainderTime())
        {
            ShowTaskInfo();
        }
    }
    public override bool ParseParam()
    {
        if (data == null)
        {
            return false;
        }
        // logic_value must be "monsterId|count", such as "3001|4"; any other shape fails parsing.
        string[] list = data.logic_value.Split('|');
        if (list.Length != 2)
            return false;
        if (string.IsNullOrEmpty(list[0]))
        {
            return false;
        }else
        {
            if (!int.TryParse(list[0], out MonsterId))
            {
                return false;
            }
        }
        if (!int.TryParse(list[1], out MonsterNum))
        {
            return false;
        }
        return base.ParseParam();
    }


    /// <summary>
    /// Called from each spawned monster's death callback; the trigger completes on the kill that
    /// brings the count to exactly zero.
    /// </summary>
    void GoblinDeadAction()
    {
        MonsterNum--;
        if (MonsterNum == 0)
        {
            Quit(true);
        }
    }
    
    public override void Enter()
    {
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;

        List<Vector3> _monsterPos = new List<Vector3>();
        // Draws random traps from 0 to 19, stepping i back on a repeated position, until there is
        // one distinct position per monster.
        for (int i = 0; i < MonsterNum; i++)
        {
            QueRomitTrap _trap = HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().GetTrap(UnityEngine.Random.Range(0,20));
            if (_monsterPos.Contains(_trap.transform.position))
            {
                i--;
            }
            else
            {
                _monsterPos.Add(_trap.transform.position);
            }
        }

        foreach (var pos in _monsterPos)
        {
            Vector3 _pos = pos;
            _pos.y += 0.3f;
            HKSpriteMonsterL monster = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance()
                .AddMonsterEnterMap(MonsterId, _pos, Vector3.zero, -1, true);

            if (monster == null)
            {
                HKDebug.Error("找不到怪物：" + MonsterId);
            }
            else
            {
                monster.Data.hp = monster.Data.hp_max;
                monster.power = HKSpriteDefine.HKSpritePower.Enemy;
                monster.Behavior = new HKAi_Behavior(monster);
                // One second after spawning, the AI starts and its sub-nodes are replaced by the
                // goblin node.
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1, () => {
                    monster.Behavior.Enter();
                    monster.Behavior.RemoveAllSubNodes();
                    monster.Behavior.AddSubNode(new HKAi_Monster_QRGoblin(monster));
                });
                // Stats scale as in the kill challenge: hero level times the growth value,
                // truncated, or hero-derived values when no growth data exists.
                HKRoomMonsterUpModel _up = HKSingletonMonoBehaviour<HKRoomMonsterUpManager>.GetInstance().GetRoomMonsterDataByMonsterId(monster.Data.id);
                if (_up != null)
                {
                    monster.Data.hp = (ObscuredInt)(int)(hero.Data.level * _up.add_maxhp);
                    monster.Data.hp_max = (ObscuredInt)(int)(hero.Data.level * _up.add_maxhp);
                    monster.Data.attack = (ObscuredInt)(int)(hero.Data.level * _up.add_attack);
                    monster.Data.defence = (ObscuredInt)(int)(hero.Data.level * _up.add_defense);
                    monster.Data.critical = (ObscuredInt)(int)(hero.Data.level * _up.add_crit);
                    monster.Data.critical_multiple = (ObscuredFloat)(int)(hero.Data.level * _up.add_crit_magnification);
                    monster.Data.critical_break = (ObscuredInt)(int)(hero.Data.level * _up.add_crit_resistance);
                    monster.Data.critical_break_multiple = (ObscuredFloat)(int)(hero.Data.level * _up.add_crit_magnification_reduction);
                }
                else
                {
                    HKDebug.Error("没有怪物:" + monster.Data.id + "的成长属性.使用模拟数据.");
                    monster.Data.hp = (ObscuredInt) (hero.Data.hp_max * 2);
                    monster.Data.hp_max = (ObscuredInt)(hero.Data.hp_max * 2);
                    monster.Data.attack = (ObscuredInt) (hero.Data.attack* 1.5f);
                    monster.Data.defence = (ObscuredInt) (hero.Data.defence/2);
                }
                monster.Data.level = hero.Data.level;
                // Each death counts down and refreshes the countdown text.
                monster.Behavior.DeadActions.Add(() =>
                {
                    GoblinDeadAction();
                    ShowTaskInfo();
                });
            }
        }
        // Starts processing so that Update drives Process and the time limit.
        base.Enter();
    }

    public override void TimeEnd()
    {
        base.TimeEnd();
        // A timeout fails the hunt.
        Quit(false);
    }

    public override void Quit(bool isOk)
    {
        // 清除
        Dictionary<string, HKSpriteMonsterL> cuts = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().monsters;
        foreach (var monster in cuts.Values)
        {
            // Only living monsters are killed, and their death callbacks are cleared first so the
            // kill counting added in Enter does not run for this cleanup.
            if (monster != null&& !monster.IsDead())
            {
                monster.Behavior.DeadActions.Clear();
                monster.Dead();
            }
        }
        base.Quit(isOk);
    }
}
