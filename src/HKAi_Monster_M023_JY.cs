/*
 * Runs a boss on the shared battle sub-node. When the health event at 0.5 fires, it asks for one
 * reachable position nearby and spawns monster 1225 there, then gives it a new HKAi_Behavior and
 * enters it at once. hasCallChild is set only inside the position callback, so later health events
 * skip the summon once it has happened.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 噬血乌鸦Boss（机械雕）
/// </summary>
public class HKAi_Monster_M023_JY:HKAiGroupNode
{

    private bool hasCallChild = false;
    public HKAi_Monster_M023_JY(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {

    }

    public override void Enter()
    {
        base.Enter();
        AddSubNode(new HKAi_BattleBehavior(ownerL));
        // 当生命值低于50%时，召唤1只噬血乌鸦到身边
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.5f, () =>
        {
            if (hasCallChild) return;
            HKFindTools.GetPosInRangeBySpriteMove(ownerL.HKTransform.position, 30, 8, 1, (List<Vector3> poese) =>
            {
                // Uses the first returned position, so the callback needs at least one entry.
                var pos = poese[0];
                var sprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(1225, pos, this.ownerL.transform.localEulerAngles);
                sprite.Behavior = new HKAi_Behavior(sprite);
                sprite.Behavior.Enter();
                this.hasCallChild = true;

            });


        });
    }

}
