/*
 * Damage-over-time buff. Execute reads an integer from data.parmams and applies it at once through
 * owner.SpriteBuffInjured. Every BuffUpdate applies it again unless the owner is already dead.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/**
 * 中毒
 * 持续规定时间后，减去间隔规定的固定百分比血量
 */
public class Buff_1001 : HKBuffL
{
    int value = 0;

    public Buff_1001(HKBuffData _buffData) : base(_buffData) { }

    public override void Execute(HKSpriteL _spriteL, HKSpriteL _caster)
    {
        base.Execute(_spriteL, _caster);
        //记录
        value = System.Convert.ToInt32(data.parmams);

        doit();
    }

    void doit()
    {
        //要判断一次，因为有可能上一帧调用的减血buff，已经把英雄干掉了。
        if (owner.IsDead())
        {
            return;
        }
        owner.SpriteBuffInjured(this, value);
    }

    public override void BuffUpdate(float updateTime)
    {
        // 继承父类的逻辑
        base.BuffUpdate(updateTime);
        doit();

    }
}
