/*
 * Defines the integer keys for sprite properties, a lookup table of display metadata filled by
 * InitProperty, and SetValue overloads that write one received key and value onto HKSpriteData.
 * The int, long and float overloads dispatch on the key and forward to one another: experience
 * keys go from the int path to the long path, CURR_GOLD goes from long to int, and CRT goes from
 * float to int. The int path works out a change amount for some keys, broadcasts change events,
 * and then shows a gain tip when the table entry for the key has ShowTip set. InitProperty must
 * run before GetPropertyType can return anything.
 */
using System;
using System.Collections.Generic;

public class HKSpritePropertyDefine
{
    public HKSpritePropertyDefine()
    {
    }
    /// <summary>
    /// Keys 1 to 28 are combat and vital stats and 100 to 108 are account values; 27 and 106 have
    /// no constant here.
    /// </summary>
    public const int MAX_HP = 1;
    public const int CURR_HP = 2;
    public const int MP = 3;
    public const int CURR_MP = 4;
    public const int MAX_SP = 5;
    public const int CURR_SP = 6;
    public const int QUEROMIT_DICE_TIMES = 7;
    public const int TURNED_LIFE_TIME = 8;
    public const int ATTACK = 9;
    public const int DEFENCE = 10;
    public const int CRT = 11;
    public const int CRT_RESISTANCE = 12;
    public const int CRT_MAGNIFICATION = 13;
    public const int CRT_MAGNIFICATION_REDUCTION = 14;
    public const int MOVE_SPEED = 15;
    public const int ATTACK_SPEED = 16;
    public const int POWER_COUNT = 17;
    public const int CURR_HONOR = 18;
    public const int CURR_TITLEINTEGRAL = 19;
    public const int CURR_PVPVIGOR = 20; //pvp精力
    public const int ELMENT_FIRE = 21;
    public const int ELMENT_THUNDER = 22;
    public const int ELMENT_POISON = 23;
    public const int ELMENT_LIGHT = 24;
    public const int ELMENT_ICE = 25;
    public const int ELMENT_WIND = 26;
    public const int LIMIT_VIGOR = 28; //最大精力值
    public const int LEVEL = 100;
    public const int CURR_EXP = 101;
    public const int CURR_GOLD = 102;
    public const int CURR_DIAMOND = 103;
    public const int CURR_BIND_DIAMOND = 104;
    public const int NEXT_LEVEL_EXP = 105;
    public const int GUILD_DONATION = 107;
    public const int VIP_LEVEL = 108;


    //武器属性
    public const int ADD_ATTACK_PERCENT = 500;        //攻击
    public const int ADD_DEFENSE_PERCENT = 501;       //防御
    public const int ADD_MAXHP_PERCENT = 502;         //最大生命
    public const int ADD_CRIT_PERCENT = 503;          //暴击
    public const int ADD_CRIT_RESISTANCE_PERCENT = 504; //暴击抵抗
    public const int ADD_CRIT_MAG_PERCENT = 505;        //暴击倍数
    public const int ADD_CRIT_MAG_RED_PERCENT = 506;    //暴击伤害减低倍数
    public const int ADD_TURNED_TIME_PERCENT = 507; //灵时

    /// <summary>
    /// Static and empty until InitProperty fills it, so lookups made earlier return null.
    /// </summary>
    public static Dictionary<int, HKPropertyType> PropertyType = new Dictionary<int, HKPropertyType>();

