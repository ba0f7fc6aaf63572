/*
 * Counts the live monsters in the target's HKMonsterQunPlay and reports true when that count is at
 * most Params[0]. A target without a group never calls the callback.
 */
using System;

/// <summary>
/// 怪物群存活数量
/// </summary>
public class Trigger_C_MonsterNum : NewTriggerBase
{
    /// <summary>
    /// 名称
    /// </summary>
    string Name = "检测群中怪物数量";

    public Trigger_C_MonsterNum()
        : base()
    {
    }

    public override string GetName()
    {
        return Name;
    }

    public override void Executed(UnityEngine.GameObject target, Action<bool> callback)
    {
        HKMonsterQunPlay monsterGroup = target.GetComponent<HKMonsterQunPlay>();
        if (monsterGroup != null)
        {
            int aliveCount = 0;
            foreach (HKSpriteL item in monsterGroup.Monsters)
            {
                if (item != null)
                {
                    // Health is cast to int before the check, so a monster at 0.5 hp counts as
                    // dead.
                    if ((int)item.Data.hp > 0)
                        aliveCount++;
                }
            }
            // With Params[0] set to "2", two live monsters give true and three give false.
            if (aliveCount <= int.Parse(Params[0]))
                callback(true);
            else
                callback(false);
        }
    }
}
