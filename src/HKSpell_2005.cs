/*
 * Summons a shadow copy of the owner that casts spell 2009. SpellStart clones the owner's data and
 * spawns a player from it one unit in front of the owner. It copies the animator, facing and
 * power, tints the copy with the occlusion shader, and passes it to RemoveSpriteL. If an enemy
 * lies in a line ahead, that enemy is turned to face the owner and the copy is moved one unit in
 * front of it. Spell 2009's level comes from the network spell data and defaults to 1. SendCD2UI
 * reports this spell's cooldown through the owner's spell 2009.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_2005 : HKSpellDataL
{
    public HKSpell_2005(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }
    public HKSpell_2005(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        Vector3 pos = this.owner.HKTransform.position + this.owner.HKTransform.forward * 1f;
        // The clone is null-checked before renaming, but AddPlayerEnterMap is called whatever it
        // returns.
        var data = this.owner.Data.HKClone();
        if (data != null)
        {
            data.m_name_i18n = this.owner.name + "_影子";
            data.occupation = 100;
            data.id = UnityEngine.Random.Range(-10000, -20000);
        }
        HKPlayerL player = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddPlayerEnterMap(data, pos, false, false);
        if (null != player)
        {
            player.HKAnimator.runtimeAnimatorController = this.Owner.HKAnimator.runtimeAnimatorController;
            player.isShadow = true;
            player.HKTransform.localEulerAngles = this.owner.HKTransform.localEulerAngles;
            player.power = this.owner.power;
            HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ChangeGameobjectShader(player.gameObject, HKShaderDefine.HKShaderType.Occlusion, -1f, delegate(HKChangeShaderBase _base)
            {
                _base.color01 = new Color?(new Color(104f / 255f, 80f / 255f, 178f / 255f));
            });
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteL(player);
            HKSpellItemData hkspellItemData = null;
            int level = 1;
            // If the player has no network entry for 2009, the copy learns it at level 1.
            if (HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.TryGetValue(2009, out hkspellItemData))
            {
                level = (hkspellItemData.level);
            }
            // Only the first sprite of the line query with 2 and 8 is used.
            List<HKSpriteL> enemiesInLine = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(this.owner.HKTransform, HKSpellDefine.AttackRangeType.Line, new float[]
            {
                2f,
                8f
            }, this.owner, HKSpriteDefine.HKSpritePower.Enemy);
            HKSpriteL hksL = null;
            if (null != enemiesInLine && enemiesInLine.Count > 0)
            {
                hksL = enemiesInLine[0];
            }

            if (null != hksL)
            {
                hksL.HKTransform.LookAt(this.owner.HKTransform);
                // After LookAt the enemy faces the owner, so one unit along its forward places the
                // copy between the enemy and the owner.
                Vector3 targetForwardPos = hksL.HKTransform.position + hksL.HKTransform.forward * 1f;
                player.HKTransform.position = targetForwardPos;
            }
            // The copy must learn and install 2009 before PlaySpell can cast it.
            player.LearnAndInstallByid(2009, level);
            player.PlaySpell(2009);
        }
    }

    /// <summary>
    /// The cooldown is shown on the owner's spell 2009 entry: this spell's cdRts is copied there,
    /// and that spell sends it. If the owner lacks 2009, nothing is sent.
    /// </summary>
    public override void SendCD2UI()
    {
        HKSpellDataL spell = owner.GetSpellDataById(2009);
        if (spell != null)
        {
            spell.cdRts = this.cdRts;
            spell.SendCD2UI();
        }
    }
}
