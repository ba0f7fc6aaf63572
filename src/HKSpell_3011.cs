/*
 * Heals friendly sprites near the caster's starting spot over time. The heal is the owner's attack
 * scaled by level 1 upgrade data, or, for a hero, by the level found in HKSpellNetData for spell
 * 3011. Every 0.45 s, 16 times, friends within 5 of a fixed anchor get an effect and the heal. The
 * anchor is destroyed after 9 s.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_3011 : HKSpellDataL
{
    public HKSpell_3011(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        // Level 1 data is the default. For heroes it is replaced by the first network spell entry
        // with id 3011, and the loop stops there.
        HKSkillUpgradeBaseData upgradeData = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(data.id, 1);
        if(owner is HKHeroL)
        {
            foreach (var spellParam in HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.Values)
            {
                if (spellParam.id == 3011)
                {
                    owner.Log("祈雨使用了新数据：" + spellParam.id + "lv." + spellParam.level);
                    upgradeData = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(spellParam.id, spellParam.level);
                    break;
                }
            }
        }

        // Without upgrade data, the heal is attack as an int. Otherwise it is int attack times
        // ratio plus plus, truncated again. Example: attack 100.7, ratio 0.5, plus 20 gives 100 *
        // 0.5 + 20 = 70.
        var addHp = upgradeData == null ? (int)Owner.Data.attack : (int)((int)Owner.Data.attack * upgradeData.ratio + upgradeData.plus);
        // The anchor is set once at the cast position, so the healed area does not follow the
        // owner.
        GameObject attackGo = new GameObject();
        attackGo.transform.position = Owner.HKTransform.position;
        var effectData = new HKEffectDataBase
        {
            path = "FX/BUFF/FX_UI_Buff_Xixue_02",
            effectBindPosType = EffectBindPosType.Rig_Point_Mid,
        };
        // Ticks run at 0 to 6.75 s (15 * 0.45), all before the anchor is destroyed at 9 s.
        vp_Timer.In(0, () =>
        {
            List<HKSpriteL> hitSprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(attackGo.transform, 5, 
                180, Owner, HKSpriteDefine.HKSpritePower.Friendly);
            if (null == hitSprites || hitSprites.Count == 0)
            {
                return;
            }
            foreach (HKSpriteL hitSprite in hitSprites)
            {
                // Dead and NPC-type sprites are skipped; every other friend in range gets the
                // effect and addHp on each tick.
                if(null == hitSprite || null == hitSprite.HKTransform || hitSprite.IsDead() || hitSprite.Data.m_type == (int)HKSpriteDefine.HKSpriteType.Npc)
                {
                    continue;
                }
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectData, hitSprite.gameObject);
                hitSprite.AddSpriteHP(addHp);
            }
        }, 16, 0.45f);

        vp_Timer.In(9f, () =>
        {
            GameObject.Destroy(attackGo);
        });
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
    }

}
