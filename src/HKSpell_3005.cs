/*
 * Casts a dash. On start it turns off collisions between the two layers, plays a start effect,
 * freezes the owner's animator and adds a radial blur. It then collects enemies in a line ahead
 * and moves the owner forward over time. When the move finishes, the callback hits only the
 * collected sprites that are HKMonster_Door, turns the layer collisions back on, shows the owner's
 * meshes, restores animator speed and plays an end effect. Targets are taken before the move
 * starts, not gathered along the path.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSpell_3005 : HKSpellDataL
{
    private const string heroLayer = "HKHeroLayer";
    private const string spriteLayer = "HKSpriteLayer";
    public HKSpell_3005(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_3005(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        // Collisions between these two layers stay off until the move's completion callback sets
        // them back to false.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer(heroLayer), LayerMask.NameToLayer(spriteLayer), true);
        var effectData = new HKEffectDataBase
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_Skill_ChuanSong_Start",
            IsRelativelyCoordinate = true
        };
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectData, Owner.gameObject);
        Owner.gameObject.collider.enabled = true;
        // Speed 0 holds the current pose during the dash; the completion callback sets it back to
        // 1.
        Owner.HKAnimator.speed = 0;
        HKSingletonMonoBehaviour<HKScreenEffectManager>.GetInstance().AddFullScreenEffect(HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera(),
            HKShaderDefine.HKScreenEffectType.HKSE_Blur_Radial_Fast, 0.5f);

        // The list is captured once, here, and reused by the callback after the move, so sprites
        // entering the line later are not hit.
        List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(Owner.HKTransform,
            HKSpellDefine.AttackRangeType.Line,
            new float[] {3, 7.2f},
            owner,
            HKSpriteDefine.HKSpritePower.Enemy);
        HKToolsUtil.MoveByTime(Owner.gameObject, 0.3f, 24, Owner.HKTransform.forward, true, () =>
        {
            // If the owner was removed during the move, the callback stops here and none of the
            // restore steps below run.
            if(null == Owner || null == Owner.HKTransform)
            {
                return;
            }

            if(null != sprites && sprites.Count > 0)
            {
                foreach(HKSpriteL sprite in sprites)
                {
                    // Only door monsters take damage from this dash; other enemies found in the
                    // line are passed over.
                    if(sprite as HKMonster_Door != null)
                    {
                        HKAttackParams attackParams = PackageAttackParams(owner, sprite);
                        CallInjuredFunction(attackParams);
                    }
                }
            }

            Physics.IgnoreLayerCollision(LayerMask.NameToLayer(heroLayer), LayerMask.NameToLayer(spriteLayer), false);
            Owner.ShowOrHideByMeshRender(true, true, true);
            Owner.HKAnimator.speed = 1;
            HKEffectDataBase effectDataBack = new HKEffectDataBase
            {
                path = "FX/CH/CH_H003_Wushi/FX_CH_H003_Skill_ChuanSong_End",
                IsRelativelyCoordinate = true
            };
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBack, Owner.gameObject);
        }); 
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
    }

    public override HKSpriteL AutoFindTarget()
    {
        // With the joystick off zero and CommonTools.IsInMorePVP() false, the owner turns to the
        // joystick angle plus the camera follow rotation, so input is read relative to the camera.
        // Returning null means no target is chosen.
        if (HKJoystickListener.joystickAngle != 0 && !CommonTools.IsInMorePVP())
        {
            owner.Rotate(HKJoystickListener.joystickAngle + HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation, false);
        }
        return null;
    }

}
