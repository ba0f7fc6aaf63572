/*
 * Runs a boss on the shared battle sub-node with spell 5057 installed. At the health event at 0.5,
 * it unloads all spells and installs 5059 together with 5057, leaving the sub-node to use the new
 * set.
 */
using UnityEngine;

/// <summary>
/// 噬血乌巴Boss Ai
/// </summary>
public class HKAi_Monster_M027:HKAiGroupNode
{
    public HKAi_Monster_M027(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {

    }


    public override void Enter()
    {
        base.Enter();
        AddSubNode(new HKAi_BattleBehavior(ownerL));
        ownerL.UnloadAllSpell();
        ownerL.LearnAndInstallByid(5057, 1);
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.5f, () =>
        {
            ownerL.UnloadAllSpell();
            ownerL.LearnAndInstallByid(5059, 1);
            ownerL.LearnAndInstallByid(5057, 1);
        });
    }
}
