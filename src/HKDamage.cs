/*
 * Computes one attack's damage from attacker and defender stats and a skill, in this order:
 * skill-scaled attack, a random critical roll, a defence-reduced base damage, an optional
 * element-counter bonus, then a random spread of plus or minus 5%. GetAttackNum returns its result
 * in a shared DamHandle instance that each call resets and reuses, so callers must read it before
 * the next calculation. The element counter cycle is Ice > Fire > Wind > Thunder > Light > Poison
 * > Ice. CheckElmentDam tests that cycle and GetSuppressElement returns the element a given one
 * beats.
 */
using UnityEngine;

//动态设计思想：规则=>数据
//伤害运算的规则也是一个过滤器的过程①
public class HKDamage {
    /// <summary>
    /// 动态数据和规则的验证器
    /// </summary>
    public class DamHandle {
        /// <summary>
        /// Single shared instance; its fields are overwritten by every GetAttackNum call.
        /// </summary>
        private static DamHandle damHandle;

        /// <summary>
        /// 伤害数量
        /// </summary>
        public int damNum;
        /// <summary>
        /// 伤害类型
        /// </summary>
        public HKSpellDefine.SpellDamType damType;
        /// <summary>
        /// 元素类型
        /// </summary>
        public HKSpriteDefine.HKElementDefine elementType;
        /// <summary>
        /// 当前评估
        /// </summary>
        public HKSpriteDefine.HKSpritePower power;

        /// <summary>
        /// 单例模式
        /// </summary>
        /// <returns></returns>
        public static DamHandle getInstance() {
            if (damHandle == null) {
                damHandle = new DamHandle();
            }
            // Reset on every fetch so values from the previous hit do not carry over; power is not
            // reset here.
            damHandle.damType = HKSpellDefine.SpellDamType.Normal;
            damHandle.damNum = 0;
            damHandle.elementType = HKSpriteDefine.HKElementDefine.None;
            return damHandle;
        }
    }

