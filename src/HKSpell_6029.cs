/*
 * At the attack key frame, freezes the position of every living enemy around the caster into an
 * empty marker and posts an early warning there. After warningTime it plays an impact effect on
 * each marker, then 0.4 s later damages enemies within 3 of it and destroys the marker. targetGos
 * is emptied only by SpellStart, so markers from earlier key frames stay in the list as destroyed
 * entries and are skipped by the null checks.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_6029 : HKSpellDataL
{
    /// <summary>
    /// Seconds between the key frame and the impact effects; damage follows 0.4 s after that, so at
    /// 1.4 s with the default of 1.
    /// </summary>
    private float warningTime = 1f;
    private List<GameObject> targetGos = new List<GameObject>();
    public HKSpell_6029(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }
    public override void SpellStart()
    {
        base.SpellStart();
        targetGos.Clear();


    }

    public override void AttackKeyFrame()
    {
        HKEffectDataBase effectData = new HKEffectDataBase()
        {
            path = "FX/CH/CH_M063/FX_CH_M063_Skill_Bingci_End",
            IsRelativelyCoordinate = true,

        };
        //伤害判定
        List<HKSpriteL> sprits = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(owner.HKTransform, 100f, 180f, owner: owner, powerOwner: HKSpriteDefine.HKSpritePower.Enemy);
        foreach (HKSpriteL _target in sprits)
        {
            if (null == _target || null == _target.HKTransform || _target.IsDead())
            {
                continue;
            }
            
            //虚拟目标
            GameObject go = new GameObject();
            // The marker copies the enemy's position at key-frame time, so an enemy that moves
            // away before the damage check can escape.
            go.transform.position = _target.HKTransform.position;
            // The early warning below passes warningTime + 0.5, which is 1.5 with the default.
            targetGos.Add(go);
            //全屏提前预警
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().AddEarlyWarring(go.transform.position, 10f, warningTime + 0.5f, HKSpriteDefine.HKSpritePower.Enemy);
        }
        vp_Timer.In(warningTime, delegate ()
        {
            //先播放范围特效
            foreach (GameObject targetGo in targetGos)
            {
                if (null == targetGo)
                {
                    continue;
                }

                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectData, targetGo);
                
            }
            //0.4s后结算伤害
            vp_Timer.In(0.4f, delegate ()
            {
                foreach (GameObject targetGo in targetGos)
                {
                    if (null == targetGo)
                    {
                        continue;
                    }

                    List<HKSpriteL> sprits2 = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(targetGo.transform, 3f, 180f, owner: owner, powerOwner: HKSpriteDefine.HKSpritePower.Enemy);
                    foreach (HKSpriteL _target in sprits2)
                    {
                        if (null == _target || null == _target.HKTransform || _target.IsDead())
                        {
                            continue;
                        }
                        HKAttackParams _params = PackageAttackParams(owner, _target);
                        // The direction points from the enemy toward the marker. An enemy exactly
                        // on the marker gets a zero vector, since normalizing zero yields zero in
                        // Unity.
                        _params.hitDirection = (targetGo.transform.position - _target.HKTransform.position).normalized;
                        _params.isRotationToSource = false;
                        CallInjuredFunction(_params);
                    }
                    
                    GameObject.Destroy(targetGo);
                }

            }, null);

        }, null);
    }

    //技能结束
    public override void SpellEnd()
    {
        base.SpellEnd();
    }

}
