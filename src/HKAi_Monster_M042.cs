/// <summary>
/// Boss CH_M042 Ai: it fights with the plain battle behaviour, the
/// same routine HKAi_Behavior gives a boss that has no script.
/// </summary>
public class HKAi_Monster_M042 : HKAiGroupNode
{
    public HKAi_Monster_M042(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override string GetName()
    {
        return "Boss CH_M042";
    }

    public override void Enter()
    {
        base.Enter();
        AddSubNode(new HKAi_BattleBehavior(ownerL));
    }
}
