/*
 * Leaves an afterimage of the owner where it stands, dashes the owner 15 units backward over 0.5
 * s, then detonates at the afterimage. At 0.2 s an end effect is placed on the clone. 0.5 s after
 * that, the camera shakes, enemies within 5 units of the clone are turned toward it and knocked
 * back, and the clone is destroyed. AutoFindTarget returns null, so the spell picks no target
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// npc技能 忆忌
/// </summary>
public class HKSpell_1503 : HKSpellDataL
{

    GameObject cloneGo;

    public HKSpell_1503(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }

    public HKSpell_1503(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {

    }
    public override void SpellStart()
    {
        base.SpellStart();
        //创建角色拖影
        cloneGo = HKToolsUtil.CreateBlurWithGameobject(owner.HKTransform.gameObject, HKAnimationDefine.HKAnimatorNames.ATTACK_NAMES[Random.Range(0, 3)]);
        // The callback tints the clone only when a shader object is passed in.
        HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ChangeGameobjectShader(cloneGo, HKShaderDefine.HKShaderType.Occlusion, 2f, (_shaderBase) =>
        {
            if (null != _shaderBase)
            {
                _shaderBase.color01 = new Color(255 / 255f, 237 / 255f, 135 / 255f);
            }
        });

        //开始效果
        HKEffectDataBase tmpEffectParams = new HKEffectDataBase() { path = "FX/CH/CH_Holy_Light/FX_CH_Holy_Light_Skill_YiJi_Start", effectBindPosType = EffectBindPosType.None };
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(tmpEffectParams, Owner.gameObject);

        //角色移动
        HKToolsUtil.MoveByTime(owner.HKTransform.gameObject, 0.5f, 15f, -owner.HKTransform.forward, true,null);
        vp_Timer.In(0.2f, () =>
        {
            if (null == cloneGo || null == cloneGo.transform)
                return;
            //结束效果
            HKEffectDataBase tmpEffectParams1 = new HKEffectDataBase() { path = "FX/CH/CH_Holy_Light/FX_CH_Holy_Light_Skill_YiJi_End", IsRelativelyCoordinate = true };
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(tmpEffectParams1, cloneGo);
            vp_Timer.In(0.5f, () =>
            {
                HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.3f, 0.4f, 0.3f, 0.2f);
                //创建伤害
                List<HKSpriteL> spriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(cloneGo.transform, 0, 5, 180, owner, HKSpriteDefine.HKSpritePower.Enemy);
                if (null != spriteLs && spriteLs.Count > 0)
                {
                    for (int i = 0; i < spriteLs.Count; i++)
                    {
                        HKSpriteL curSpirte = spriteLs[i];
                        if (null == curSpirte)
                            continue;
                        // Targets face the clone rather than the owner, since the owner has dashed
                        // away, and isRotationToSource is off for this hit.
                        curSpirte.HKTransform.LookAt(cloneGo.transform);
                        HKAttackParams tmpAttackParams = PackageAttackParams(owner, curSpirte);
                        tmpAttackParams.IsShakeScreen = false;
                        tmpAttackParams.hitBackDuration = 0.3f;
                        tmpAttackParams.hitBackSpeed = 15f;
                        tmpAttackParams.isRotationToSource = false;
                        CallInjuredFunction(tmpAttackParams);
                    }
                }
                // The clone is removed only after the hit, because both the search and LookAt
                // above use its transform.
                GameObject.Destroy(cloneGo);
            });
        });
    }

    public override HKSpriteL AutoFindTarget()
    {
        return null;
    }
}
