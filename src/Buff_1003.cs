/*
 * Adds a fixed amount, parsed culture-independently from data.parmams, to the owner's currentSoul
 * on every BuffUpdate while the owner is alive.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/**
 * Mana Recovery
 * 根据间隔时间 回复mana 于子弹多少无关
 */
public class Buff_1003 : HKBuffL
{
    float value = 0;
    public Buff_1003(HKBuffData _buffData) : base(_buffData) { }

    /// <summary>
    /// Execute repeats the base setup itself instead of calling base.Execute. As a result, the
    /// time_type 2 immediate delete and the extra-effect reset are not run, and the buff icon is
    /// shown on the caster's UI rather than the owner's.
    /// </summary>
    public override void Execute(HKSpriteL _spriteL, HKSpriteL _caster)
    {
        owner = _spriteL;
        caster = _caster;
        effectsGameobjects.Clear();
        PlayBuffBirthInfo(_spriteL, _caster);
        lastUpdateTime = Time.time;
        startTime = lastUpdateTime;
        liveTime = data.continued_time;

        if (caster != null && caster.ui != null)
        {
            caster.ui.ShowBuffImg(data);
        }

        //记录
        value = float.Parse(data.parmams, System.Globalization.CultureInfo.InvariantCulture);
    }

    void doit()
    {
        if (owner.IsDead())
        {
            return;
        }

        // currentSoul is read into an ObscuredFloat, increased by value and written back whole.
        ObscuredFloat soul = owner.Data.currentSoul;
        soul += value;
        owner.Data.currentSoul = soul;
    }

    public override void BuffUpdate(float updateTime)
    {
        // 继承父类的逻辑
        base.BuffUpdate(updateTime);
        doit();
    }
}
