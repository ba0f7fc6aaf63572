/// <summary>
/// 精灵模型加载类型，决定 HKLoadSpriteManager 从哪个目录加载
/// </summary>
public enum SpriteLoadType
{
    HKHero,
    Monster,
    Boss,
    NPC,
    Equip,
    Bullet,
    Map,
    ScnenItem,
}
