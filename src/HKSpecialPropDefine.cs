/// <summary>
/// 特殊道具(货币)id, 与属性键相同
/// </summary>
public enum HKSpecialPropDefine
{
    Energy = HKSpritePropertyDefine.CURR_SP,        //体力
    Exp = HKSpritePropertyDefine.CURR_EXP,          //经验
    Coin = HKSpritePropertyDefine.CURR_GOLD,        //金币
    Diamond = HKSpritePropertyDefine.CURR_DIAMOND,  //钻石
}