    /// <summary>
    /// Dictionary.Add throws on a key that already exists, so a second call fails on the first Add
    /// and never reaches the callback; call it once. Keys 1 to 9 are written as literals with the
    /// same values as their constants. Entries 8, CURR_EXP and NEXT_LEVEL_EXP use a four-argument
    /// constructor with an extra number.
    /// </summary>
    public static void InitProperty(Action _action)
    {
        PropertyType.Add(1, new HKPropertyType(1, "生命", false));
        PropertyType.Add(2, new HKPropertyType(2, "当前生命", false));
        PropertyType.Add(3, new HKPropertyType(3, "最大魔法", false));
        PropertyType.Add(4, new HKPropertyType(4, "魔法", false));
        PropertyType.Add(5, new HKPropertyType(5, "获得体力", true));
        PropertyType.Add(6, new HKPropertyType(6, "当前体力", true));
        PropertyType.Add(8, new HKPropertyType(8, "灵时",3, true));
        PropertyType.Add(ELMENT_FIRE, new HKPropertyType(ELMENT_FIRE, "火属性", false));
        PropertyType.Add(ELMENT_ICE, new HKPropertyType(ELMENT_ICE, "水属性", false));
        PropertyType.Add(ELMENT_LIGHT, new HKPropertyType(ELMENT_LIGHT, "光属性", false));
        PropertyType.Add(ELMENT_POISON, new HKPropertyType(ELMENT_POISON, "毒属性", false));
        PropertyType.Add(ELMENT_THUNDER, new HKPropertyType(ELMENT_THUNDER, "电属性", false));
        PropertyType.Add(ELMENT_WIND, new HKPropertyType(ELMENT_WIND, "风属性", false));
        PropertyType.Add(9, new HKPropertyType(9, "攻击", false));
        PropertyType.Add(DEFENCE, new HKPropertyType(DEFENCE, "防御", false));
        PropertyType.Add(CRT, new HKPropertyType(CRT, "暴击", false));
        PropertyType.Add(CRT_RESISTANCE, new HKPropertyType(CRT_RESISTANCE, "暴击抗性", false));
        PropertyType.Add(CRT_MAGNIFICATION, new HKPropertyType(CRT_MAGNIFICATION, "暴伤倍率", false));
        PropertyType.Add(CRT_MAGNIFICATION_REDUCTION, new HKPropertyType(CRT_MAGNIFICATION_REDUCTION, "暴伤抗性", false));
        PropertyType.Add(MOVE_SPEED, new HKPropertyType(MOVE_SPEED, "移动速度", false));
        PropertyType.Add(ATTACK_SPEED, new HKPropertyType(ATTACK_SPEED, "攻击速度", false));
        PropertyType.Add(POWER_COUNT, new HKPropertyType(POWER_COUNT, "总战力", false));
        PropertyType.Add(CURR_HONOR, new HKPropertyType(CURR_HONOR, "获得荣誉值", true));
        PropertyType.Add(CURR_TITLEINTEGRAL, new HKPropertyType(CURR_TITLEINTEGRAL, "爵位积分", false));
        PropertyType.Add(CURR_PVPVIGOR, new HKPropertyType(CURR_PVPVIGOR, "pvp精力", true));
        PropertyType.Add(LIMIT_VIGOR, new HKPropertyType(LIMIT_VIGOR, "最大精力值", true));
        PropertyType.Add(LEVEL, new HKPropertyType(LEVEL, "等级", false));
        PropertyType.Add(CURR_EXP, new HKPropertyType(CURR_EXP, "经验值", 2, true));
        PropertyType.Add(NEXT_LEVEL_EXP, new HKPropertyType(NEXT_LEVEL_EXP, "下一级经验值", 2, false));
        PropertyType.Add(CURR_GOLD, new HKPropertyType(CURR_GOLD, "金币", true));
        PropertyType.Add(CURR_DIAMOND, new HKPropertyType(CURR_DIAMOND, "钻石", true));
        PropertyType.Add(GUILD_DONATION, new HKPropertyType(GUILD_DONATION, "帮会贡献值", true));
        // Insertion order does not affect lookups, so adding key 7 here rather than in sequence is
        // harmless.
        PropertyType.Add(7, new HKPropertyType(7, "剩余骰子数", false));
        PropertyType.Add(CURR_BIND_DIAMOND, new HKPropertyType(CURR_BIND_DIAMOND, "钻石", true));
        PropertyType.Add(VIP_LEVEL, new HKPropertyType(VIP_LEVEL, "vip等级", false));

        PropertyType.Add(ADD_MAXHP_PERCENT, new HKPropertyType(ADD_MAXHP_PERCENT, "生命", false));
        PropertyType.Add(ADD_ATTACK_PERCENT, new HKPropertyType(ADD_ATTACK_PERCENT, "攻击", false));
        PropertyType.Add(ADD_DEFENSE_PERCENT, new HKPropertyType(ADD_DEFENSE_PERCENT, "防御", false));
        PropertyType.Add(ADD_CRIT_PERCENT, new HKPropertyType(ADD_CRIT_PERCENT, "暴击", false));
        PropertyType.Add(ADD_CRIT_RESISTANCE_PERCENT, new HKPropertyType(ADD_CRIT_RESISTANCE_PERCENT, "暴击抗性", false));
        PropertyType.Add(ADD_CRIT_MAG_PERCENT, new HKPropertyType(ADD_CRIT_MAG_PERCENT, "暴伤倍率", false));
        PropertyType.Add(ADD_CRIT_MAG_RED_PERCENT, new HKPropertyType(ADD_CRIT_MAG_RED_PERCENT, "暴伤抗性", false));
        PropertyType.Add(ADD_TURNED_TIME_PERCENT, new HKPropertyType(ADD_TURNED_TIME_PERCENT, "灵时", false));
        // The callback runs only after every entry above is added, so it can look up any of these
        // keys.
        if (_action != null) _action();
    }
    /// <summary>
    /// Returns null for any key without an entry, for example 27 or 106, and for every key before
    /// InitProperty has run.
    /// </summary>
    public static HKPropertyType GetPropertyType(int _propertyKey)
    {
        HKPropertyType type;
        if (PropertyType.TryGetValue(_propertyKey, out type))
        {
            return type;
        }
        return null;
    }
    /// <summary>
    /// One instance is shared by every int SetValue call on an HKSpriteL, so each call overwrites
    /// the fields the previous broadcast carried.
    /// </summary>
    private static HKProperty property = new HKProperty();

