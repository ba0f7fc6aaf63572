/*
 * Adjusts damage numbers as the spell starts. When the owner is an HKMonster_1450 it copies attack
 * from that monster's parent sprite, then finds spell 3012 in the server spell data and takes
 * ratio and plus from its upgrade row at the server's level.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 小技能，剪破天光影分身技能 
/// </summary>
public class HKSpell_3015 : HKSpellDataL  
{

    public HKSpell_3015(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {

    }
    /// <summary>
    /// 子弹攻击类型，伤害类型
    /// </summary>
    public List<AttackParamsBullet> bulletAttackParams = new List<AttackParamsBullet>();

    public override void SpellStart()
    {
        base.SpellStart();

        if (Owner is HKMonster_1450)
        {
            //替身属性
            HKMonster_1450 monster = Owner as HKMonster_1450;
            Owner.Data.attack = monster.parentSprite.Data.attack;
        }
        //从技能升级数据重新赋值ratio
        var skillLevel = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(data.id,1);
        foreach (var item in HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData)
        {
            if (item.Value.id == 3012)
            {
                skillLevel = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(item.Value.id,item.Value.level);
                // If spell 3012 has no server entry, Data keeps its existing ratio and plus.
                Data.ratio = skillLevel.ratio;
                Data.plus = skillLevel.plus;
                break;
            }
        }

    }
}
