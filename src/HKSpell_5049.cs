/*
 * Summons a monster where a fire collider reports. SpellStart spawns a start effect on the owner
 * and hands this spell to the HKZhaohuanCollider inside it. When ExecuteHurt receives an object,
 * an end effect plays there. 0.3 s later, monster 1013 is added one unit above that object's
 * position, given a new HKAi_Behavior, and registered as the owner's child, and the object is
 * destroyed.
 */
using UnityEngine;

public class HKSpell_5049: HKSpellDataL {
    public HKZhaohuanCollider zhaohuanCollider;

    public HKSpell_5049(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    public override void SpellStart() {
        base.SpellStart();
        HKEffectDataBase effect = new HKEffectDataBase();
        effect.path = "FX/CH/CH_M025/FX_CH_M025_Skill_Zhaohuan_Start";
        effect.IsRelativelyCoordinate = true;
        effect.relativelybindLocalAngle = true;
        GameObject effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effect, owner.gameObject);
        // SpellStart requires the effect object to exist and to contain an HKZhaohuanCollider
        // among its children.
        zhaohuanCollider = effectGo.GetComponentInChildren<HKZhaohuanCollider>();
        zhaohuanCollider.spelldataL = this;
    }

    public void ExecuteHurt(GameObject _go) {
        // 火焰开始
        HKEffectDataBase effect = new HKEffectDataBase();
        effect.path = "FX/CH/CH_M025/FX_CH_M025_Skill_Zhaohuan_End";
        effect.effectBindPosType = EffectBindPosType.None;
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effect, _go);
        vp_Timer.In(0.3f, () => {
            HKSpriteMonsterL spriteMonsterL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().
                                              AddMonsterEnterMap(1013, new Vector3(_go.transform.position.x, _go.transform.position.y + 1, _go.transform.position.z), Vector3.zero);
            spriteMonsterL.Behavior = new HKAi_Behavior(spriteMonsterL);
            spriteMonsterL.Behavior.Enter();
            owner.Children.Add(spriteMonsterL);
            // The object is destroyed only after the spawn, because the timer reads its position.
            Object.Destroy(_go);
        });
    }
}
