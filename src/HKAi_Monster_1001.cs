/*
 * Gives monster 1001 a final charge attack. Enter adds a standard HKAi_BattleBehavior and hooks
 * the health perception at 0.2. When that event fires, the behaviour nodes are removed, the
 * action-name spell table is cleared, spell 5098 is learned and kept in Spell_5098, and needBang
 * is set. From then on, Process makes the monster sprint at its target and cast 5098 once it is
 * close enough or has charged long enough. After that, control returns to the base group
 * processing.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
/********************************************************************
	created:	2018/8/27 17:06:55
	file base:	HKAi_Monster_1001
	file ext:	cs
	
	purpose:	【节点：】1001 自定义AI
*********************************************************************/
public class HKAi_Monster_1001 : HKAiGroupNode
{

    private bool needBang = false;
    private HKSpellDataL Spell_5098;
    /// <summary>
    /// BangSpan holds the seconds spent charging, summed from Time.deltaTime.
    /// </summary>
    private float BangSpan = 0;
    public HKAi_Monster_1001(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override string GetName()
    {
        return "【节点：】 1001 自定义AI";
    }

    public override void Enter()
    {
        base.Enter();
        //小怪血量为20%时释放技能
        AddSubNode(new HKAi_BattleBehavior(ownerL));

        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.2f, () =>
        {
            //将行为删除，释放技能
            RemoveAllSubNodes();
            //卸载所有技能
            ownerL.installedWithActionNameHashSpells.Clear();
            //播放技能5098.
            ownerL.LearnAndInstallByid(5098, 1);
            RemoveAllSubNodes();
            needBang = true;
            // The spell is looked up by id after LearnAndInstallByid. If it is not found,
            // Spell_5098 stays null and Process falls back to the base group.
            foreach (var bbd in ownerL.InstalledWithActionNameHashSpells.Values)
            {
                if (bbd.Data.id == 5098)
                {
                    Spell_5098 = bbd;
                }
            }
        });
    }

    public override NodeState Process()
    {
        if (needBang && Spell_5098 != null)
        {
            if (ownerL.Behavior != null && ownerL.Behavior.targetSpriteL != null)
            {
                // RunFasterAction only starts from idle, but the turn toward the target happens
                // every tick.
                if (ownerL.IsIdle())
                    //飞奔过去
                    ownerL.RunFasterAction(8f);
                ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform, 0.25f);
                var _dis = Vector3.Distance(ownerL.HKTransform.position, ownerL.Behavior.targetSpriteL.HKTransform.position);
                // Early cast after more than 1 second of charging within 2 units; for example, at
                // 1.5 s and 1.8 units it fires now. Otherwise it fires once BangSpan exceeds 3
                // seconds, at any distance.
                if (BangSpan > 1 && _dis < 2f)
                {
                    ownerL.Behavior.CastSpell(Spell_5098);
                    needBang = false;
                }
                //否则飞奔一段时间后释放
                BangSpan += Time.deltaTime;
                if (needBang)
                {
                    if (BangSpan > 3)
                    {
                        ownerL.Behavior.CastSpell(Spell_5098);
                        needBang = false;
                    }
                }


            }



            return NodeState.Active;
        }
        return base.Process();
    }
}