    /// <summary>
    /// 返回对应属性的IconName
    /// </summary>
    /// <param name="_key"></param>
    /// <returns></returns>
    public static string GetPropertyIconName(int _key)
    {
        // Each base stat shares a case with its percentage bonus, so both 1 and 502 give the life
        // icon. Any key without a case, such as MOVE_SPEED, returns string.Empty.
        string iconName = string.Empty;
        switch (_key)
        {
            case MAX_HP:
            case ADD_MAXHP_PERCENT:
                iconName = "Icon_Attribute_ShengMing";
                break;
            case TURNED_LIFE_TIME:
            case ADD_TURNED_TIME_PERCENT:
                iconName = "Icon_Attribute_HunZhi";
                break;
            case ATTACK:
            case ADD_ATTACK_PERCENT:
                iconName = "Icon_Attribute_GongJi";
                break;
            case DEFENCE:
            case ADD_DEFENSE_PERCENT:
                iconName = "Icon_Attribute_FangYu";
                break;
            case CRT:
            case ADD_CRIT_PERCENT:
                iconName = "Icon_Attribute_BaoJi";
                break;
            case CRT_RESISTANCE:
            case ADD_CRIT_RESISTANCE_PERCENT:
                iconName = "Icon_Attribute_BaoJiKangXing";
                break;
            case CRT_MAGNIFICATION:
            case ADD_CRIT_MAG_PERCENT:
                iconName = "Icon_Attribute_BaoShangBeiLv";
                break;
            case CRT_MAGNIFICATION_REDUCTION:
            case ADD_CRIT_MAG_RED_PERCENT:
                iconName = "Icon_Attribute_BaoShangKangXing";
                break;
        }
        return iconName;
    }

