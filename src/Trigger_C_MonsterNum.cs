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
        HKMonsterQunPlay _m = target.GetComponent<HKMonsterQunPlay>();
        if (_m != null)
        {
            int _n = 0;
            foreach (HKSpriteL item in _m.Monsters)
            {
                if (item != null)
                {
                    // Counts monsters still alive; null entries and those at 0 HP are skipped.
                    if ((int)item.Data.hp > 0)
                        _n++;
                }
            }
            // Succeeds when the living count is at most Params[0], so 0 means all monsters dead.
            if (_n <= int.Parse(Params[0]))
                callback(true);
            else
                callback(false);
        }
    }
}
