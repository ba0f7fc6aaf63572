/*
 * A dash with a blurred afterimage. SpellStart spawns a tinted blur clone of the owner that is
 * destroyed after 0.9 s, turns off collision between hero and sprite layers, and adds a radial
 * blur screen effect. When the owner is a hero, a repeating 0.1 s timer damages door monsters
 * within 3 units. If that hero is also inside a hide circle, an extra effect plays and enemies in
 * a line ahead are struck once after 0.15 s. SpellEnd restores collision and cancels the door
 * timer. AutoFindTarget returns null, so no target is chosen.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class HKSpell_2006 : HKSpellDataL
{
    private const string heroLayer = "HKHeroLayer";

    private const string spriteLayer = "HKSpriteLayer";

    /// <summary>
    /// Only started for hero owners; SpellEnd cancels it either way.
    /// </summary>
    private vp_Timer.Handle timeHandle = new vp_Timer.Handle();
    public HKSpell_2006(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {
    }
    public HKSpell_2006(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }
    public override void SpellStart()
    {
        base.SpellStart();
        // The afterimage is built from the owner posed in the animation state named here.
        GameObject cloneGo = HKToolsUtil.CreateBlurWithGameobject(this.owner.gameObject, "STATE_ATTACK.attack_08");
        HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ChangeGameobjectShader(cloneGo, HKShaderDefine.HKShaderType.Occlusion, 1f, delegate(HKChangeShaderBase _base)
        {
            if (null != _base)
            {
                _base.color01 = new Color?(new Color(104f / 255f, 80f / 255f, 178f / 255f));
            }
        });
        // Turned back on in SpellEnd, and only there.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("HKHeroLayer"), LayerMask.NameToLayer("HKSpriteLayer"));
        vp_Timer.In(0.9f, delegate
        {
            GameObject.Destroy(cloneGo);
        });
        if (null != this.owner as HKHeroL)
        {
            if ((owner as HKHeroL).IsInHideCircle())
            {
                HKEffectDataBase hkeffectDataBase = new HKEffectDataBase();
                hkeffectDataBase.path = "FX/CH/CH_H002_Woman/CH_H002_Woman_Roll_Loop";
                hkeffectDataBase.effectBindPosType = EffectBindPosType.None;
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(hkeffectDataBase, this.owner.gameObject);
                // Targets are chosen at cast time and hit 0.15 s later. The list is not refreshed,
                // so an enemy that leaves the line in between is still struck.
                List<HKSpriteL> targets = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(this.owner.HKTransform, HKSpellDefine.AttackRangeType.Line, new float[]
                {
                2f,
                8f
                }, this.owner, HKSpriteDefine.HKSpritePower.Enemy);
                vp_Timer.In(0.15f, delegate
                {
                    if (targets != null)
                    {
                        foreach (HKSpriteL target in targets)
                        {
                            if (null == target)
                            {
                                continue;
                            }
                            HKAttackParams attackParams = base.PackageAttackParams(this.owner, target);
                            // The default hit info is replaced with forces of 10. The push is
                            // short and slow (0.1 duration, speed 1) along the owner's facing, not
                            // away from the owner.
                            attackParams.spellHitInfo = new HitForceInfo
                            {
                                hitDownForce = 10f,
                                hitForce = 10f,
                                hitBackForce = 10f
                            };
                            attackParams.hitBackDuration = 0.1f;
                            attackParams.hitBackSpeed = 1f;
                            attackParams.hitDirection = this.owner.HKTransform.forward;
                            this.CallInjuredFunction(attackParams);
                        }
                    }
                });
            }
            vp_Timer.In(0f, delegate (object a)
            {
                // As in the roll skill, only door monsters within 3 units are damaged on each
                // tick.
                List<HKSpriteL> list = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(this.owner.HKTransform, 0f, 3f, 180f, this.owner, HKSpriteDefine.HKSpritePower.Enemy);
                using (List<HKSpriteL>.Enumerator enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        HKSpriteL sprite = enumerator.Current;
                        if (sprite as HKMonster_Door != null)
                        {
                            HKAttackParams attackParams = base.PackageAttackParams(this.owner, sprite);
                            this.CallInjuredFunction(attackParams);
                        }
                    }
                }
            }, null, -1, 0.1f, this.timeHandle);
        }
        // The radial blur is added for every owner, hero or not.
        HKSingletonMonoBehaviour<HKScreenEffectManager>.GetInstance().AddFullScreenEffect(HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera(), HKShaderDefine.HKScreenEffectType.HKSE_Blur_Radial_Fast, 0.5f, null);
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
        // Collision is re-enabled only while the owner and its transform still exist.
        if (null != this.owner && null != this.owner.HKTransform)
        {
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("HKHeroLayer"), LayerMask.NameToLayer("HKSpriteLayer"), false);
        }
        if (this.timeHandle != null)
        {
            this.timeHandle.Cancel();
        }
    }

    public override HKSpriteL AutoFindTarget()
    {
        return null;
    }
}
