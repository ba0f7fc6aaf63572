/*
 * Summoning spell: each key frame adds monster 4029 to the map at the owner's position with a
 * random facing between 0 and 360 degrees. The monster gets a new HKAi_Behavior, which is entered
 * at once.
 */
using UnityEngine;
using System;

/// <summary>
/// 影武者 三御 
/// </summary>
public class HKSpell_5162 : HKSpellDataL
{
    public HKSpell_5162(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();

    }
    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();

        HKSpriteMonsterL monsterL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(4029, Owner.HKTransform.position, new Vector3(0, UnityEngine.Random.Range(0f, 360f), 0), -1, true);
        monsterL.Behavior = new HKAi_Behavior(monsterL);
        monsterL.Behavior.Enter();

    }
    public override void SpellEnd()
    {
        base.SpellEnd();

    }
}
