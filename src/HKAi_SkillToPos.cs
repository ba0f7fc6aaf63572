/********************************************************************
	created:	2018/12/7
	created:	7:12:2018   10:19
	filename: 	D:/Game/Main/Projects/Scripts/Solnoro_Ai/Node/BasicNode/HKAi_SkillToPos.cs
	file path:	D:/Game/Main/Projects/Scripts/Solnoro_Ai/Node/BasicNode
	file base:	HKAi_SkillToPos
	file ext:	cs
	
	purpose:	技能移动到某个点
*********************************************************************/
using System;
using UnityEngine;

/// <summary>
/// Casts a movement spell by id and, from the stage callback, gives the HKSpell_5011 looked up by
/// the callback's id the destination toPos.
/// </summary>
public class HKAi_SkillToPos : HKAiNode
{

    private readonly int spellId;
    private Vector3 toPos;
    public HKAi_SkillToPos(HKSpriteL _spriteMonsterL, int _spellId, Vector3 _toPos) : base(_spriteMonsterL)
    {
        this.spellId = _spellId;
        this.toPos = _toPos;
    }

    public override string GetName()
    {
        return "节点：技能移动到某地";
    }

    public override NodeState Process()
    {
        // The cast is issued only once, on the first tick; the node then reports Active until the
        // callback sets Completion.
        if (currentNodeState == NodeState.Wait)
        {
            // Active is set before SpellByIdWithFunction, so a callback that runs during that call
            // is not overwritten with Active afterwards.
            currentNodeState = NodeState.Active;
            this.ownerL.SpellByIdWithFunction(spellId, new HKSpellActionStage(new Action<int>((int _id) =>
            {
   
                var _spell = this.ownerL.GetSpellDataById(_id) as HKSpell_5011;
                // Spell data that is missing or is not an HKSpell_5011 is logged, and the node
                // completes without setting a destination.
                if (_spell == null)
                {
                    HKDebug.Log(this.GetName() + "没有找到移动技能:" + _id, "r", "AI");
                    currentNodeState = NodeState.Completion;
                    return;
                }

                // toPos is written inside the callback passed as the first HKSpellActionStage
                // argument.
                _spell.toPos = toPos;
                currentNodeState = NodeState.Completion;
            }), null, null, null));
        }

        return currentNodeState;
    }
}
