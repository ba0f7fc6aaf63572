/// <summary>
/// 属性定义
/// </summary>
public class HKPropertyDefine
{
    /// <summary>
    /// 人物基础属性键 (HKProperty.propertyKey)
    /// </summary>
    public enum HKAttributeType
    {
        personal_str = 201,     //力量
        personal_agi = 202,     //敏捷
        personal_tec = 203,     //技巧
        personal_end = 204,     //耐力
        personal_vit = 205,     //体力
        personal_phy_mag = 206, //物理、魔法攻击力修正值
    }
}
