/// <summary>
/// 角色属性编号. The values are the property keys of HKSpritePropertyDefine where one exists, so a
/// HKProperty.propertyKey can be looked up directly (Table_MagicLimitModel.GetMagicLimit); the
/// attributes with no property key take their own numbers from 200 on.
/// </summary>
public enum HKRoleAttribute
{
    MAXHP = HKSpritePropertyDefine.MAX_HP,                          //血量上限
    HP = HKSpritePropertyDefine.CURR_HP,                            //血量
    SP = HKSpritePropertyDefine.MAX_SP,                             //SP
    SOLDIER = HKSpritePropertyDefine.TURNED_LIFE_TIME,              //回合动作时机
    ACK = HKSpritePropertyDefine.ATTACK,                            //物理攻击
    DEF = HKSpritePropertyDefine.DEFENCE,                           //物理防御
    CRI = HKSpritePropertyDefine.CRT,                               //暴击
    ANTI_CRI = HKSpritePropertyDefine.CRT_RESISTANCE,               //暴抗
    CRIHURTADD = HKSpritePropertyDefine.CRT_MAGNIFICATION,          //暴击伤害
    ANTI_CRIHURTADD = HKSpritePropertyDefine.CRT_MAGNIFICATION_REDUCTION, //暴击伤害减免
    MOVE = HKSpritePropertyDefine.MOVE_SPEED,                       //速度
    SPEED = HKSpritePropertyDefine.ATTACK_SPEED,                    //行动速度
    ELEMENT_FIRE = HKSpritePropertyDefine.ELMENT_FIRE,              //火属性
    ELEMENT_THUNDER = HKSpritePropertyDefine.ELMENT_THUNDER,        //雷属性
    ELEMENT_POISON = HKSpritePropertyDefine.ELMENT_POISON,          //毒属性
    ELEMENT_LIGHT = HKSpritePropertyDefine.ELMENT_LIGHT,            //光属性
    ELEMENT_ICE = HKSpritePropertyDefine.ELMENT_ICE,                //冰属性
    ELEMENT_WIND = HKSpritePropertyDefine.ELMENT_WIND,              //风属性
    HURTADD = 200,                                                  //伤害加成
    HURTREDU,                                                       //伤害减免
    N_HEAL_ADD,                                                     //治疗加成
    HEAL_ADD,                                                       //受治疗加成
    MAGICATK,                                                       //法术攻击
    RECOVERHP,                                                      //生命恢复
    IDENTITY,                                                       //身份(大攻击类型)
    TYPE,                                                           //职业(小攻击类型)
    PHY_ADD,                                                        //物理加成
}
