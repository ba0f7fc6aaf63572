/*
 * A stealth zone. At the key frame the spell plays an effect and loads a halo object at the
 * owner's position, with EnterEvent and ExitEvent as its callbacks. It then hides the owner with a
 * tinted occlusion shader and adds the Banlock disable action. From 0.5 s on, a 1 s repeating
 * timer applies buff 1012 and a no-force hit to enemies within findRadius of the halo. At 12 s
 * another timer destroys the halo, cancels the repeat and shows the owner again. For a hero owner,
 * hideCircleGo points at the halo while it exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_2008 : HKSpellDataL
{
    /// <summary>
    /// Set at the key frame from the loaded halo and read by the repeating timer to centre its
    /// enemy search.
    /// </summary>
    private HKHaloEnter haloEnter;

    /// <summary>
    /// Radius for the enemy search; the halo itself is given twice this, 8, as its range values.
    /// </summary>
    private float findRadius = 4f;

    /// <summary>
    /// Handle for the repeating buff and damage timer, cancelled by the 12 s cleanup.
    /// </summary>
    private vp_Timer.Handle handle = new vp_Timer.Handle();
    public HKSpell_2008(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }
    public HKSpell_2008(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {
    }


    public override void SpellStart()
    {
        base.SpellStart();
    }


    public override void AttackKeyFrame()
    {
        HKEffectDataBase hkeffectDataBase = new HKEffectDataBase();
        hkeffectDataBase.path = "FX/CH/CH_H002_Woman/CH_H002_Woman_Skill_Shazhen";
        hkeffectDataBase.IsRelativelyCoordinate = true;
        hkeffectDataBase.relativelybindLocalAngle = true;
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(hkeffectDataBase, this.owner.gameObject);
        GameObject hkhalo = HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKSprite/HKCom/HKHalo");
        if (null != hkhalo)
        {
            this.haloEnter = (hkhalo.GetComponent<HKHaloEnter>());
            if (null != this.haloEnter)
            {
                this.haloEnter.gameObject.transform.position = this.owner.HKTransform.position;
                // EnterEvent and ExitEvent get the sprite crossing the halo's edge.
                this.haloEnter.SetHaloRange(this.findRadius * 2f, this.findRadius * 2f, new Action<HKSpriteL>(this.EnterEvent), new Action<HKSpriteL>(this.ExitEvent));
            }
            if (null != this.owner as HKHeroL && null != this.haloEnter)
            {
                ((HKHeroL)this.owner).hideCircleGo = this.haloEnter.gameObject;
            }
        }
        this.HideOwner();
        this.owner.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
        // Ends the zone after 12 s: the halo goes, the repeat stops and the owner's shader and
        // Banlock are restored.
        vp_Timer.In(12f, delegate
        {
            if (null != hkhalo)
            {
                UnityEngine.Object.Destroy(hkhalo);
                if (null != this.owner as HKHeroL && null != this.haloEnter)
                {
                    ((HKHeroL)this.owner).hideCircleGo = null;
                }
            }
            this.handle.Cancel();
            this.ShowOwner();
        });
        vp_Timer.In(0.5f, delegate
        {
            // The timer starts 0.5 s after the key frame and runs 12 times at 1 s intervals, so it
            // ticks at 0.5, 1.5 and so on up to 11.5 s, before the 12 s cleanup.
            List<HKSpriteL> hksLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(this.haloEnter.gameObject.transform, this.findRadius, 180f, this.owner, HKSpriteDefine.HKSpritePower.Enemy);
            if (null != hksLs)
            {
                foreach (HKSpriteL hksL in hksLs)
                {
                    if (null == hksL)
                    {
                        continue;
                    }
                    hksL.AddBuff(1012, 11, 0, null, null);
                    HKAttackParams attackParams = this.PackageAttackParams(this.owner, hksL);
                    // All forces and knock-back speed are zeroed, so enemies take damage and the
                    // buff without being moved.
                    attackParams.spellHitInfo.hitForce = 0f;
                    attackParams.spellHitInfo.hitBackForce = 0f;
                    attackParams.spellHitInfo.hitDownForce = 0f;
                    attackParams.hitBackSpeed = 0f;
                    this.CallInjuredFunction(attackParams);
                }
            }
        }, 12, 1f, this.handle);
    }

    public override void SpellEnd()
    {
        // Only StateChangeAction runs here, without the base SpellEnd. The halo and the owner's
        // hidden state last until the 12 s timer, not until the spell ends.
        this.StateChangeAction();
    }

    private void ExitEvent(HKSpriteL _spriteL)
    {
        if (null == _spriteL)
        {
            return;
        }
        // The owner is shown again only when the leaving sprite is the owner itself, matched by
        // LocalId. Banlock is removed from the owner whichever sprite leaves.
        if (_spriteL.LocalId == this.owner.LocalId)
        {
            this.ShowOwner();
        }
        this.owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
    }

    private void EnterEvent(HKSpriteL _spriteL)
    {
        if (null == _spriteL)
        {
            return;
        }
        // Mirrors ExitEvent: only the owner entering hides it, but any entering sprite adds
        // Banlock to the owner.
        if (_spriteL.LocalId == this.owner.LocalId)
        {
            this.HideOwner();
        }
        this.owner.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
    }

    private void HideOwner()
    {
        if (null != this.owner)
        {
            HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ChangeGameobjectShader(this.owner.gameObject, HKShaderDefine.HKShaderType.Occlusion, -1f, delegate(HKChangeShaderBase _base)
            {
                if (null != _base)
                {
                    _base.color01 = new Color?(new Color(104f / 255f, 80f / 255f, 178f / 255f));
                }
            });
            this.owner.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
        }
    }

    private void ShowOwner()
    {
        // Undoes HideOwner by restoring the owner's default shader and removing Banlock.
        HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ResumeDefaultShader(this.owner);
        this.owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
    }
}
