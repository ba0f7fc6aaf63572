/// <summary>
/// 服务器下发的一次伤害结果(100901)，由 HKSpriteL.SpriteInjuredNet 表现
/// </summary>
public class HKPlayerHurtCmdHandler
{
    public int sourceSpriteId;      //攻击者
    public int sourceType;
    public int targetSpriteId;      //受击者
    public int targetType;
    public int spellId;
    public int currentHP;           //受击后的血量
    public bool isDead;
    public bool isCrit;             //暴击
    public HKSpriteDefine.HKElementDefine elementType;
    public int buffcount;           //附加的buff数量
    public int[] buffIdLevels;      //buff id 与等级成对排列，长度为 buffcount * 2
}
