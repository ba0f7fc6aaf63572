/*
 * Keeps up to three extra monsters around the owner. On each attack key frame, it counts world
 * monsters tagged with the owner's LocalId. Below three, it spawns one model 4004 monster at the
 * owner with a random yaw, starts its AI and tags it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 绑定怪物 生成小怪
/// </summary>
public class HKSpell_5015 : HKSpellDataL {

    public HKSpell_5015(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    public override void SpellStart() {
        base.SpellStart();
    }

    public override void AttackKeyFrame() {
        //判断当前小怪数量
        int _kovoltomasNum = 0;
        List<HKSpriteL> _sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetAllWorldMonsters();
        if (_sprites != null) {
            foreach (var _sprite in _sprites) {
                if (_sprite.monsterTag == Owner.LocalId) {
                    _kovoltomasNum++;
                }
            }
        }

        // One spawn per key frame, so starting from zero it takes three key frames to reach the
        // cap.
        if (_kovoltomasNum < 3) {
            HKSpriteMonsterL _kovotomasMonsetr = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(4004,Owner.HKTransform.position,new Vector3(0f,Random.Range(0f,360f),0f));
            _kovotomasMonsetr.Behavior = new HKAi_Behavior(_kovotomasMonsetr);
            _kovotomasMonsetr.Behavior.Enter();
            // This tag is the value the count above matches against.
            _kovotomasMonsetr.monsterTag = owner.LocalId;
        }
    }

    public override void SpellEnd() {
        base.SpellEnd();
    }
}
