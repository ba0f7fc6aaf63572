/// <summary>
/// 战力定义
/// </summary>
public class HKPowerDefine
{
    /// <summary>
    /// 战力换算配置 (Table_PowerConfigModel.property_id) 即属性键
    /// </summary>
    public enum PowerConfigType
    {
        /// <summary>
        /// Each member takes its value from an HKSpritePropertyDefine key, so a property key read
        /// from the power table casts straight to this enum.
        /// </summary>
        POWER_CONFIGTYPE_HPMAX = HKSpritePropertyDefine.MAX_HP,                                      //血量
        POWER_CONFIGTYPE_PHYSICALATTACK = HKSpritePropertyDefine.ATTACK,                             //攻击力
        POWER_CONFIGTYPE_PHYSICALDEFENSE = HKSpritePropertyDefine.DEFENCE,                           //防御
        POWER_CONFIGTYPE_CRITICAL = HKSpritePropertyDefine.CRT,                                      //暴击
        POWER_CONFIGTYPE_CRITICALBREAK = HKSpritePropertyDefine.CRT_RESISTANCE,                      //暴击抵抗
        POWER_CONFIGTYPE_CRITICALDAMAGE = HKSpritePropertyDefine.CRT_MAGNIFICATION,                  //暴击倍率
        /// <summary>
        /// Only these seven properties have named members; a cast from any other key yields an
        /// unnamed value.
        /// </summary>
        POWER_CONFIGTYPE_CRITICALBREAKDAMAGE = HKSpritePropertyDefine.CRT_MAGNIFICATION_REDUCTION,   //暴击抵抗倍率
    }
}
