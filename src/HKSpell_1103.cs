/*
 * Spawns a ground effect at the owner's position. Once per second for six seconds it hits enemies
 * near the effect and heals friendly sprites near it. The effect object returned by the effect
 * manager anchors both searches, so the ticks do nothing once it is gone. A single camera shake
 * fires at 0.5 s.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 牛头技能 超度
/// </summary>
public class HKSpell_1103 : HKSpellDataL
{

    GameObject effectGo;
    /// <summary>
    /// Radius used by both per-tick searches, and the distance ahead used for the first marker
    /// position.
    /// </summary>
    float attackRadio = 5f;
    public HKSpell_1103(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }

    public HKSpell_1103(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {

    }
    public override void SpellStart()
    {
        base.SpellStart();
        Vector3 forward = owner.HKTransform.forward * attackRadio;
        Vector3 direction = owner.HKTransform.position + forward;
        // A temporary object carries the spawn position for the effect and is destroyed once
        // HKExecuteEffect has returned.
        GameObject caretTarget = new GameObject("Target");
        caretTarget.transform.position = direction;
        if (null != owner)
            caretTarget.transform.position = owner.HKTransform.position;
        HKEffectDataBase tmpEffectParams = new HKEffectDataBase() { path = "FX/CH/CH_Holy_Light/FX_CH_Holy_Light_Skill_ChaoDu", IsRelativelyCoordinate = true };
        effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(tmpEffectParams, caretTarget);
        GameObject.Destroy(caretTarget);
        vp_Timer.In(0.5f, () =>
        {
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.2f, 0.4f, 0.2f, 0.2f);
        });
        if (null != effectGo)
        {
            // Six iterations run one second apart after a 1 s delay, so ticks fall at 1, 2, 3, 4,
            // 5 and 6 s.
            vp_Timer.In(1f, new vp_Timer.ArgCallback((object a) =>
            {
                // Unity's overloaded null test is true for destroyed objects, so a tick after the
                // effect is removed returns without hitting or healing.
                if (null == effectGo || null == effectGo.transform)
                    return;
                if (null == owner)
                    return;
                List<HKSpriteL> mTargetSpriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(effectGo.transform, 0f, attackRadio, 180f, owner, HKSpriteDefine.HKSpritePower.Enemy);
                List<HKSpriteL> friendSpriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(effectGo.transform, 0f, attackRadio, 180f, owner, HKSpriteDefine.HKSpritePower.Friendly);
                if (null != mTargetSpriteLs && mTargetSpriteLs.Count > 0)
                {
                    foreach (HKSpriteL curSpirte in mTargetSpriteLs)
                    {
                        if (null == curSpirte)
                            continue;
                        HKAttackParams tmpAttackParams = PackageAttackParams(owner, curSpirte);
                        tmpAttackParams.spellHitInfo = new HitForceInfo()
                        {
                            hitBackForce = 8f,
                            hitDownForce = 8f,
                            hitForce = 10f
                        };
                        CallInjuredFunction(tmpAttackParams);
                    }
                }
                //当技能范围内有友方单位时候，回复友方单位的血量 加血量的 3%
                if (null != friendSpriteLs && friendSpriteLs.Count > 0)
                {
                    foreach (HKSpriteL friend in friendSpriteLs)
                    {
                        if (null == friend)
                            continue;
                        // The heal is 3% of max HP, truncated to int. For example, 1000 max HP
                        // gives 30 per tick and 180 over six ticks, while max HP below 34 gives 0.
                        int hpAdd = (int)(friend.Data.hp_max * 0.03f);
                        friend.AddSpriteHP(hpAdd);
                    }
                }
            }), null, 6, 1f);
        }
    }
    public override void SpellEnd()
    {
        base.SpellEnd();
    }
}
