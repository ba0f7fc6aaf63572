/*
 * Runs a burrowing boss that alternates between the surface and underground using myState. The
 * first Process caches spells 5082, 5083 and 5084, targets the hero and sets Up. While Up, it
 * casts 5084 when the target is in range; after StayInTheSkyTime seconds on the surface,
 * RollingInTheDeep hides it and sets Down. While Down, CastSpell moves it to the target, shows a
 * warning and casts 5082 one second later. That spell's completion brings it back Up. Busy blocks
 * decisions during these transitions, and public_cd spaces out the decisions.
 */
using UnityEngine;

/// <summary>
/// 沙虫Boss Ai
/// </summary>
public class HKAi_Monster_M030:HKAiGroupNode
{
    enum MyState
    {
        Up,
        Down,
        Busy,
    }
    /// <summary>
    /// 锯齿猎手在地表停留时间
    /// </summary>
    private const int StayInTheSkyTime = 5;

    private bool hasCast5083 = false;
    /// <summary>
    /// Starts as Busy, so nothing acts until the first Process finishes setup and sets Up.
    /// </summary>
    private MyState myState = MyState.Busy;
    private float currentStayTime;
    private float publicCD = 0;

    private bool oldIsIdle =false;
    /// <summary>
    /// 5084 钻地，出现技能
    /// </summary>
    private HKSpellDataL spell5084 =null;
    private HKSpellDataL spell5083 = null;
    private HKSpellDataL spell5082 = null;

    public HKAi_Monster_M030(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
        // The surface timer first counts from construction and is reset each time the worm
        // emerges.
        currentStayTime = Time.time; 
    }

    public override string GetName()
    {
        return "独立AI：锯齿沙虫";
    }

    private void RollingInTheDeep()
    {
        HKEffectDataBase effectData = new HKEffectDataBase()
        {
            path = "FX/CH/CH_M030/FX_CH_M030_Back",
            IsRelativelyCoordinate = true
        };
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectData, this.ownerL.gameObject);
        ownerL.animator.Play("run");
        myState = MyState.Busy;
        hasCast5083 = false;
        // The CharacterController is turned off for the whole underground phase and turned back on
        // only in the completion callback of 5082.
        ownerL.GetComponent<CharacterController>().enabled = false;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, () => 
        { 
            ownerL.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
            ownerL.ShowOrHideByMeshRender(false,1, true);
            // Down is set only after the 1-second delay, so the worm stays Busy while the burrow
            // effect plays.
            myState = MyState.Down;
        });
    }
    private void CastSpell()
    {
        if (myState == MyState.Up)
        {
            if (spell5084 == null)
            {
                HKDebug.Error("Monster_4031 can't find Spell_5084.", "HKDEBUG");
                return;
            }
            if (ownerL.Behavior.toTargetDostamce <= spell5084.Data.spell_attack_distance)
            {
                ownerL.Behavior.CastSpell(spell5084, () =>
                {
                    myState = MyState.Up;
                });
                // Busy holds the worm until the completion callback of 5084 sets Up again.
                myState = MyState.Busy;
            }
        }
        else if (myState == MyState.Down)
        {
            // No null check is needed here because Process returns before this point when there is
            // no target. The worm lands 0.5 above the target's position.
            var pos = ownerL.Behavior.targetSpriteL.HKTransform.position;
            pos.y += 0.5f;
            ownerL.HKTransform.position = pos;
            // The move happens before this check, so if 5082 is missing the worm stays Down and is
            // moved again on each decision.
            if (spell5082 ==null)
            {
                HKDebug.Error("Monster_4031 can't find Spell5082", "HKDEBUG");
                return;
            }
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().AddEarlyWarring(ownerL.HKTransform.position, 10f, 1f, HKSpriteDefine.HKSpritePower.Enemy);
            // The 1-second delay gives the warning time to show before the emerge spell and the
            // mesh reappear.
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1.0f, () =>
            {
                ownerL.Behavior.CastSpell(spell5082, () =>
                {
                    myState = MyState.Up;
                    currentStayTime = Time.time;
                    ownerL.GetComponent<CharacterController>().enabled = true;
                    ownerL.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
                });

                ownerL.ShowOrHideByMeshRender(true,1, true);
            });
            myState = MyState.Busy;

        }
    }
    public override NodeState Process()
    {

        if (this.currentNodeState == NodeState.Idle)
        {
            foreach (var item in ownerL.installedWithActionNameHashSpells.Values)
            {
                switch (item.Data.id)
                {
                    case 5083:
                        this.spell5083 = item;
                        break;
                    case 5082:
                        this.spell5082 = item;
                        break;
                    case 5084:
                        this.spell5084 = item;
                        break;
                }
            }
            ownerL.Behavior.targetSpriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
            this.currentNodeState = NodeState.Active;
            myState = MyState.Up;
        }
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();
        // Example: with a public_cd of 2, decisions happen at most every 2 seconds. publicCD is
        // only reset below, after the Busy and no-target checks pass, so waiting frames do not
        // restart the cooldown.
        if (Time.time - publicCD < ownerL.Data.public_cd) { return NodeState.Active; }


        // 当锯齿猎手处于钻地状态时，下一条指令是释放。
        if (myState == MyState.Busy) return NodeState.Active;

        // 当目标丢失时，停止运行
        if (ownerL.Behavior.targetSpriteL == null)
        {
            return NodeState.Active;
        }

        publicCD = Time.time;
        if (myState == MyState.Up)
        {
            // Example: if the worm emerged at t=10, then at t=15.5 the gap of 5.5 exceeds 5 and it
            // burrows; at t=14 it tries 5084 instead.
            if (Time.time - currentStayTime > StayInTheSkyTime)
            {
                RollingInTheDeep();
            }
            else
            {
                CastSpell();
            }


        }
        else
        {
            CastSpell();
        }

        return NodeState.Active;
    }
}
