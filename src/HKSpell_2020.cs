/*
 * On a key frame, pulls nearby non-elite enemies toward the owner. Each enemy found in a Line area
 * with the values 3 and 10 is turned to face the owner. It is then moved along its own forward for
 * a time based on its distance. When the move finishes, the enemy gets buff 1011 and takes a hit.
 * Enemies whose type is Elite or higher are left untouched.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 定风止雨 战士9技能1
/// </summary>
public class HKSpell_2020 : HKSpellDataL
{
    public HKSpell_2020(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_2020(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }


    public override void AttackKeyFrame()
    {
        //获取当前目标列表
        List<HKSpriteL> spriteList = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(
           owner.HKTransform, HKSpellDefine.AttackRangeType.Line, new float[] { 3f, 10f }, owner, HKSpriteDefine.HKSpritePower.Enemy);

        // A null result skips everything; no key frame state is kept between calls.
        if (null != spriteList)
        {
            foreach (HKSpriteL item in spriteList)
            {
                // Copied to a local so the completion callback keeps this specific enemy.
                HKSpriteL targetSprite = item;
                if (null == targetSprite)
                {
                    continue;
                }

                // Elite and higher grades are skipped.
                if (targetSprite.Data.m_type >= (int)HKSpriteDefine.HKMonsterTypes.Elite)
                {
                    continue;
                }

                //怪物面向玩家
                targetSprite.transform.LookAt(owner.HKTransform);

                //获取玩家和怪物之间的距离
                float distance = Vector3.Distance(owner.HKTransform.position, targetSprite.HKTransform.position);

                // Dividing by the same 30 passed to MoveByTime scales travel time with the gap;
                // for example, 12 units gives 0.4 s.
                float duration = distance / 30;

                //位移过程中互相看向对方
                HKToolsUtil.MoveByTime(targetSprite.gameObject, duration, 30, targetSprite.HKTransform.forward, true, () =>
                 {
                     // The buff and the hit come only after the pull finishes, not at the start of
                     // the key frame.
                     targetSprite.AddBuff(1011, 11, 0);

                     var myAttackParams = PackageAttackParams(owner, targetSprite);
                     CallInjuredFunction(myAttackParams);
                 });
            }
        }
    }
}