    //更新Int属性
	public static void SetValue(int _key, int _value, HKSpriteData _spriteData)
	{
        // Only some cases set this change amount; keys that leave it at 0 never produce a gain tip
        // below.
        int tmpValue = 0;
		switch (_key) 
        {
            case MAX_HP:
                // Raising the maximum also raises current HP by the same amount, while lowering it
                // only clamps. For example, with 80/100 a new maximum of 120 gives a difference of
                // 20, so HP becomes 100/120; a new maximum of 50 leaves the difference negative
                // and clamps 80 down to 50.
                int tmpHpDif = _value - (int)_spriteData.hp_max;
                if (tmpHpDif > 0)
                {
                    _spriteData.hp += tmpHpDif;
                }
                _spriteData.hp_max = _value;

                if (_spriteData.hp > _spriteData.hp_max)
                {
                    _spriteData.hp = _spriteData.hp_max;
                }

                break;
            case CURR_HP:
                _spriteData.hp = _value;
                break;
            case TURNED_LIFE_TIME:
					_spriteData.turned_life_time = _value;
				break;
			case MAX_SP:
				_spriteData.max_energy = _value;
				break;
			case CURR_SP:
                // This change amount also drives the special recovery message below, which fires
                // when it is exactly 5.
                tmpValue = _value - (int)_spriteData.energy;
				_spriteData.energy = _value;
				break;
			case ATTACK:
                tmpValue = _value - (int)_spriteData.attack;
				_spriteData.attack = _value;
				break;
			case DEFENCE:
                tmpValue = _value - (int)_spriteData.defence;
				_spriteData.defence = _value;
				break;
			case CRT:
                tmpValue = _value - (int)_spriteData.critical;
				_spriteData.critical = _value;
				break;
			case CRT_RESISTANCE:
				_spriteData.critical_break = _value;
				break;
			case CRT_MAGNIFICATION:
				_spriteData.critical_multiple = _value;
				break;
			case CRT_MAGNIFICATION_REDUCTION:
				_spriteData.critical_break_multiple = _value;
				break;
			case ATTACK_SPEED:
				_spriteData.attackSpeed = _value;
				break;
			case CURR_HONOR:
                tmpValue = _value - (int)_spriteData.currHonor;
                _spriteData.currHonor = _value;
                // Event 1090 carries only the key and is sent only when the value actually
                // changed; gold, diamonds, PVP vigor and guild donation follow the same pattern.
                if (tmpValue != 0) HKEventSystem.getInstance().broadcastEvent(1090, CURR_HONOR);
                break;
            case CURR_TITLEINTEGRAL:
                tmpValue = _value - (int)_spriteData.currTitleIntegral;
                _spriteData.currTitleIntegral = _value;
                break;
            case CURR_PVPVIGOR:
                tmpValue = _value - (int)_spriteData.currPVPVigor;
                _spriteData.currPVPVigor = _value;
                if (tmpValue != 0) HKEventSystem.getInstance().broadcastEvent(1090, CURR_PVPVIGOR);
                break;
            case LIMIT_VIGOR:
                _spriteData.maxPVPVigor = _value;
                break;
            case CURR_EXP:
            case NEXT_LEVEL_EXP:
                // Forwarded to the long overload, which shows its own experience tip; this path
                // leaves tmpValue at 0, so no second tip comes from here.
                SetValue(_key, (long)_value, _spriteData);
                break;
            case LEVEL:
                // The previous level is kept before the overwrite so that both old and new levels
                // stay readable.
                _spriteData.last_level = _spriteData.level;
                _spriteData.level = _value;
                break;
            case POWER_COUNT:
                // Event CODE_1007 carries the old value and the change, and is skipped while
                // equipment is being put on automatically, before the first load finishes, or when
                // the value is unchanged. For example, power going from 1000 to 1200 sends {1000,
                // 200}.
                int lastValue = (int)_spriteData.power;
                int deltaValue = _value - (int)_spriteData.power;
                _spriteData.power = _value;
                if (!HKApplicationDefine.autoPutOnEquip.isAutoPutOnIng && HKApplicationDefine.FirstLoadOver && lastValue != _value)
                    HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1007, new int[]{ lastValue, deltaValue });
                break;
            case CURR_GOLD:
                tmpValue = _value - (int)_spriteData.gold;
                _spriteData.gold = _value;
                if (tmpValue != 0) HKEventSystem.getInstance().broadcastEvent(1090, CURR_GOLD);
                break;
            case CURR_DIAMOND:
                // The change is the new diamond value plus the current bound diamonds, minus
                // GetAllDiamond() read before the write; the bound-diamond case below mirrors this
                // with the two fields swapped.
                tmpValue = _value + _spriteData.BindDiamond - _spriteData.GetAllDiamond();
                _spriteData.Diamond = _value;
                if (tmpValue != 0)
                {
                    HKEventSystem.getInstance().broadcastEvent(1090, CURR_DIAMOND);
                }
                break;
            case CURR_BIND_DIAMOND:
                tmpValue = _value + _spriteData.Diamond - _spriteData.GetAllDiamond();
                _spriteData.BindDiamond = _value;
                if (tmpValue != 0)
                {
                    HKEventSystem.getInstance().broadcastEvent(1090, CURR_BIND_DIAMOND);
                }
                break;
            case GUILD_DONATION:
                tmpValue = _value - (int)_spriteData.guildDonation;
                _spriteData.guildDonation = _value;
                if (tmpValue != 0)
                    HKEventSystem.getInstance().broadcastEvent(1090, GUILD_DONATION);
                break;
            case QUEROMIT_DICE_TIMES:
                // The change amount is computed whether or not a map exists, but event 1020 and
                // the remaining count are pushed only while the QueRomitManager map is present.
                tmpValue = _value - (int)_spriteData.queromitDiceTimes;
                _spriteData.queromitDiceTimes = _value;
                if (tmpValue != 0)
                    {
                    HKDebug.Log("密室可掷骰子数变动了");
                    if (HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map != null)
                    {
                        HKEventSystem.getInstance().broadcastEvent(1020, null);
                        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.RemainingNumber = _value;
                    }
                }
                break;
            case ELMENT_FIRE:
                _spriteData.elment_fire = _value;
                break;
            case ELMENT_ICE:
                _spriteData.elment_ice = _value;
                break;
            case ELMENT_LIGHT:
                _spriteData.elment_light = _value;
                break;
            case ELMENT_POISON:
                _spriteData.elment_poison = _value;
                break;
            case ELMENT_THUNDER:
                _spriteData.elment_thunder = _value;
                break;
            case ELMENT_WIND:
                _spriteData.elment_wind = _value;
                break;
            case VIP_LEVEL:
                // The old level is compared before the overwrite, so the vip_level_change event
                // goes out only on a real change, while the field is written either way.
                int lastViplv = (int)_spriteData.VipLevel;
                if (lastViplv != _value)
                {
                    HKSingletonMonoBehaviour<HKEventController>.GetInstance().SendGlobleEvent("vip_level_change", _value);
                }
                _spriteData.VipLevel = _value;
                HKDebug.Log("设置vip等级=" + _spriteData.VipLevel);
                break;
		}
		// A tip needs a table entry with ShowTip set. A positive change shows "+n" only after the
		// main city has been entered, and exactly 5 on CURR_SP shows the recovery message instead.
		// A drop in PVP vigor shows "-n" without the main-city check: going from 10 to 7 shows 3
		// after the minus sign.
		HKPropertyType type = GetPropertyType(_key);
		if (type != null && type.ShowTip)
		{
			if (tmpValue > 0) 
			{
                if (HKApplicationDefine.HasEnteredMainCity)
                {
                    if (tmpValue == 5 && _key == CURR_SP)
                    {
                        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("体力值自动恢复[77e8ef]{0}[-]点", tmpValue));
                        
                    }
                    else
                    {
                        HKDebug.Log("得到了" + type.keyname + " +[77e8ef]" + tmpValue + "[-]");
                        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(type.keyname + " +[77e8ef]" + tmpValue + "[-]");
                    }
                }
			}
            else if (type.key == CURR_PVPVIGOR && tmpValue != 0)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(type.keyname + " -[77e8ef]" + Math.Abs(tmpValue) + "[-]");
            }
		}
	}
    //更新Int属性
    public static void SetValue(int _key, int _value, HKSpriteL _sprite)
    {
        // The shared property is filled and event 1060 is broadcast before the data write below;
        // float and long values are zeroed so the event carries only the int.
        property.propertyKey = _key;
        property.int_value = _value;
        property.long_value = 0;
        property.float_value = 0;
        HKEventSystem.getInstance().broadcastEvent(1060, new object[]{ property, _sprite });
        HKSpritePropertyDefine.SetValue(_key, _value, _sprite.Data);
    }

	//更新Long属性
	public static void SetValue(int _key, long _value, HKSpriteData _spriteData)
	{
        // Only CURR_EXP sets a change amount here. The int and long paths each route one key to
        // the other but handle CURR_GOLD and CURR_EXP directly, so the forwarding ends after one
        // hop.
        int tmpValue = 0;
		switch (_key) 
        {
			case CURR_EXP:
				// The previous experience is saved before the overwrite, and the change is taken
				// from it: going from 500 to 650 shows an experience gain of 150 once in the main
				// city.
				_spriteData.last_exp = _spriteData.curr_exp;
				_spriteData.curr_exp = _value;
                tmpValue = (int)(_value - _spriteData.last_exp);
				break;
			case NEXT_LEVEL_EXP:
				_spriteData.next_level_exp = _value;
				break;
			case CURR_GOLD:
				// The long gold value is truncated to int, and the int path then computes the
				// change and sends event 1090.
				SetValue(_key, (int)_value, _spriteData);
				break;
		}
        if (HKApplicationDefine.HasEnteredMainCity && tmpValue > 0)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("经验值 +[77e8ef]{0}[-]", tmpValue));
        }
	}
	
	//更新Long属性
	public static void SetValue(int _key, long _value, HKSpriteL _sprite)
	{
		// Unlike the int overload for HKSpriteL, this one broadcasts no 1060 event; it only writes
		// the data.
		SetValue(_key, _value, _sprite.Data);
	}

	//更新float属性
	public static void SetValue(int _key, float _value, HKSpriteData _spriteData)
	{
		// Keys without a case are ignored. CRT is truncated toward zero before the int path, so
		// 12.9 is stored as 12 and any tip uses that integer change.
		switch (_key) 
        {
        case MOVE_SPEED:
					_spriteData.move_speed = _value;
				break;
			case CRT:
				SetValue(_key, (int)_value, _spriteData);
				break;
			case TURNED_LIFE_TIME:
				_spriteData.turned_life_time = _value;
				HKDebug.LogOrange("变身时间被设置为：" + _value);
				break;
		}
	}
	//更新float属性
	public static void SetValue(int _key, float _value, HKSpriteL _sprite)
	{
		// The data is written first, so ForceUpdateRunSpeed reads the new move_speed;
		// TURNED_LIFE_TIME has no sprite-side step.
		SetValue (_key, _value, _sprite.Data);
		switch (_key) 
        {
        case MOVE_SPEED:
				_sprite.ForceUpdateRunSpeed((float)_sprite.Data.move_speed);
				break;
			case TURNED_LIFE_TIME:
				break;
		}
	}
}
