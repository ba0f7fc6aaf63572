/*
 * Dungeon triggers. Trigger_M_AddMercenQun builds a monster-group GameObject from the level
 * config, fills it from the room data held by HKDungeonNetData, and reports mercenary deaths or an
 * empty room back to it. Trigger_M_MercenClearance counts down five seconds, then asks
 * HKDungeonNetData for the award before handing over to the base Executed.
 * Trigger_M_MercenQunClear only checks that its target carries HKMonsterQunPlay before making the
 * same base call.
 */
using System;
using UnityEngine;

/// <summary>
/// 怪物触发
/// </summary>
[Serializable]
public class Trigger_M_AddMercenQun : NewTriggerBase
{
    public Trigger_M_AddMercenQun()
    {
    }

    public override string GetName()
    {
        return "添加地牢里的佣兵群";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        int monsterqunId = -1;
        // Params[0] holds the group id; a non-number and an explicit -1 both stop the trigger with
        // an error.
        bool isSuccessTranslate = int.TryParse(Params[0], out monsterqunId);
        if (!isSuccessTranslate)
        {
            HKDebug.Error("添加佣兵群ID错误。联系Sam");
            return;
        }
        if (monsterqunId == -1)
        {
            HKDebug.Error("添加佣兵群ID没有设置，在 " + target.name);
            return;
        }
        if (HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().config == null)
        {
            return;
        }

        // The group config is looked up by the parsed id, and its object is placed under the
        // HKGuanQiaPlay object at the position parsed from QunPotin.
        MonsterQunConfig MonsterQun = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().config.MonsterQuns[monsterqunId];
        GameObject monsterQunObject = new GameObject();
        monsterQunObject.name = MonsterQun.Name + "_" + MonsterQun.ID;
        monsterQunObject.transform.parent = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().transform;
        monsterQunObject.transform.position = HKTranslateTools.StringToVector3(MonsterQun.QunPotin);

        HKMonsterQunPlay new_qun = monsterQunObject.AddComponent<HKMonsterQunPlay>();
        new_qun.Config = MonsterQun;
        // The group's configured triggers become TriggerItems on new_qun only after a 2 second
        // delay, so during that time the group has none.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2f, () =>
        {
            foreach (var trigger in new_qun.Config.QunTriggers)
            {
                new_qun.Triggers.Add(new TriggerItem(trigger));
            }
        });
        //生成怪物

        bool isAddMonster = false;
        int roomId = MonsterQun.ID;
        // Room data is keyed by the group ID plus one: a group with ID 4 reads room 5, and
        // DefeatEmptyRoom below also receives 5, while the log prints 4.
        var monsters = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonAttackData.m_dungeonModelData.GetRoomModelBaseDataDic(roomId + 1);
        if (monsters != null)
        {
            foreach (HKDungeonModelBaseData data in monsters.Values)
            {
                HKMercenL tempMercenL = null;
                // Entries with mercenary data spawn a fighter; the rest become coin boxes or
                // traps, which never set isAddMonster, so a room holding only those still counts
                // as empty.
                if (data.m_mercenBaseData != null)
                {
                    tempMercenL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMercenEnterMap_Dungeon(data);
                }
                else
                {
                    if (data.m_trapType == HKDungeonNetData.TrapType.Coin)
                    {
                        HKMonster_CoinBox monster_CoinBox =  HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddCoinBoxEnterMap_Dungeon(data);
                        if (monster_CoinBox!= null)
                        {
                            HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_coinBoxDic.Add(data.m_roomId,monster_CoinBox);
                        }
                    }
                    else
                    {
                        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddJiGuanEnterMap_Dungeon(data);
                    }
                    continue;
                }
                if (tempMercenL == null)
                {
                    continue;
                }
                isAddMonster = true;
                new_qun.Monsters.Add(tempMercenL);
                // Each spawned mercenary gets a fresh behavior that is entered at once, then aimed
                // at the hero when one exists.
                tempMercenL.Behavior = new HKAi_Behavior(tempMercenL);
                tempMercenL.Behavior.Enter();

                //如果这个怪物被加进来时，英雄已经存在于地图上，则让这个怪物攻击这个英雄
                HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
                if (hero != null)
                {
                    HKDebug.Log("临时给佣兵【" + tempMercenL.Data.m_name_i18n + "】赋予了攻击目标，需要策划给予解决方案。", "g");
                    tempMercenL.Behavior.targetSpriteL = hero;
                }

                // On death the mercenary's serverID is reported to HKDungeonNetData.
                tempMercenL.Behavior.DeadActions.Add(() =>
                {
                    HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().DungeonKillMercen(tempMercenL.serverID);
                });
				
            }
        }
        if (!isAddMonster)
        {
            HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().DefeatEmptyRoom(roomId + 1);
            HKDebug.LogOrange("此房间没有怪物 roomId = " + roomId);
        }
    }
}

[Serializable]
public class Trigger_M_MercenClearance : NewTriggerBase
{
    public Trigger_M_MercenClearance()
    {
    }

    public override string GetName()
    {
        return "地牢战斗通关";
    }

    /// <summary>
    /// Trace: i from 5 down to 1 schedules a message at 5 - i seconds, so 5 shows at 0 s and 1 at 4
    /// s; temp copies i because the for variable is shared by all the lambdas and would read 0 by
    /// the time they run.
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
            for (int i = 5; i > 0; i--)
            {
                var temp = i;
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(5 - i, () =>
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("还有[77e8ef]" + temp + "[-]秒进入结算", true);
                });
            }

            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(5, () =>
            {
                // When DungeonAttackGetAward returns false the grade window opens and a sound
                // plays; base.Executed runs after 5 seconds either way.
                if (!HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().DungeonAttackGetAward())
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GradeWindow);
                    HKAudio.Play("TongGuan");
                }
                base.Executed(target, callback);
            });
    }
}

[Serializable]
public class Trigger_M_MercenQunClear : NewTriggerBase
{
    public Trigger_M_MercenQunClear()
    {
    }

    public override string GetName()
    {
        return "佣兵群清除";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        // The target must be the group object itself; any other object logs an error and stops
        // before the base call.
        HKMonsterQunPlay QunPlay = target.GetComponent<HKMonsterQunPlay>();
        if (QunPlay == null)
        {
            HKDebug.Error("在机关" + target.name + "上配置了错误的事件");
            return;
        }
        base.Executed(target, callback);
    }
}
