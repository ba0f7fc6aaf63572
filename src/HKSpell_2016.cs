/*
 * Rolls the owner forward for 1.5 s with a spinning-blade effect. During the roll, collision
 * between the hero and sprite layers is switched off. A 0.2 s repeating timer hits enemies in a
 * line area in front of the owner, and the area moves with the owner. attackTargets, keyed by
 * instance id, makes sure each enemy is hit at most once per cast. A second timer ends the roll:
 * it fires the animator stop trigger, destroys the effect and turns layer collision back on.
 * SpellEnd has an empty body here, so all of that cleanup depends on the 1.5 s timer firing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 斩刀割草 战士6技能
/// </summary>
public class HKSpell_2016 : HKSpellDataL
{
    /// <summary>
    /// 英雄层级
    /// </summary>
    private const string heroLayer = "HKHeroLayer";

    /// <summary>
    /// 怪物层级
    /// </summary>
    private const string spriteLayer = "HKSpriteLayer";

    //特效
    private GameObject effectGameObject;

    /// <summary>
    /// 翻滚持续时间
    /// </summary>
    private float rollDurationTime = 1.5f;

    /// <summary>
    /// 时间间隔 执行一次对攻击的人做伤害
    /// </summary>
    private float intervalAttackSpace = 0.2f;

    /// <summary>
    /// 存储攻击的目标,以防止旋转刀刃过程中对单一玩家进行多次伤害
    /// </summary>
    private Dictionary<string, HKSpriteL> attackTargets = new Dictionary<string, HKSpriteL>();

    public HKSpell_2016(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_2016(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        // Clearing here is what allows enemies hit in the previous cast to be hit again.
        attackTargets.Clear();

        HKEffectDataBase effectDataBase = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/CH_H002_Woman_Skill_Xuanren",
            effectBindPosType = EffectBindPosType.None
        };

        //播放特效
        this.effectGameObject = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBase, owner.gameObject);

        // IgnoreLayerCollision is a global physics setting, so it affects every object in these
        // two layers, not just the owner. It stays off until the end timer turns it back on.
        if (null != owner)
        {
            //忽略层级碰撞
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer(heroLayer), LayerMask.NameToLayer(spriteLayer));

            //添加位移
            HKToolsUtil.MoveByTime(owner.HKTransform.gameObject, this.rollDurationTime, 8, owner.HKTransform.forward);

            //改变当前状态
            owner.HKAnimator.SetBool("xuanfeng_stop", false);

            //间隔执行,
            vp_Timer.In(0f, _a =>
            {
                //此步骤是为了不断更新该技能所影响敌人的检测块的位置

                //获取目标列表
                List<HKSpriteL> list = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().
                    GetSpriteByParams(owner.HKTransform, HKSpellDefine.AttackRangeType.Line, new float[] { 6f, 3f }, owner, HKSpriteDefine.HKSpritePower.Enemy);

                // The tick count is (int)(1.5 / 0.2), which truncates 7.5 to 7 runs at 0, 0.2, …,
                // 1.2 s. The search is repeated each time so the area follows the moving owner.
                foreach (HKSpriteL item in list)
                {
                    if (null == item)
                    {
                        continue;
                    }

                    // Uses the GameObject instance id, which is unique per live object, as the
                    // dedupe key.
                    string targetKey = item.gameObject.GetInstanceID().ToString();
                    if (attackTargets.ContainsKey(targetKey))
                    {
                        // Already hit during this cast; later ticks skip it even though it is
                        // still in the area.
                        continue;
                    }
                    attackTargets.Add(targetKey, item);

                    HKAttackParams myAttackParams = PackageAttackParams(owner, item);

                    myAttackParams.spellHitInfo = new HitForceInfo() { hitForce = 10.0f, hitBackForce = 10.0f, hitDownForce = 10.0f };
                    // Pushes every target along the roll direction rather than away from the
                    // owner's centre.
                    myAttackParams.hitDirection = owner.HKTransform.forward;
                    myAttackParams.hitBackSpeed = 20;

                    CallInjuredFunction(myAttackParams);
                }

            }, null, (int)(this.rollDurationTime / this.intervalAttackSpace), this.intervalAttackSpace);

            //一定时间后结束技能
            vp_Timer.In(rollDurationTime, () =>
            {
                // Runs at 1.5 s, the same moment the move started above is set to finish.
                if (null != owner.HKAnimator)
                {
                    owner.HKAnimator.SetTrigger("xuanfeng_stop");
                }

                // After the effect is removed, the second IgnoreLayerCollision call with false
                // restores collision for both layers.
                if (null != effectGameObject)
                {
                    Object.Destroy(effectGameObject);
                }

                //添加层级碰撞
                Physics.IgnoreLayerCollision(LayerMask.NameToLayer(heroLayer), LayerMask.NameToLayer(spriteLayer), false);
            });
        }
    }

    public override void SpellEnd()
    {

    }
}
