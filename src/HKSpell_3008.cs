/*
 * On the attack key frame, spawns 26 effects at random points around the owner, one every 0.05 s.
 * Each point hits enemies within 3 of it 0.35 s later, with hit force 10 and a small screen shake,
 * and its anchor is then destroyed. The start, audio and end overrides only call the base class.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_3008 : HKSpellDataL
{
    public HKSpell_3008(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_3008(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
    }

    public override void ExecuteAudio(List<HKAudioDataBase> _audioDatas, GameObject _gameObject)
    {
        base.ExecuteAudio(_audioDatas, _gameObject);
    }

    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
        HKEffectDataBase yunshiEffectData = new HKEffectDataBase
        {
            path = "FX/CH/CH_H003_Wushi/FX_CH_H003_Skill_Yunshi_End",
            IsRelativelyCoordinate = true,
        };
        // Delay 0 and 26 runs 0.05 s apart, so spawning spans 1.25 s; each run makes its own
        // targetGo, so pending hits do not share an anchor.
        vp_Timer.In(0, () =>
        {
            GameObject targetGo = new GameObject();
            // The offset is random inside a 14 by 14 square in the owner's local XZ; rotating it
            // by the owner makes the square follow the owner's facing.
            Vector3 targetPosition = new Vector3(Random.Range(-7f, 7f), 0, Random.Range(-7f, 7f));
            targetGo.transform.position = Owner.HKTransform.position + Owner.HKTransform.rotation * targetPosition;
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(yunshiEffectData, targetGo);

            vp_Timer.In(0.35f, () =>
            {
                // The area is checked 0.35 s after its effect was spawned, from the anchor's fixed
                // spot rather than the owner's current spot.
                List<HKSpriteL> hitSprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(targetGo.transform, 3,
                    180, Owner, HKSpriteDefine.HKSpritePower.Enemy);
                if (null != hitSprites)
                {
                    foreach (HKSpriteL hitSprite in hitSprites)
                    {
                        if (null == hitSprite)
                        {
                            continue;
                        }
                        HKAttackParams attackParams = PackageAttackParams(owner, hitSprite);
                        // A new HitForceInfo replaces the one from PackageAttackParams, so only
                        // hitForce 10 is set and its other fields take defaults.
                        attackParams.spellHitInfo = new HitForceInfo
                        {
                            hitForce = 10
                        };
                        attackParams.shakeScreenParams = new Vector4(0.012f, 0.012f, 0.012f, 0.012f);
                        CallInjuredFunction(attackParams);
                    }
                }
                GameObject.Destroy(targetGo);
            });
        }, 26, 0.05f);
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
    }
}
