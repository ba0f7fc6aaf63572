/*
 * Lays a fire area at the owner. The effect is spawned at SpellStart. From the key frame, ten
 * damage ticks run every 0.5 s while a 5 s timer starts the fade. Each tick searches around the
 * owner's current position, not the effect's, so the damage follows the owner. JiaotuHide shrinks
 * the effect and then destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 牛头技能 焦土
/// </summary>
public class HKSpell_1502 : HKSpellDataL
{

    GameObject fireGo;

    float durationTime = 5;//持续时间

    float intervalTime = 0.5f;//伤害间隔时间
    public HKSpell_1502(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }
    public override void SpellStart()
    {
        base.SpellStart();
        HKDebug.Log("焦土技能", "g", "HKDEBUG");
        HKEffectDataBase tmpEffectParams = new HKEffectDataBase() { path = "FX/CH/CH_Holy_Fire/FX_CH_Holy_Fire_Skill_JiaoTu", effectBindPosType = EffectBindPosType.None };
        fireGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(tmpEffectParams, owner.gameObject);
    }
    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
        if (null != fireGo)
            vp_Timer.In(durationTime, JiaotuHide);

        //计算伤害
        vp_Timer.In(0f, delegate(object a)
        {
            // The timer runs (int)(5 / 0.5) = 10 times, 0.5 s apart from the key frame, at 0 to
            // 4.5 s, so the ticks end before the fade begins at 5 s.
            if (null != owner && null != owner.HKTransform)
            {
                float sectorRadio = 5f;
                float sectorAngle = 360f;
                // Running trades a full circle for a longer reach: 5 units all round when
                // standing, 8 units over 180 degrees when running.
                if (owner.IsRun())
                {
                    sectorRadio = 8f;
                    sectorAngle = 180f;
                }
                List<HKSpriteL> spriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(owner.HKTransform, 0, sectorRadio, sectorAngle, owner, HKSpriteDefine.HKSpritePower.Enemy);

                if (null != spriteLs && spriteLs.Count > 0)
                {
                    for (int i = 0; i < spriteLs.Count; i++)
                    {
                        HKSpriteL curSpirte = spriteLs[i];
                        if (null == curSpirte)
                            continue;
                        curSpirte.AddBuff(1001, 7);
                        //创建伤害
                        HKAttackParams tmpAttackParams = PackageAttackParams(owner, curSpirte);
                        tmpAttackParams.spellHitInfo = new HitForceInfo()
                        {
                            hitForce = 9,
                            hitDownForce = 9,
                            hitBackForce = 9
                        };
                        tmpAttackParams.IsShakeScreen = false;
                        CallInjuredFunction(tmpAttackParams);
                    }
                }
                HKDebug.Log("焦土计算伤害....", "g", "HKDEBUG");
            }
        }, null, (int)(durationTime / intervalTime), intervalTime);
    }

    public void JiaotuHide()
    {
        if (null == fireGo)
            return;
        // Only the child named "2duan" is faded. If it is missing, the fire object is left in
        // place.
        Transform fire2 = fireGo.transform.FindChild("2duan");
        if (null != fire2)
        {
            ParticleSystem par = fire2.GetComponent<ParticleSystem>();
            // startSize tweens from 10 to 0 over 2 s, and the object is destroyed on the update
            // where the value reaches exactly 0, the tween's end value.
            DG.Tweening.DOTween.To(delegate(float f)
            {
                if (null != par)
                {
                    par.startSize = f;
                    if (f == 0)
                    {
                        GameObject.Destroy(fireGo);
                    }
                }
            }, 10, 0, 2f);
        }
    }
    public override void SpellEnd()
    {
        base.SpellEnd();
    }

}
