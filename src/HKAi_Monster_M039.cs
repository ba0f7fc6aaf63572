/// <summary>
/// Boss CH_M039 Ai: it fights with the plain battle behaviour, the
/// same routine HKAi_Behavior gives a boss that has no script.
/// </summary>
public class HKAi_Monster_M039 : HKAiGroupNode
{
    public HKAi_Monster_M039(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override string GetName()
    {
        return "Boss CH_M039";
    }

    public override void Enter()
    {
        base.Enter();
        AddSubNode(new HKAi_BattleBehavior(ownerL));
    }
}
