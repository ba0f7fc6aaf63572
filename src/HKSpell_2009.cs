/*
 * A vanishing attack. The key frame runs AutoFindTarget before the base key-frame logic.
 * AttackEndEvent hides the owner's meshes and plays a disappearance effect, at most once per cast.
 * SpellEnd destroys the owner's whole GameObject.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class HKSpell_2009 : HKSpellDataL
{
    /// <summary>
    /// Reset in SpellStart and set by the first AttackEndEvent, so later calls in the same cast
    /// return at once.
    /// </summary>
    public bool isExecuteAttackEnd;
    public HKSpell_2009(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }
    public HKSpell_2009(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        isExecuteAttackEnd = false;
    }

    public override void AttackKeyFrame()
    {
        // Running AutoFindTarget first lets the base key-frame logic work from the freshly found
        // target.
        AutoFindTarget();
        base.AttackKeyFrame();
    }

    public override void AttackEndEvent()
    {
        if (isExecuteAttackEnd)
        {
            return;
        }
        if (null != this.owner)
        {
            this.owner.ShowOrHideByMeshRender(false);
        }
        HKEffectDataBase hkeffectDataBase = new HKEffectDataBase();
        hkeffectDataBase.path = "FX/CH/CH_H002_Woman/CH_H002_Woman_XiaoShi";
        hkeffectDataBase.IsRelativelyCoordinate = true;
        hkeffectDataBase.relativelybindLocalAngle = true;
        if (this.owner != null)
        {
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(hkeffectDataBase, this.owner.gameObject);
        }
        isExecuteAttackEnd = true;
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
        // Runs after base.SpellEnd and removes the casting sprite itself from the scene, not just
        // its effects.
        UnityEngine.Object.Destroy(this.owner.gameObject);
    }
}
