/*
 * Empty group node that only names the hero's top-level AI; all other behaviour is inherited from
 * HKAiGroupNode.
 */
using UnityEngine;
public class HKAi_Hero : HKAiGroupNode
{
    public HKAi_Hero(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {

    }
    public override string GetName()
    {
        return "主角总AI";
    }
}
