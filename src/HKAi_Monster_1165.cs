/*
 * Drives event monster 1165 by casting a random installed spell at its target whenever it is idle.
 * If no target is set, the hero from HKSpriteManager becomes the target. An index is then drawn
 * over InstalledWithActionNameHashSpells, and the loop walks the values to that position, turns
 * toward the target and casts.
 */
using System;
using UnityEngine;
/********************************************************************
	created:	2018/8/27 17:05:53
	file base:	HKAi_Monster_1165
	file ext:	cs
	
	purpose:	【节点：】 1165 奎罗米特事件AI
*********************************************************************/
public class HKAi_Monster_1165 : HKAiGroupNode
{

    public HKAi_Monster_1165(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override string GetName()
    {
        return "【节点：】 1165 奎罗米特事件AI";
    }

    public override void Enter()
    {
        base.Enter();
    }


    public override NodeState Process()
    {

        if (!ownerL.IsIdle())
        {
            return NodeState.Active;
        }
        if (ownerL.Behavior.targetSpriteL == null)
        {
            ownerL.Behavior.targetSpriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        }
        var l_sd = ownerL.InstalledWithActionNameHashSpells.Values;
        // With 4 spells, pos is 0 to 3, and the values are walked with a counter instead of being
        // indexed. With none installed, the loop casts nothing.
        int pos = UnityEngine.Random.Range(0, l_sd.Count);
        int index = 0;
        foreach (var k in ownerL.InstalledWithActionNameHashSpells.Values)
        {
            if (pos == index)
            {
                ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform, 0.5f);
                ownerL.Behavior.CastSpell(k, null);
                break;
            }
            index++;
        }
        return NodeState.Active;
    }
}
