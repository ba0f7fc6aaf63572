/*
 * Strafes the monster sideways while it keeps facing its target, for a little over one second.
 * Each tick it moves at 0.2, using RunLeft when isRight is true and RunRight otherwise. It also
 * rotates toward the target and adds the frame time to two timers. The end is checked only once
 * per 0.3-second span, and the node reports Completion at the first such check after runTime
 * exceeds 1 second.
 */
using UnityEngine;
/********************************************************************
	created:	2018/6/15
	created:	15:6:2018   15:55
	filename: 	D:/Solnoro/Main/Projects/Scripts/Solnoro_Ai/Node/BasicNode/HKAi_Translation.cs
	file path:	D:/Solnoro/Main/Projects/Scripts/Solnoro_Ai/Node/BasicNode
	file base:	HKAi_Translation
	file ext:	cs
	
	purpose:	看目标平移走
*********************************************************************/

public class HKAi_Translation : HKAiNode
{

    private GameObject targetGameObject;
    private bool isRight;
    private float spanTime;
    private float runTime;
    public HKAi_Translation(HKSpriteL _spriteMonsterL,bool _isRight) : base(_spriteMonsterL)
    {
        this.isRight = _isRight;
    }

    public override string GetName()
    {
        return "节点：看向目标平移";
    }

    public override NodeState Process()
    {
        var runSpeed = 0.2f;

        //运行
        if (isRight)
        {
            ownerL.RunLeft(runSpeed, false);
        }
        else
        {
            ownerL.RunRight(runSpeed, false);
        }

        // targetSpriteL is used without a check, so a target must be set before this node runs.
        ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform.position, 0.5f);


        spanTime += Time.deltaTime;
        runTime += Time.deltaTime;
        if (spanTime < 0.3f)
        {
            return NodeState.Active;
        }
        // spanTime restarts at 0 instead of subtracting 0.3, so each check lands slightly after
        // 0.3 s and the fourth one ends the node at roughly 1.2 s.
        spanTime = 0;
        if (runTime > 1.0f)
        {
            runTime = 0;
            return NodeState.Completion;
        }

        return NodeState.Active;
    }
}
