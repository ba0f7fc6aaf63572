/********************************************************************
	created:	2018/9/11 10:35:21
	file base:	HKAi_PlaySkill
	file ext:	cs
	
	purpose:	行为树节点：1释放一个技能

*********************************************************************/
public class HKAi_PlaySkill : HKAiNode
{
    //技能id
    private readonly int spellID = -1;

    public HKAi_PlaySkill(HKSpriteL _spriteMonsterL, int _id) : base(_spriteMonsterL)
    {
        this.spellID = _id;
    }

    public override string GetName()
    {
        return "节点：释放一个技能";
    }

    public override NodeState Process()
    {
        // All setup happens on the first tick, while the node is in Wait; later ticks only run
        // base.Process until Completion is set.
        if (currentNodeState == NodeState.Wait)
        {
            //首先转向aiCharacter.map.transform
            if (ownerL.Behavior.targetSpriteL != null)
                ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform, 0.5f);
            HKSpellDataL l_spell = null;
            // The spell is found by Data.id among InstalledWithActionNameHashSpells, taking the
            // first match.
            foreach (var i in ownerL.InstalledWithActionNameHashSpells)
            {
                if (i.Value.Data.id == spellID)
                {
                    l_spell = i.Value;
                    break;
                }
            }
            //如果l_action不为null.释放
            if (l_spell != null)
            {
                // Completion is set by the cast callback or, if that has not happened within 3
                // seconds, by the DelayExecute callback, so the node finishes either way.
                ownerL.Behavior.CastSpell(l_spell, () =>
                {
                    this.currentNodeState = NodeState.Completion;
                });
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(3.0f, delegate()
                {
                    if (currentNodeState != NodeState.Completion)
                    {
                        currentNodeState = NodeState.Completion;
                    }
                });
            }
            else
            {

                HKDebug.Error("没有找到技能数据，技能ID：" + spellID, "AI");
                // A missing spell logs an error and fails the node at once, without casting.
                currentNodeState = NodeState.Failed;
                return currentNodeState;
            }
            currentNodeState = NodeState.Active;
        }

        return base.Process();
    }
}