    public static bool isDebug = false;
    /// <summary>
    /// Non-None element arguments replace that side's strongest element. A _spellLevel of -1 means
    /// the level is looked up from the player's spell data for this skill.
    /// </summary>
    public static DamHandle GetAttackNum(
        HKSpriteData _from, HKSpriteData _to,
        HKSpellDataBase _spellData, HKSpriteDefine.HKElementDefine _fromElmentType = HKSpriteDefine.HKElementDefine.None, HKSpriteDefine.HKElementDefine _toElmentType = HKSpriteDefine.HKElementDefine.None, int _spellLevel = -1) {
        DamHandle damHandle = DamHandle.getInstance();
        if (isDebug) {
            HKDebug.Log(_from.m_name_i18n + "使用【" + _spellData.id + "】" + _spellData.skill_name_i18n + "攻击" + _to.m_name_i18n, "y", "Dam");
        }
        HKSkillUpgradeBaseData upgrade = null;
        // An explicit level is used directly. Otherwise the level stored in the spell net data for
        // the same skill id is used. If neither yields upgrade data, the skill's own ratio and
        // plus apply.
        if (_spellLevel != -1) {
            upgrade = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(_spellData.id, _spellLevel);
        } else {
            foreach (var spell in HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.Values) {//对比一下技能等级数值
                if (spell.id == _spellData.id) {
                    int level = _spellLevel == -1 ? spell.level : _spellLevel;
                    HKDebug.Log("dam spell level  = " + level, "g", "HKDEBUG");
                    upgrade = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(spell.id, level);
                    break;
                }
            }
        }
        //升级玩家属性
        float attack = 0;
        // Example: attack 500, ratio 2, plus 100 gives 1100. The attack stat is truncated to int
        // before scaling.
        if (upgrade != null) {
            attack = (int)_from.attack * upgrade.ratio + upgrade.plus;
        } else {
            attack = (int)_from.attack * _spellData.ratio + _spellData.plus;//1.攻击力 = 基础攻击力 * 技能radio + 技能攻击力
        }
        var def = _to.defence;//2.防御力 = 对象防御力
        if (isDebug) {
            if (upgrade != null) {
                HKDebug.LogBlue("等级：" + upgrade.level + "表格攻击力:" + _from.attack + ". 技能Plus:" + upgrade.plus + ". 技能radio：" + upgrade.ratio);
                HKDebug.LogBlue("1. 攻击力 = 升级攻击力 * 升级radio  + 升级技能攻击力: (" + attack + " = " + _from.attack + " * " + upgrade.ratio + "+" + upgrade.plus + ")");
            } else {
                HKDebug.LogBlue("表格攻击力:" + _from.attack + ". 技能Plus:" + _spellData.plus + ". 技能radio：" + _spellData.ratio);
                HKDebug.LogBlue("1. 攻击力 = 基础攻击力 * 技能radio + 技能攻击力 ： " + ((int)_from.attack * _spellData.ratio + _spellData.plus));
            }
            HKDebug.LogBlue("2. 防御力 = " + _to.defence);
        }
        //3.暴击率 = （暴击差值 + 1）/ （0.48 * （暴击差值 + 8000）） // 暴击差值 = 使用方暴击等级 - 对象的暴击抵抗等级
        int diffCritical = (int)_from.critical - (int)_to.critical_break;
        if (isDebug) {
            HKDebug.Log("暴击差值 = " + diffCritical + " = " + _from.critical + " - " + _to.critical_break, "y", "Dam");
        }
        // Example: a difference of 2000 gives 2001 / (0.48 * 10000), about 0.417. A difference of
        // 0 gives about 0.00026. The curve rises towards about 2.08, so the 0.7 cap below applies
        // from a difference of roughly 4047.
        float critical = (diffCritical + 1) / (0.48f * (diffCritical + 8000));
        // A negative difference means the defender out-resists, so the chance is zero.
        if (diffCritical < 0) {
            critical = 0;
        }

        //暂定最高暴击0.7
        if (critical > 0.7f) {
            critical = 0.7f;
        }

        //计算攻击者的暴击率
        var isCritical = critical > UnityEngine.Random.Range(0f, 1f) ? true : false;
        if (isDebug) {
            HKDebug.Log("暴击率:" + critical + "当前是否产生暴击:" + isCritical, "y", "Dam");
        }

        //4.暴击倍率 = 1.45 + （暴击倍率 - 暴击倍率抵抗）/1000 // 如果计算出来的结果小与1.45 则 暴击倍率 = 1.45;
        float criticalTime = 1.45f + ((float)_from.critical_multiple - (float)_to.critical_break_multiple) / 1000f;
        if ((float)_from.critical_multiple - (float)_to.critical_break_multiple <= 0) {
            criticalTime = 1.45f;
        }
        if (isDebug) {
            HKDebug.LogMagenta("暴击倍率 =  1.45 + （暴击倍率 - 暴击倍率抵抗）/1000 :( " + criticalTime + " = 1.45 + (" +
                (_from.critical_multiple) + " - " + _to.critical_break_multiple + ") / 1000");
        }

        //5.基础伤害 = （攻击力 * 攻击力 * 0.42）/（攻击力 + 防御力 * 4.84
        //复杂公式 =》（攻击 * 攻击 * 0.42）/（攻击 + 对象防御力 * 4.84）
        float damKernel = 0;
        // Example: attack 1000 and defence 100 give 420000 / 1484, about 283. With zero defence
        // the result is 0.42 * attack. Defence is truncated to int.
        damKernel = (attack * attack * 0.42f) / (attack + (int)def * 4.84f);
        if (isDebug) {
            HKDebug.Log("attack:" + attack + " + def:" + (int)def + "", "g", "HKDEBUG");
            HKDebug.Log("伤害 = （at*at*0.42）/（at+def*4.84） =" + damKernel, "g", "HKDEBUG");
        }
        // damType becomes Critical only here; otherwise it stays Normal from the reset.
        if (isCritical) {
            damKernel = damKernel * criticalTime;
            damHandle.damType = HKSpellDefine.SpellDamType.Critical;
            if (isDebug) {
                HKDebug.LogGreen("暴击 = 伤害 * 暴击倍率 =" + damKernel);
            }
        }

        HKSpriteDefine.ElmentUnit attElmentUnit = _from.GetMaxElment();
        HKSpriteDefine.ElmentUnit defElmentUnit = _to.GetMaxElment();

        if (_fromElmentType != HKSpriteDefine.HKElementDefine.None) {
            attElmentUnit = _from.GetElment(_fromElmentType);
        }

        if (_toElmentType != HKSpriteDefine.HKElementDefine.None) {
            defElmentUnit = _to.GetElment(_toElmentType);
        }

        //6.克制伤害/元素伤害 = 基础伤害 * 属性伤害百分比
        if (attElmentUnit.type != HKSpriteDefine.HKElementDefine.None)//如果攻击者身上有属性
        {
            // A defender with no element counts as countered, so any elemental attacker gets the
            // bonus against it.
            if (CheckElmentDam(attElmentUnit.type, defElmentUnit.type)) {
                //根据属性伤害表,计算元素伤害
                float elementDam = 1 + (300 + (attElmentUnit.num - defElmentUnit.num) * 6f) / 1000.0f;
                if (elementDam > 1.3f)
                    elementDam = 1.3f;
                damKernel = damKernel * elementDam;
                // elementType records the attacker's element only when the bonus was applied.
                damHandle.elementType = attElmentUnit.type;
                if (isDebug) {
                    HKDebug.Log(_from.m_name_i18n + "攻击元素：" + attElmentUnit.type + "值：" + attElmentUnit.num, "g", "HKDEBUG");
                    HKDebug.Log(_to.m_name_i18n + "防御元素：" + defElmentUnit.type + "值：" + defElmentUnit.num, "g", "HKDEBUG");
                    HKDebug.Log("元素伤害结果：" + (1 + (300 + (attElmentUnit.num - defElmentUnit.num) * 6f) / 1000.0f), "g", "HKDEBUG");
                    HKDebug.LogBlue("克制伤害 = 基础伤害 * 元素伤害 :" + damKernel);
                }
            } else {
                if (isDebug) {
                    HKDebug.Log("攻击与防御方没有元素伤害计算", "g", "HKDEBUG");
                }
            }
        } else {
            if (isDebug) {
                HKDebug.Log("攻击方没有元素", "g", "HKDEBUG");
            }
        }
        // Spread of plus or minus 5%, then truncation to int. The result is floored at 1, so every
        // hit deals at least 1.
        float mol = UnityEngine.Random.Range(0.95f, 1.05f);
        if (isDebug) {
            HKDebug.Log("伤害浮动了:" + (mol), "g", "HKDEBUG");
        }
        damKernel = (int)(damKernel * mol);
        if (damKernel < 1)
            damKernel = 1;
        damHandle.damNum = (int)damKernel;
        if (isDebug) {
            HKDebug.Log("最终伤害:" + damHandle.damNum, "y", "Dam");
        }

        // Reports the final number to the damage debug window only while that window exists and is
        // working.
        if (HKDamDebugWindow.instance != null && HKDamDebugWindow.instance.IsWork)    //判断是否打开了调试器
        {
            HKDamDebugWindow.instance.AddOneDam(_from, _to, _spellData, damHandle.damNum);
        }

        return damHandle;
    }

