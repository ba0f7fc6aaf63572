/*
 * Runs a kill challenge: ParseParam reads the monsters to spawn and the IDs whose deaths count,
 * and Enter spawns them at distinct random trap positions with stats scaled to the hero and hooks
 * both their deaths and the hero's death. Each counted death removes one ID from needClear and
 * refreshes the progress text. Process quits as completed once that list is empty. Hero death or
 * timeout quits as failed. Quit kills every monster the sprite manager holds, unhooks the hero
 * handler and refills the hero's hp.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 杀怪
/// </summary>
public class QRTrigger_ClearMonster : QueRomitTriggerBase
{
    //怪物ID
    private List<int> addMonster = new List<int>();
    /// <summary>
    /// addMonster holds the IDs to spawn, one per trap position; needClear holds the IDs still to
    /// kill and loses one entry per matching death, so a duplicated ID needs as many kills as it
    /// has entries.
    /// </summary>
    private List<int> needClear = new List<int>();

    /// <summary>
    /// Count of needClear taken right after parsing, used as the denominator of the progress text.
    /// </summary>
    float maxMonsters;

    public QRTrigger_ClearMonster() : base() { }
    public override void ShowTaskInfo()
    {
        // Progress is kills made over kills needed: with three IDs to clear and one already
        // removed, it shows 1/3 after the localized description.
        string lastStr = data.des_i18n +  "[2FDCD6]"+ (maxMonsters - needClear.Count) + "/" + maxMonsters;
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().ChangeTaskInfo(QRColorName,lastStr);
    }

    /// <summary>
    /// Expects logic_value as two parts split by '#': spawn IDs, then IDs to clear, each a single
    /// integer or integers joined by '|', such as "101|102#101". An empty part, a part count other
    /// than two, or any token that is not an integer makes parsing fail.
    /// </summary>
    public override bool ParseParam()
    {
        if (data == null)
        {
            return false;
        }
        string[] list = data.logic_value.Split('#');
        if (list.Length != 2)
            return false;
        if (string.IsNullOrEmpty(list[0]))
        {
            return false;
        }else
        {
            // A single ID replaces the list; several IDs are appended one by one.
            if (!list[0].Contains("|"))
            {
                int _ID = -1;
                if (int.TryParse(list[0],out _ID))
                {
                    addMonster = new List<int>();
                    addMonster.Add(_ID);
                }else
                {
                    return false;
                }
            }else
            {
                string[] listStr = list[0].Split('|');
                if (listStr.Length < 1)
                {
                    return false;
                }
                foreach (var item in listStr)
                {
                    int _ID = -1;
                    if (int.TryParse(item, out _ID))
                    {
                        if (addMonster == null)
                        {
                            addMonster = new List<int>();
                        }
                        addMonster.Add(_ID);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        // The clear list follows the same rules as the spawn list.
        if (string.IsNullOrEmpty(list[1]))
        {
            return false;
        }else
        {
            if (!list[1].Contains("|"))
            {
                int _ID = -1;
                if (int.TryParse(list[1], out _ID))
                {
                    needClear = new List<int>();
                    needClear.Add(_ID);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                string[] listStr = list[1].Split('|');
                if (listStr.Length < 1)
                {
                    return false;
                }
                foreach (var item in listStr)
                {
                    int _ID = -1;
                    if (int.TryParse(item, out _ID))
                    {
                        if (needClear == null)
                        {
                            needClear = new List<int>();
                        }
                        needClear.Add(_ID);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        // Taken after parsing and before any death, so it keeps the full target while needClear
        // shrinks.
        maxMonsters = needClear.Count;

        return base.ParseParam();
    }

    /// <summary>
    /// Hero death handler added in Enter: quits as failed, then after two seconds revives the hero
    /// at full hp and lifts the reborn-window ban.
    /// </summary>
    void DeadAction()
    {
        Quit(false);
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2, () =>
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SpriteRevive();
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp_max;
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.RebornWindow);
        });

        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("你已死亡,挑战失败");
    }
    
    public override void Enter()
    {
        // Banned for the challenge; in this class only DeadAction's delayed revive lifts it.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.RebornWindow);

        List<Vector3> _monsterPos = new List<Vector3>();
        for (int i = 0; i < addMonster.Count; i++)
        {
            // Random.Range with int arguments returns 0 to 19; a position already taken makes i
            // step back so the draw repeats, leaving one distinct position per spawn ID.
            QueRomitTrap _trap = HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().GetTrap(UnityEngine.Random.Range(0,20));
            if (_monsterPos.Contains(_trap.transform.position))
            {
                i--;
            }else
            {
                _monsterPos.Add(_trap.transform.position);
            }
        }

        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        // Added as a method group, so Quit can find and remove it with Contains and Remove, since
        // delegates with the same target and method compare equal.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Behavior.DeadActions.Add(DeadAction);
        hero.Behavior.Enable = true;
        // _index pairs each position with the spawn ID at the same place in addMonster and
        // advances only after a successful spawn.
        int _index = 0;
        object[] objs = new object[2];
        foreach (var pos in _monsterPos)
        {
            // Raised 0.3 so the monster is placed slightly above the trap.
            Vector3 _pos = pos;
            _pos.y += 0.3f;
            HKSpriteMonsterL monster = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance()
                .AddMonsterEnterMap(addMonster[_index], _pos, Vector3.zero, -1,true);

            if (monster == null)
            {
                HKDebug.Error("找不到怪物："+ addMonster[_index]);
            }
            else
            {
                monster.Data.hp = monster.Data.hp_max;
                monster.power = HKSpriteDefine.HKSpritePower.Enemy;
                monster.Behavior = new HKAi_Behavior(monster);
                // The AI starts one second after spawning rather than at once.
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1, () => {
                    monster.Behavior.Enter();
                });

                //雷达箭头
                objs[0] = monster;
                objs[1] = HKUIZoneGuideWindow.RadarArrowType.Monster;
                HKEventSystem.getInstance().broadcastEvent(1126, objs);

                // With growth data for this monster ID, each stat is hero level times the growth
                // value, truncated to int: at level 10 with add_maxhp 150.5, hp and hp_max become
                // 1505.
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
                    // Without growth data, stats come from the hero: hp twice the hero's hp_max,
                    // attack 1.5 times, defence half; the crit fields keep their spawned values.
                    HKDebug.Error("没有怪物:" + monster.Data.id + "的成长属性.使用模拟数据.");
                    monster.Data.hp = (ObscuredInt)(hero.Data.hp_max * 2);
                    monster.Data.hp_max = (ObscuredInt)(hero.Data.hp_max * 2  );
                    monster.Data.attack = (ObscuredInt)(hero.Data.attack * 1.5f );
                    monster.Data.defence = (ObscuredInt) (hero.Data.defence / 2   );
                }
                monster.Data.level = hero.Data.level;
                // Each death of a spawned monster removes one matching entry from needClear, if
                // present, and refreshes progress; Process sees the emptied list on a later frame.
                monster.Behavior.DeadActions.Add(() =>
                {
                    HKDebug.Log("怪物死亡移除");
                    if (needClear.Contains(monster.Data.id))
                    {
                        needClear.Remove(monster.Data.id);
                    }

                    ShowTaskInfo();
                });
                _index++;
            }
        }

        // The progress text refreshes 0.1 seconds after the spawns.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.1f, () =>
        {
            ShowTaskInfo();
        });
        // base.Enter sets _isProcess, which lets Update call Process and check the time limit.
        base.Enter();
    }

    public override void Process()
    {
        // Once every ID to clear has died, the challenge completes; Quit clears _isProcess, so
        // later Updates return early.
        if (needClear.Count == 0)
        {
            HKDebug.LogBlue("怪物被清除了");
            //任务完成；
            Quit(true);
        }

        base.Process();
    }

    public override void TimeEnd()
    {
        base.TimeEnd();
        // A timeout counts as failure after base.TimeEnd has stopped processing.
        Quit(false);
    }

    /// <summary>
    /// Shared cleanup for success, hero death and timeout.
    /// </summary>
    public override void Quit(bool isOk)
    {
        // 清除
        Dictionary<string, HKSpriteMonsterL> cuts = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().monsters;
        // Kills every non-null monster in the sprite manager, not only the ones this trigger
        // spawned.
        foreach (var monster in cuts.Values)
        {
            if (monster != null)
            {
                monster.Dead();
            }
        }
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        // Unhooks the hero death handler so later hero deaths no longer run DeadAction.
        if (hero.Behavior.DeadActions.Contains(DeadAction))
        {
            hero.Behavior.DeadActions.Remove(DeadAction);
        }
        // Hero hp is refilled on every exit path.
        hero.Data.hp = hero.Data.hp_max;
        base.Quit(isOk);
    }
}
