/// <summary>
/// 技能类型 (技能表 skill_type, HKSpellDataBase.SpellTypeList)
/// </summary>
public enum CharacterSpellType
{
    CST_MELEE = 0,      //近战伤害技
    CST_SPELL = 1,      //法术伤害技
    CST_EVASIVE = 2,    //闪避(抵抗)技
    CST_BKG = 3,        //霸体(抵抗)技
}
