/*
 * Runs the physical attack of a spell. AttackStartNode and AttackEndNode open and close the
 * owner's attack collision. When the configured entry time is zero, they also move the stage
 * straight to A2 or A3. Each collision passed to SpriteCollisionEvent is counted per target in
 * parent.attackSprites and capped by attackNumber. It is then turned into attack parameters:
 * shaped by the first hit-move entry, an optional knock-down and the first screen-shake entry,
 * then sent to parent.CallInjuredFunction. Without phyAttackParams the collision handler returns
 * at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKSpellPhysics : HKSpellAttackBaseLogic {

    private AttackParamsPhysics physicsParasm;

    public HKSpellPhysics(HKSpellBaseDataL _parent) : base(_parent) {
        HKDebug.Log(parent.Data.skill_name_i18n + ":技能物理攻击类型初始化");

        //初始化参数
        if (parent.LocalData != null && parent.LocalData.phyAttackParams != null &&
            parent.LocalData.phyAttackParams.Count > 0) {
            // Only the first physics parameter entry is used.
            physicsParasm = parent.LocalData.phyAttackParams[0];
        }
    }

    public override void AttackStartNode() {
        base.AttackStartNode();
        //判断是否进入A2阶段
        if (parent.LocalData!=null&&parent.LocalData.enterA2Time == 0.0f) {
            parent.AttackStage = HKSpellDefine.SpellPlayStage.A2;
        }
        if (parent.Owner != null) {
            parent.Owner.OpenOrCloseAttackCollision(true);
        }
    }

    public override void AttackEndNode() {
        base.AttackEndNode();
        //判断是否进入A3阶段
        if (parent.LocalData!=null&&parent.LocalData.enterA3Time == 0.0f) {
            parent.AttackStage = HKSpellDefine.SpellPlayStage.A3;
        }
        if (parent.Owner != null) {
            parent.Owner.OpenOrCloseAttackCollision(false);
        }
    }

    //技能物体碰撞事件
    public void SpriteCollisionEvent(HKSpriteL _spriteL) {
        if (physicsParasm == null) return;
        //判断目标作用数量是否已达到上限
        List<HKSpriteL> _attackSpriteList = null;
        // The list under the target's LocalId grows by one per accepted collision. With
        // attackNumber 3, the first hit creates a one-item list, the next two grow it to 3, and
        // the fourth returns early.
        if (parent.attackSprites.TryGetValue(_spriteL.LocalId, out _attackSpriteList)) {
            if (_attackSpriteList.Count >= physicsParasm.attackNumber) {
                return;
            }
            //存储相应数据
            _attackSpriteList.Add(_spriteL);
        }
        else {
            // On a target's first hit _attackSpriteList stays null, so the knock-down check below
            // never triggers on that hit.
            parent.attackSprites.Add(_spriteL.LocalId,new List<HKSpriteL>(){_spriteL});
        }
        //打包技能参数
        HKAttackParams _attackParams = parent.PackageAttackParams(parent.Owner, _spriteL);
        //根据数据来改造
        if (parent.LocalData != null && parent.LocalData.hitMoveParamses != null &&
            parent.LocalData.hitMoveParamses.Count > 0) {
            IHitParams _hitParams = parent.LocalData.hitMoveParamses[0];
            if (_hitParams != null) {
                _attackParams = parent.AttackHitAboutExecute(_hitParams, _attackParams);
            }
        }

        //击下怪
        if (physicsParasm.attackDownNumber!=-1&&_attackSpriteList!=null && _attackSpriteList.Count >= physicsParasm.attackDownNumber) {
            _attackParams.spellHitInfo.hitDownForce += 5f;
            HKDebug.Log("attack params spell hit info hit down force = " + _attackParams.spellHitInfo.hitDownForce);
            _attackParams.hitBackSpeed = 20f;
            _attackParams.hitBackDuration = 0.3f;
        }
        _attackParams = parent.ResetHitInfo(_attackParams);
        // The shake duration is zeroed, so no shake duration remains unless an AttackShakeScreens
        // entry replaces the whole vector below.
        _attackParams.shakeScreenParams.w = 0f;
        //根据数据来改造抖动效果
        if (parent.LocalData != null && parent.LocalData.AttackShakeScreens != null && parent.LocalData.AttackShakeScreens.Count > 0) {
            AttackParamsShakeScreen _attackParamsShake = parent.LocalData.AttackShakeScreens[0];
            if (_attackParamsShake != null) {
                _attackParams.shakeScreenParams = new Vector4(_attackParamsShake.x, _attackParamsShake.y, _attackParamsShake.z, _attackParamsShake.duration);
            }
        }
        if (HKCommondSetting.FightDebug) {
            HKDebug.Log("attack Params dam = " + _attackParams.dam.damNum);
        }
        //调用技能碰撞函数
        parent.CallInjuredFunction(_attackParams);
    }

}
