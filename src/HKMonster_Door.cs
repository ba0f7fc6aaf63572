using UnityEngine;

/// <summary>
/// 关卡中可以打破的物件(门、木桶等)：没有AI，总是可以被选为攻击目标，打破后掉落关卡的 BreakItem
/// </summary>
public class HKMonster_Door : HKSpriteMonsterL
{
    /// <summary>
    /// Sets up only data, animator and play action, then marks the object as an enemy so it can
    /// be attacked.
    /// </summary>
    public override void Init(HKSpriteData _spriteData, string _localId)
    {
        data = _spriteData;
        localId = _localId;

        if (null == animator)
            animator = GetComponent<Animator>();

        if (actionPlayAction == null)
        {
            actionPlayAction = new HKPlayAction(animator);
        }
        power = HKSpriteDefine.HKSpritePower.Enemy;
    }
}
