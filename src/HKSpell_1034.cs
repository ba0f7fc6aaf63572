/*
 * Spell that, on the attack key frame, fixes a hit point at the owner's current position. A
 * repeating timer then strikes every enemy within duRadius of that point and pushes each one
 * outward from it. Because the point is a separate GameObject, the area stays in place when the
 * owner moves. A second timer destroys the point after 6 s.
 */
using System.Collections.Generic;
using UnityEngine;

// CH_Evil_Du_3 星辰之怒 1034
public class HKSpell_1034 : HKSpellDataL
{
    /// <summary>
    /// Radius of the Round area query, passed as its only range value.
    /// </summary>
    private float duRadius = 6;
    
    public HKSpell_1034(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_1034(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
    }

    public override void AttackStartEvent()
    {
        base.AttackStartEvent();
    }

    public override void AttackEndEvent()
    {
        base.AttackEndEvent();
    }

    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
        // Snapshot of the cast position. The timer reads this object rather than the owner, so the
        // hit area does not follow later movement.
        GameObject attackGo = new GameObject();
        attackGo.transform.position = Owner.HKTransform.position;
        // Fires at once, then 10 times in all 0.6 s apart, which spans 0 to 5.4 s. That keeps
        // every tick inside the 6 s lifetime of attackGo.
        vp_Timer.In(0, delegate()
        {
            if (null == owner || null == owner.HKTransform || owner.IsDead())
            {
                return;
            }
            List<HKSpriteL> sprites =
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance()
                    .GetSpriteByParams(attackGo.transform, HKSpellDefine.AttackRangeType.Round, new float[]{duRadius},
                        owner,
                        HKSpriteDefine.HKSpritePower.Enemy);

            if (null != sprites && sprites.Count > 0)
            {
                foreach (HKSpriteL sprite in sprites)
                {
                    if (null == sprite || null == sprite.HKTransform || sprite.IsDead())
                    {
                        continue;
                    }

                    sprite.AddBuff(1014, 2);
                    HKAttackParams attackParams = PackageAttackParams(Owner, sprite);
                    attackParams.isRotationToSource = false;
                    // Knockback points from the fixed hit point toward each target, so enemies are
                    // driven outward from where the cast began.
                    attackParams.hitDirection = (sprite.HKTransform.position - attackGo.transform.position).normalized;
                    CallInjuredFunction(attackParams);
                }
            }
        }, 10, 0.6f);

        vp_Timer.In(6, () => { Destroy(attackGo); });
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
    }
}
