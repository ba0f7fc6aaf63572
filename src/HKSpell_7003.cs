/*
 * Telegraphs a straight strip in front of the caster with a rectangle and two edge lines. At the
 * attack key frame it damages enemies in a Line-shaped area of the same width and height and may
 * knock some of them down. width and height are shared by the markers in SpellStart and the hit
 * query in AttackKeyFrame, so changing them keeps both in step. AttackSprite does the per-target
 * damage and knockdown, and AutoFindTarget is overridden so this spell picks no target itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_7003 : HKSpellDataL
{
    float width = 3, height = 10;
    public HKSpell_7003(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }
    public override void SpellStart()
    {
        base.SpellStart();
        HKEffectDataBase effecData = new HKEffectDataBase()
        {
            path = "FX/CH/COM/FX_CH_Com_Target_Fang",
            IsRelativelyCoordinate = true,
            relativelybindLocalAngle = true,
        };
       
        GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effecData, owner.gameObject);
        // With width 3, the rectangle gets x scale 1.5 and z scale 10.
        effect.transform.localScale = new Vector3(width / 2, 1, height);

        HKEffectDataBase line = new HKEffectDataBase()
        {
            path = "FX/CH/COM/FX_CH_Com_Target_Line",
            IsRelativelyCoordinate = true,
            relativelybindLocalAngle = true,
        };
        GameObject effectLine1 = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(line, owner.gameObject);
        effectLine1.transform.localScale = new Vector3(1, 1, height);
        // Each line sits width / 2 = 1.5 units to the side of the rectangle's center in its own
        // frame, one per side, marking the strip's edges.
        effectLine1.transform.position = effect.transform.position + effect.transform.rotation * new Vector3(width / 2, 0, 0);
        GameObject effectLine2 = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(line, owner.gameObject);
        effectLine2.transform.localScale = new Vector3(1, 1, height);
        effectLine2.transform.position = effect.transform.position + effect.transform.rotation * new Vector3(-width / 2, 0, 0);


        vp_Timer.In(1f, delegate ()
        {
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect);
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectLine1);
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectLine2);
        }, null);
    }

    //打击 AttackKeyFrame 播放时生效
    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
        // base.AttackKeyFrame runs first, then the Line query takes width and height, 3 and 10, as
        // its two size values.
        List<HKSpriteL> result = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(owner.HKTransform, HKSpellDefine.AttackRangeType.Line, new float[] { width, height }, owner: owner, powerOwner: HKSpriteDefine.HKSpritePower.Enemy);
        foreach (HKSpriteL target in result)
        {
            if (null == target || null == target.HKTransform)
            {
                continue;
            }
            if (null != (target as HKPlayerL))
            {
                HKPlayerL player = target as HKPlayerL;
                // A player is hit only when not casting, when casting a spell listed in
                // normalAttackSpellIds, or when running or idle. Players in any other spell are
                // skipped, while non-player sprites are always hit.
                if (player.CurrentSpellDataL == null || player.normalAttackSpellIds.ContainsKey(player.CurrentSpellDataL.Data.id) || player.IsRunOrIdle())
                {
                    AttackSprite(player);
                }
            }
            else
            {
                AttackSprite(target);
            }
        }
    }

    //技能结束
    public override void SpellEnd()
    {
        base.SpellEnd();
    }


    /// <summary>
    /// Always deals damage; only heroes whose occupation is outside 1 to 6 can go on to the
    /// knockdown, and players among them only in the Assassin or MoWu state.
    /// </summary>
    public void AttackSprite(HKSpriteL _target)
    {
        HKAttackParams _params = PackageAttackParams(owner, _target);

        CallInjuredFunction(_params);

        HKHeroL hero = _target as HKHeroL;
        if (hero != null)
        {
            // Example: occupation 3 stops here after damage; occupation 0 or 7 goes on toward the
            // knockdown.
            if (hero.Data.occupation > 0 && hero.Data.occupation < 7)
            {
                return;
            }
        }
        else
        {
            return;
        }
        
        

        if (_params != null)
        {
            if (null != (_params.target as HKPlayerL) && ((HKPlayerL)_params.target).playerState != HKSpriteDefine.HKPlayerState.Assassin &&
                    ((HKPlayerL)_params.target).playerState != HKSpriteDefine.HKPlayerState.MoWu)
            {
                return;
            }

            _params.spellHitInfo = null;

            // Turns the target to face the caster and plays the hitdown action. After 0.3 to 0.36
            // s it freezes the target's animator and calls SpriteGetUp(1f), then restores animator
            // speed 0.8 s later.
            _target.HKTransform.LookAt(owner.HKTransform);

            _target.ActionPlayAction.PlayActionByName("STATE_INJURED.hitdown", 0f);

            vp_Timer.In(UnityEngine.Random.Range(0.3f, 0.36f), delegate ()
            {
                _target.HKAnimator.speed = 0;
                 _target.SpriteGetUp(1f);
                vp_Timer.In(0.8f, delegate ()
                {
                    _target.HKAnimator.speed = 1f;
                }, null);

            }, null);
        }
    }

    public override HKSpriteL AutoFindTarget()
    {
        return null;
    }
}