    /// <summary>
    /// Players take their element from their current player state. Other sprites, and players whose
    /// state maps to None, use their strongest element. Returns the attacker's element when it
    /// counters the defender, otherwise None.
    /// </summary>
    public static HKSpriteDefine.HKElementDefine CheckElmentDam(HKSpriteL _from, HKSpriteL _to) {
        HKPlayerL from = _from as HKPlayerL;
        HKPlayerL to = _to as HKPlayerL;
        //重新计算
        HKSpriteDefine.HKElementDefine _fromType = HKSpriteDefine.HKElementDefine.None;
        HKSpriteDefine.HKElementDefine _toType = HKSpriteDefine.HKElementDefine.None;
        if (from != null) {
            _fromType = HKSpriteDefine.GetElmentByPlayerState(from.currentPlayerState);
        }
        if (to != null) {
            _toType = HKSpriteDefine.GetElmentByPlayerState(to.currentPlayerState);
        }
        HKSpriteDefine.ElmentUnit fromElment = _from.Data.GetMaxElment();
        HKSpriteDefine.ElmentUnit toElment = _to.Data.GetMaxElment();
        if (_fromType != HKSpriteDefine.HKElementDefine.None) {
            fromElment = _from.Data.GetElment(_fromType);
        }
        if (_toType != HKSpriteDefine.HKElementDefine.None) {
            toElment = _to.Data.GetElment(_toType);
        }
        if (CheckElmentDam(fromElment.type, toElment.type)) {
            return fromElment.type;
        }
        return HKSpriteDefine.HKElementDefine.None;
    }
    public static bool CheckElmentDam(HKSpriteDefine.HKElementDefine _from, HKSpriteDefine.HKElementDefine _to) {
        // This is checked before the attacker's element, so a None defender makes every attacker,
        // even a None one, return true.
        if (_to == HKSpriteDefine.HKElementDefine.None)
            return true;
        switch (_from) {
            case HKSpriteDefine.HKElementDefine.Ice:
                if (_to == HKSpriteDefine.HKElementDefine.Fire) {
                    return true;
                }
                return false;
            case HKSpriteDefine.HKElementDefine.Fire:
                if (_to == HKSpriteDefine.HKElementDefine.Wind) {
                    return true;
                }
                return false;
            case HKSpriteDefine.HKElementDefine.Wind:
                if (_to == HKSpriteDefine.HKElementDefine.Thunder) {
                    return true;
                }
                return false;
            case HKSpriteDefine.HKElementDefine.Thunder:
                if (_to == HKSpriteDefine.HKElementDefine.Light) {
                    return true;
                }
                return false;
            case HKSpriteDefine.HKElementDefine.Light:
                if (_to == HKSpriteDefine.HKElementDefine.Poison) {
                    return true;
                }
                return false;
            case HKSpriteDefine.HKElementDefine.Poison:
                if (_to == HKSpriteDefine.HKElementDefine.Ice) {
                    return true;
                }
                return false;
            default:
                return false;
        }
    }
    /// <summary>
    /// Follows the same cycle as CheckElmentDam: returns the element the given one beats, or None
    /// for None and any unlisted element.
    /// </summary>
    public static HKSpriteDefine.HKElementDefine GetSuppressElement(HKSpriteDefine.HKElementDefine _from) {
        switch (_from) {
            case HKSpriteDefine.HKElementDefine.Ice:
                return HKSpriteDefine.HKElementDefine.Fire;
            case HKSpriteDefine.HKElementDefine.Fire:
                return HKSpriteDefine.HKElementDefine.Wind;
            case HKSpriteDefine.HKElementDefine.Wind:
                return HKSpriteDefine.HKElementDefine.Thunder;
            case HKSpriteDefine.HKElementDefine.Thunder:
                return HKSpriteDefine.HKElementDefine.Light;
            case HKSpriteDefine.HKElementDefine.Light:
                return HKSpriteDefine.HKElementDefine.Poison;
            case HKSpriteDefine.HKElementDefine.Poison:
                return HKSpriteDefine.HKElementDefine.Ice;
            default:
                return HKSpriteDefine.HKElementDefine.None;
        }
    }
}
