/*
 * Spawns child monsters for a spell whose owner is a monster. The constructor copies the spell's
 * mother attack parameters. When the owner is a HKSpriteMonsterL, it keeps it as the mother and
 * registers one HKChildInfo (child id and maximum count) per parameter through name-based calls on
 * the mother's childFixItem. On each key frame, KeyFrameNode reads the registered infos back from
 * childFixItem. For every entry not yet at its limit, it spawns one child at the owner's position,
 * links it to the mother and starts its AI. Registration happens only once, in the constructor, so
 * spawning depends on those infos already being stored in childFixItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKSpellMother : HKSpellAttackBaseLogic {

    private readonly HKSpriteMonsterL monsterMother;
    //父体的一些攻击参数集合
    private List<AttackParamsMother> attackMotherParams = new List<AttackParamsMother>();

    public HKSpellMother(HKSpellBaseDataL _parent) : base(_parent) {

        //初始化子体参数
        if (parent.LocalData != null && parent.LocalData.monsterAttackParams != null &&
            parent.LocalData.monsterAttackParams.Count > 0) {
            foreach (AttackParamsMother _attackParamse in parent.LocalData.monsterAttackParams) {
                attackMotherParams.Add(_attackParamse);
            }
        }

        //设置父体
        if(_parent != null && parent.Owner as HKSpriteMonsterL != null) {
            // Stays null when the owner is not a monster; the child-info loop below then
            // skips registration.
            monsterMother = (HKSpriteMonsterL) _parent.Owner;
        }
        //设置子体信息
        foreach (var _attackParams in attackMotherParams) {
            // With no mother the infos are still built but never registered, and KeyFrameNode's
            // mother check then makes every key frame spawn nothing.
            HKChildInfo _childInfo = new HKChildInfo();
            _childInfo.id = _attackParams.childId;
            _childInfo.max = _attackParams.subMaxNumber;
            if (monsterMother != null && monsterMother.childFixItem != null) {
                monsterMother.childFixItem.ExecuteMethodWithParams("AddChildInfo", new Type[] {typeof(HKChildInfo)}, _childInfo);
            }
        }
    }
    public override void KeyFrameNode() {
        base.KeyFrameNode();
        //根据子体信息生成子体
        if(monsterMother != null && monsterMother.childFixItem != null) {
            // GetChildInfo must return a Dictionary<int,HKChildInfo>; any other result, including
            // null, skips spawning for this key frame.
            object _objectChildInfos = monsterMother.childFixItem.ExecuteMethod("GetChildInfo");
            if(_objectChildInfos != null && _objectChildInfos is Dictionary<int,HKChildInfo>) {
                Dictionary<int,HKChildInfo> _childInfos = (Dictionary<int, HKChildInfo>) _objectChildInfos;
                foreach (KeyValuePair<int,HKChildInfo> _kvp in _childInfos) {
                    HKChildInfo _childInfo = _kvp.Value;

                    if (_childInfo == null) {
                        continue;
                    }
                    // The limit check is asked about the dictionary key, while the spawn below
                    // uses _childInfo.id.
                    object objectContainsChildById =
                        monsterMother.childFixItem.ExecuteMethodWithParams("IsMaxChildrenByModelId",
                            new Type[] {typeof(int)}, _kvp.Key);
                    // The name-based call must hand back a CLRSharp.VBox; a result of any other
                    // type makes this cast throw.
                    bool isMaxChildren = ((CLRSharp.VBox) objectContainsChildById).ToBool();
                    //如果子体未达到上限则生成一个
                    if (!isMaxChildren) {
                        // At most one child per entry is spawned on each key frame, so an entry
                        // with max 3 needs at least three key frames to fill from zero.
                        HKSpriteMonsterL _monster = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(_childInfo.id,parent.Owner.HKTransform.position, Vector3.zero,-1,true);
                        if (_monster != null) {
                            _monster.monsterParent = monsterMother;
                            // The child is linked both ways, through monsterParent and through
                            // AddChild on the mother, before its AI is created and entered.
                            monsterMother.childFixItem.ExecuteMethodWithParams("AddChild", new Type[] { typeof(HKSpriteMonsterL) }, _monster);
                            _monster.Behavior = new HKAi_Behavior(_monster);
                            _monster.Behavior.Enter();
                        }
                    }
                }
                
            }

        }
        
    }
}
