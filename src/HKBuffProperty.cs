/// <summary>
/// Generic stat buff with params "propertyId|valueOrPercent|addOrReduction|amount". The constructor
/// checks and parses them. Execute turns amount into an integer change through changeValue and
/// applies it through doProperty. The change is stored in value so Delete can reverse it by
/// negating it.
/// </summary>
public class HKBuffProperty : HKBuffL {
    public int propertyId;
    public int valueOrPercent;
    public int addOrReduction;
    public int value;
    float amount;
    public HKBuffProperty(HKBuffData _buffData) : base(_buffData) {
        string[] value = _buffData.parmams.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);

        // The params must split into exactly four non-empty parts. Otherwise, or when the property
        // id is unknown, amount stays 0 and whichever property matches changes by 0.
        if (value.Length != 4) {
            HKDebug.Log(_buffData.name_i18n+"参数配置错误");
            return;
        }

        // Convert.ToInt32 throws FormatException on non-numeric text.
        propertyId = System.Convert.ToInt32(value[0]);
        if(HKSpritePropertyDefine.GetPropertyType(propertyId) == null)
        {
            HKDebug.Log(_buffData.name_i18n + "属性id配置错误");
            return;
        }
        valueOrPercent = System.Convert.ToInt32(value[1]);
        addOrReduction = System.Convert.ToInt32(value[2]);
        // The amount is turned into the change when the buff starts, from attack at that time.
        amount = float.Parse(value[3], System.Globalization.CultureInfo.InvariantCulture);
    }

    public override void Execute(HKSpriteL _spriteL, HKSpriteL _caster) {
        base.Execute(_spriteL, _caster);
        value = changeValue(amount);
        doProperty();

    }

    /// <summary>
    /// Applied on Execute; current hp again on every update. Unlisted ids do nothing, and Delete
    /// takes back all but current hp.
    /// </summary>
    private void doProperty() { 
        switch(propertyId)
        {
            case HKSpritePropertyDefine.MAX_HP://生命上限
                {
                    owner.Data.hp_max += value;
                }
                break;
            case HKSpritePropertyDefine.CURR_HP://生命
                {
                    owner.Data.hp += value;
                }
                break;
            case HKSpritePropertyDefine.ATTACK://攻击力
                {
                    owner.Data.attack += value;
                }
                break;
            case HKSpritePropertyDefine.DEFENCE://防御力
                {
                    owner.Data.defence += value;
                }
                break;
            case HKSpritePropertyDefine.CRT://暴击
                {
                    owner.Data.critical += value;
                }
                break;
            case HKSpritePropertyDefine.CRT_RESISTANCE://暴击破甲
                {
                    owner.Data.critical_break += value;
                }
                break;
            case HKSpritePropertyDefine.CRT_MAGNIFICATION://暴击伤害系数
                {
                    owner.Data.critical_multiple += value;
                }
                break;
            case HKSpritePropertyDefine.CRT_MAGNIFICATION_REDUCTION://暴击穿透系数
                {
                    owner.Data.critical_break_multiple += value;
                }
                break;
        }
    }

    private int changeValue(float _value) {
        // Mode 2 treats amount as a multiplier of the owner's current attack, truncated to int
        // first; any other mode uses amount as a flat value. Example: attack 150.7 becomes 150,
        // and amount 0.2 gives 30.
        if(valueOrPercent == 2) {
            if(owner.Data == null) {
                HKDebug.Error("为什么ower为null" , "HKDEBUG");
            }
            _value = (int)owner.Data.attack * _value;
        }

        // Mode 2 turns the change into a reduction, so the 30 above becomes -30.
        if(addOrReduction == 2) {
            _value = -_value;
        }

        // The cast truncates toward zero: 12.9 becomes 12 and -12.9 becomes -12.
        return (int)_value;
    }

    public override void BuffUpdate(float updateTime) {
        base.BuffUpdate(updateTime);
        // A current-hp buff therefore changes hp by value on every update, for example 5 per tick
        // from a flat amount of 5.
        if (propertyId == HKSpritePropertyDefine.CURR_HP) {
            doProperty();
        }
    }

    public override void Delete(HKSpriteL _spriteL) {
        if (propertyId != HKSpritePropertyDefine.CURR_HP) {
            // Negating the stored value and reapplying undoes exactly the change made at Execute,
            // even if attack has changed since then.
            value = -value;
            doProperty();
        }
        base.Delete(_spriteL);
    }
}
