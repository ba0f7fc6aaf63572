/*
 * Condition that registers a listener instead of testing right away: for a target with an
 * HKSpriteMonsterL and a Behavior, a positive Params[0] hooks the callback to the health
 * perception node at that value, and otherwise adds it to DeadActions. The callback later gets
 * true only. If the target has no monster or behavior, the callback is never called.
 */
using System;

/// <summary>
/// 怪物生命检测
/// </summary>
public class Trigger_C_MonsterHealth : NewTriggerBase
{

    public Trigger_C_MonsterHealth()
        : base()
    {

    }

    public override string GetName()
    {
        return "生命检测";
    }

    public override void Executed(UnityEngine.GameObject target, Action<bool> callback)
    {
        HKSpriteMonsterL monster = target.GetComponent<HKSpriteMonsterL>();
        if (monster != null && monster.Behavior != null)
        {
            // A value of 0 or below, such as "0", means the condition waits for death.
            if (float.Parse(Params[0]) > 0)
            {
                //当生命值达到参数值的时候，执行委托
                monster.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(float.Parse(Params[0]), () =>
                    {
                        callback(true);
                    });
            }
            else
            {
                monster.Behavior.DeadActions.Add(() =>
                    {
                        callback(true);
                    });
            }
        }
    }
}
