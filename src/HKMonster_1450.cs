/// <summary>
/// 雪睛犬: the summon of spell 3012. It fights on its summoner's side and keeps who summoned it:
/// damage it deals is counted for the summoner (parentId), and its spells take the summoner's
/// attack (parentSprite).
/// </summary>
public class HKMonster_1450 : HKSpriteMonsterL
{
    /// <summary>
    /// 召唤者的数据id
    /// </summary>
    public int parentId;

    /// <summary>
    /// 召唤者
    /// </summary>
    public HKSpriteL parentSprite;
}
