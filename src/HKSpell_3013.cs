/*
 * Runs a timed area attack. SpellStart places an empty object 4.5 units in front of the owner as
 * the hit centre, plays an effect on the owner, and schedules repeated damage pulses plus the
 * centre's destruction. Each pulse damages enemies within attackRadius and a 180 angle of the
 * centre, then turns non-boss enemies toward it and, unless static, moves them along their new
 * facing, drawing them in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 大技能剪破天光
/// </summary>
public class HKSpell_3013 : HKSpellDataL  {

    //伤害碰撞盒
    private GameObject attackGo;
    //伤害释放延迟
    private float attackDelay = 0.3f;
    //攻击次数
    private int attackCount = 4;
    //伤害范围
    private float attackRadius = 5f;

    public HKSpell_3013(HKSpellDataBase _data, HKSpriteL _owner):base(_data,_owner)
    {

    }
    public HKSpell_3013(HKSpellDataBase _data, HKSpriteL _owner,string scriptName) :base(_data,_owner, scriptName)
    {

    }

    public override void SpellStart()
    {
        base.SpellStart();
        //攻击间隔
        float interval = ( 4.5f - attackDelay) / attackCount;
        attackGo = new GameObject();
        // Rotating the local offset by the owner's rotation puts the centre 4.5 units ahead along
        // the owner's facing.
        attackGo.transform.position = Owner.HKTransform.position + Owner.HKTransform.rotation * new Vector3(0, 0, 4.5f);
        attackGo.transform.rotation = Owner.HKTransform.rotation;
        HKEffectDataBase effectDataBase = new HKEffectDataBase() { path = "FX/CH/CH_H003_Wushi/FX_CH_H003_Skill_Xuanwo_End", IsRelativelyCoordinate = true, relativelybindLocalAngle = true };
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBase, Owner.gameObject);
        vp_Timer.In(attackDelay, () =>
        {
            List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(attackGo.transform, attackRadius, 180, Owner, HKSpriteDefine.HKSpritePower.Enemy);
            if (sprites.Count > 0)
            {
                foreach (var item in sprites)
                {
                    if (null==item)
                    {
                        continue;
                    }
                        HKAttackParams p = PackageAttackParams(owner,item);
                        CallInjuredFunction(p);

                    // Monsters of Boss type or higher still take damage but are not turned or
                    // moved.
                    if (item.Data.m_type >= (int)HKSpriteDefine.HKMonsterTypes.Boss)
                    {
                        continue;
                    }
                    //移动方向
                    item.HKTransform.LookAt(attackGo.transform);
                    if (!item.Data.IsStatic)
                    {
                        HKToolsUtil.MoveByTime(item.gameObject, 0.2f, 8f, item.HKTransform.forward, true);
                    }
                }
            }
        }, attackCount, interval);


        // Destroying the centre at 4.5 s comes after the last pulse has read its transform.
        vp_Timer.In(4.5f, () =>
        {
            UnityEngine.Object.Destroy(attackGo);
        });

    }

    public override void SpellUpdate()
    {
        base.SpellUpdate();

    }

    public override void SpellEnd()
    {
        base.SpellEnd();
    }
}
