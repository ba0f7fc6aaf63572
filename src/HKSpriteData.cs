/*
 * Holds one sprite's combat, progression and currency values, with most numbers kept in
 * ObscuredInt or ObscuredFloat fields. It saves and loads them through ISerializable:
 * GetObjectData writes each value as text under a fixed key, and the special constructor reads the
 * same keys back. Mutator methods change hp, mp, soul and the six element values and clamp the
 * results. GetElment, GetAllElments and GetMaxElment read the element fields back as ElmentUnit
 * values. PRIMARY_KEY and LUID both derive from id, and HKMonsterData, HKSpriteResistance and
 * HKSpriteAttackForce are small companion types.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Because the class implements ISerializable, the formatter saves through GetObjectData and loads
/// through the (SerializationInfo, StreamingContext) constructor instead of copying fields itself.
/// Fields not named in that pair, such as id, m_name, skill and items, are not carried across a
/// round trip.
/// </summary>
[System.Serializable]
public class HKSpriteData :ISerializable, HKDataModelInterface
{

	public int id;
	public string m_name;
	public string m_name_i18n;
	public int m_element;
	public string m_icon;
	public string avatarid;
	/// <summary>
	/// ModifyHP and HarmHP floor this at 0, and AddHP and HarmHP cap it at hp_max.
	/// </summary>
	public ObscuredInt hp;
	public ObscuredInt mp = 0;
	public ObscuredInt hp_max;
	public ObscuredInt mp_max = 0;
	public ObscuredInt attack = 0;
	public ObscuredInt elment_fire = 0;
	public ObscuredInt elment_thunder = 0;
	public ObscuredInt elment_poison = 0;
	public ObscuredInt elment_light = 0;
	public ObscuredInt elment_ice = 0;
	public ObscuredInt elment_wind = 0;
	public ObscuredInt defence = 0;
	public ObscuredInt critical = 0;
	public ObscuredInt critical_break = 0;
	public ObscuredFloat critical_multiple = 0;
	public ObscuredFloat critical_break_multiple = 0;
	public ObscuredInt power = 0;
	/// <summary>
	/// AddSoul caps this at 100, even though it only ever adds whole numbers.
	/// </summary>
	public ObscuredFloat currentSoul = 0;
	public ObscuredFloat turned_life_time = 0;
	public ObscuredInt maxSoul = 0;
    public ObscuredFloat move_speed;
    public float attack_radius = 3.0f;	
	public ObscuredInt level;
	public int occupation;
    public byte sex;
    public long curr_exp;
    public long last_exp;
    public long next_level_exp;
    public ObscuredInt last_level = 1;

    /// <summary>
    /// Each instance creates its own object here, but HKClone copies only the reference, so a clone
    /// and its source share it and edits through one show in the other.
    /// </summary>
    public HKSpriteResistance local_sprite_resistance = new HKSpriteResistance();
	public float spell_ready_speed = 1;
    /// <summary>
    /// When this holds one of the Fire..Wind states, GetMaxElment reports that element instead of
    /// the one derived from m_element.
    /// </summary>
    public HKSpriteDefine.HKPlayerState TurnedElement = HKSpriteDefine.HKPlayerState.None;	
	public HKSpriteData(){
	}
   

	/// <summary>
	/// Reads back exactly the keys GetObjectData wrote. Each was stored as a string, so GetValue
	/// with typeof(int) or typeof(float) relies on the formatter's converter to parse the text, and
	/// a missing key throws a SerializationException. Fields not read here keep their initializers;
	/// for example attack_radius stays 3.0 and local_sprite_resistance is a fresh default object.
	/// </summary>
	public HKSpriteData(SerializationInfo info,StreamingContext context){

        // Each cast result converts implicitly into the Obscured field type on assignment.
        this.hp_max = (int)info.GetValue("hp_max",typeof(int));
        this.hp = (int)info.GetValue("hp",typeof(int));
        this.mp = (int)info.GetValue("mp",typeof(int));
        this.mp_max = (int)info.GetValue("mp_max",typeof(int));
        this.attack = (int)info.GetValue("attack",typeof(int));
        this.elment_fire = (int)info.GetValue("elment_fire",typeof(int));
        this.elment_thunder = (int)info.GetValue("elment_thunder",typeof(int));
        this.elment_poison = (int)info.GetValue("elment_poison",typeof(int));
        this.elment_light = (int)info.GetValue("elment_light",typeof(int));
        this.elment_ice = (int)info.GetValue("elment_ice",typeof(int));
        this.elment_wind = (int)info.GetValue("elment_wind",typeof(int));
        this.defence = (int)info.GetValue("defence",typeof(int));
        this.critical = (int)info.GetValue("critical",typeof(int));
        this.critical_break = (int)info.GetValue("critical_break",typeof(int));
        this.critical_multiple = (float)info.GetValue("critical_multiple",typeof(float));
        this.critical_break_multiple = (float)info.GetValue("critical_break_multiple",typeof(float));
        this.power = (int)info.GetValue("power",typeof(int));
        this.currentSoul = (float)info.GetValue("currentSoul",typeof(float));
        this.turned_life_time = (float)info.GetValue("turned_life_time",typeof(float));
        this.maxSoul = (int)info.GetValue("maxSoul",typeof(int));
        this.move_speed = (float)info.GetValue("move_speed",typeof(float));
        this.level = (int)info.GetValue("level",typeof(int));
        // diamond and bindDiamond are private, so outside this constructor they are set only
        // through the Diamond and BindDiamond properties.
        this.diamond = (int)info.GetValue("diamond",typeof(int));
        this.bindDiamond = (int)info.GetValue("bindDiamond",typeof(int));
        this.VipLevel = (int)info.GetValue("VipLevel",typeof(int));
        this.gold = (int)info.GetValue("gold",typeof(int));
        this.skillPoint = (int)info.GetValue("skillPoint",typeof(int));
        this.attackSpeed = (float)info.GetValue("attackSpeed",typeof(float));
        this.currHonor = (int)info.GetValue("currHonor",typeof(int));
        this.currTitleIntegral = (int)info.GetValue("currTitleIntegral",typeof(int));
        this.currPVPVigor = (int)info.GetValue("currPVPVigor",typeof(int));
        this.energy = (int)info.GetValue("energy", typeof(int));
        this.Sp_buyNum = (int)info.GetValue("Sp_buyNum",typeof(int));
        this.PVPVigor_BuyNum = (int)info.GetValue("PVPVigor_BuyNum", typeof(int));
        this.max_energy = (int)info.GetValue("max_energy", typeof(int));
        this.Sp_Recover_Time = (float)info.GetValue("Sp_Recover_Time", typeof(float));
        this.Sp_Recover_Unit_Time = (int)info.GetValue("Sp_Recover_Unit_Time", typeof(int));
        this.Sp_Recover_Unit_Value = (int)info.GetValue("Sp_Recover_Unit_Value", typeof(int));
        this.blockValue = (int)info.GetValue("blockValue",typeof(int));
        this.guildDonation = (int)info.GetValue("guildDonation",typeof(int));
        this.attackBlockValue = (int)info.GetValue("attackBlockValue",typeof(int));
        this.m_type = (int)info.GetValue("m_type",typeof(int));
        this.public_cd = (float)info.GetValue("public_cd",typeof(float));
        this.drop_soul = (float)info.GetValue("drop_soul",typeof(float));
        this.queromitDiceTimes = (int)info.GetValue("queromitDiceTimes",typeof(int));
        this.QueromitDice_buyNum = (int)info.GetValue("QueromitDice_buyNum", typeof(int));
        this.QueromitDice_Recover_time = (float)info.GetValue("QueromitDice_Recover_time", typeof(float));
        this.QueromitDice_Recover_Unit_Time = (int)info.GetValue("QueromitDice_Recover_Unit_Time", typeof(int));
        this.QueromitDice_Recover_Unit_Value = (int)info.GetValue("QueromitDice_Recover_Unit_Value", typeof(int));
	}
	/// <summary>
	/// Writes every value as a string. Ints use plain ToString(). Floats are cast to float and
	/// formatted with InvariantCulture, so 1.5 is written as "1.5" whatever the device culture. A
	/// new field must be added here and in the constructor under the same key, or it is lost on a
	/// round trip.
	/// </summary>
	public void GetObjectData(SerializationInfo info,StreamingContext context){
        info.AddValue("hp_max",this.hp_max.ToString());
        info.AddValue("hp",this.hp.ToString());
        info.AddValue("mp",this.mp.ToString());
        info.AddValue("mp_max",this.mp_max.ToString());
        info.AddValue("attack",this.attack.ToString());
        info.AddValue("elment_fire",this.elment_fire.ToString());
        info.AddValue("elment_thunder",this.elment_thunder.ToString());
        info.AddValue("elment_poison",this.elment_poison.ToString());
        info.AddValue("elment_light",this.elment_light.ToString());
        info.AddValue("elment_ice",this.elment_ice.ToString());
        info.AddValue("elment_wind",this.elment_wind.ToString());
        info.AddValue("defence",this.defence.ToString());
        info.AddValue("critical",this.critical.ToString());
        info.AddValue("critical_break",this.critical_break.ToString());
        info.AddValue("critical_multiple",((float)this.critical_multiple).ToString(System.Globalization.CultureInfo.InvariantCulture));
        info.AddValue("critical_break_multiple",((float)this.critical_break_multiple).ToString(System.Globalization.CultureInfo.InvariantCulture));
        info.AddValue("power",this.power.ToString());
        info.AddValue("currentSoul",((float)this.currentSoul).ToString(System.Globalization.CultureInfo.InvariantCulture));
        info.AddValue("turned_life_time",((float)this.turned_life_time).ToString(System.Globalization.CultureInfo.InvariantCulture));
        info.AddValue("maxSoul",this.maxSoul.ToString());
        info.AddValue("move_speed",((float)this.move_speed).ToString(System.Globalization.CultureInfo.InvariantCulture));
        info.AddValue("level",this.level.ToString());
        info.AddValue("diamond",this.diamond.ToString());
        info.AddValue("bindDiamond",this.bindDiamond.ToString());
        info.AddValue("VipLevel",this.VipLevel.ToString());
        info.AddValue("gold",this.gold.ToString());
        info.AddValue("skillPoint",this.skillPoint.ToString());
        info.AddValue("attackSpeed",((float)this.attackSpeed).ToString(System.Globalization.CultureInfo.InvariantCulture));
        info.AddValue("currHonor",this.currHonor.ToString());
        info.AddValue("currTitleIntegral",this.currTitleIntegral.ToString());
        info.AddValue("currPVPVigor",this.currPVPVigor.ToString());
        info.AddValue("energy", this.energy.ToString());
        info.AddValue("Sp_buyNum",this.Sp_buyNum.ToString());
        info.AddValue("PVPVigor_BuyNum", this.PVPVigor_BuyNum.ToString());
        info.AddValue("max_energy", this.max_energy.ToString());
        info.AddValue("Sp_Recover_Time", ((float)this.Sp_Recover_Time).ToString(System.Globalization.CultureInfo.InvariantCulture));
        info.AddValue("Sp_Recover_Unit_Time", this.Sp_Recover_Unit_Time.ToString());
        info.AddValue("Sp_Recover_Unit_Value", this.Sp_Recover_Unit_Value.ToString());
        info.AddValue("blockValue",this.blockValue.ToString());
        info.AddValue("guildDonation",this.guildDonation.ToString());
        info.AddValue("attackBlockValue",this.attackBlockValue.ToString());
        info.AddValue("m_type",this.m_type.ToString());
        info.AddValue("public_cd",((float)this.public_cd).ToString(System.Globalization.CultureInfo.InvariantCulture));
        info.AddValue("drop_soul",((float)this.drop_soul).ToString(System.Globalization.CultureInfo.InvariantCulture));
        info.AddValue("queromitDiceTimes",this.queromitDiceTimes.ToString());
        info.AddValue("QueromitDice_buyNum", this.QueromitDice_buyNum.ToString());
        info.AddValue("QueromitDice_Recover_time", ((float)this.QueromitDice_Recover_time).ToString(System.Globalization.CultureInfo.InvariantCulture));
        info.AddValue("QueromitDice_Recover_Unit_Time", this.QueromitDice_Recover_Unit_Time.ToString());
        info.AddValue("QueromitDice_Recover_Unit_Value", this.QueromitDice_Recover_Unit_Value.ToString());

    }
    /// <summary>
    /// 钻石
    /// </summary>
    public ObscuredInt Diamond
    {
        // Reads only the private diamond field; GetAllDiamond is the one that also adds
        // bindDiamond.
        get
        {
            return diamond;
        }

        set
        {
            diamond = value;
        }
    }
    /// <summary>
    /// 绑定钻石
    /// </summary>
    public ObscuredInt BindDiamond
    {
        get
        {
            return this.bindDiamond;
        }

        set
        {
            this.bindDiamond = value;
        }
    }
    /// <summary>
    /// Sets hp outright and floors it at 0, so -15 becomes 0; there is no cap at hp_max here, so
    /// 150 with hp_max 100 stays 150.
    /// </summary>
    public void ModifyHP(int _hpValue){
		hp = _hpValue;
		if (hp <= 0) {
			hp = 0;
		}
	}
	/// <summary>
	/// Adds and caps at hp_max only: with hp 90 and hp_max 100, AddHP(25) gives 115, which is cut
	/// to 100.
	/// </summary>
	public void AddHP(int _addValue){
		hp = hp + _addValue;
		if(hp>=hp_max){
			hp = hp_max;
		}
	}
	/// <summary>
	/// Sets mp outright, floored at 0 and not capped at mp_max.
	/// </summary>
	public void ModifyMP(int _hpValue){
		mp = _hpValue;
		if (mp <= 0) {
			mp = 0;
		}
	}
	/// <summary>
	/// Subtracts, logs, then clamps to 0..hp_max. A negative amount heals: with hp 50 and hp_max
	/// 100, HarmHP(-70) gives 120, then 100, while HarmHP(80) gives -30, then 0. The log line shows
	/// the value before clamping.
	/// </summary>
	public void HarmHP(int _harmValue){
		hp = hp - _harmValue;
        HKDebug.Log(m_name_i18n+"  当前血量 = " + hp, "g", "HKDEBUG");
		if(hp>=hp_max){
			hp = hp_max;
		}
		if (hp <= 0) {
			hp = 0;
		}
	}
	/// <summary>
	/// Clamps to 0..mp_max with the cap applied first. Because mp_max defaults to 0, a sprite whose
	/// mp_max was never set ends at 0: mp 10, HarmMP(5) gives 5, then the cap makes it 0.
	/// </summary>
	public void HarmMP(int _harmValue){
		mp = mp - _harmValue;
		if(mp>=mp_max){
			mp = mp_max;
		}
		if (mp <= 0) {
			mp = 0;
		}
	}
	/// <summary>
	/// Caps at 100 with no lower bound: 95 plus 10 gives 100, while a negative argument can take
	/// currentSoul below 0.
	/// </summary>
	public void AddSoul(int _addSoul){
		currentSoul = currentSoul + _addSoul;
		if (currentSoul >= 100) {
			currentSoul = 100;
		}
	}
	/// <summary>
	/// Adds a signed amount to the matching element and floors the result at 0, so fire 5 plus -8
	/// gives 0. A type outside the six cases changes nothing.
	/// </summary>
	public void AddElmentValue(HKSpriteDefine.HKElementDefine _type,int _value){
		switch (_type) {
		case HKSpriteDefine.HKElementDefine.Fire:
			elment_fire +=  _value;
			if(elment_fire < 0){
				elment_fire = 0;
			}
			break;
		case HKSpriteDefine.HKElementDefine.Ice:
			elment_ice += _value;
			if(elment_ice < 0){
				elment_ice = 0;
			}
			break;
		case HKSpriteDefine.HKElementDefine.Light:
			elment_light += _value;
			if(elment_light < 0){
				elment_light = 0;
			} 
			break;
		case HKSpriteDefine.HKElementDefine.Poison:
			elment_poison += _value;
			if(elment_poison < 0){
				elment_poison = 0;
			} 
			break;
		case HKSpriteDefine.HKElementDefine.Thunder:
			elment_thunder += _value;			
			if(elment_thunder < 0){
				elment_thunder = 0;
			} 
			break;
		case HKSpriteDefine.HKElementDefine.Wind:
			elment_wind += _value;			
			if(elment_wind < 0){
				elment_wind = 0;
			} 
			break;
		}
	}
	/// <summary>
	/// Compares no values. It returns the element named by TurnedElement when that state lies in
	/// the element range and maps to one of the six units from GetAllElments. Otherwise it falls
	/// back to m_element.
	/// </summary>
	public HKSpriteDefine.ElmentUnit GetMaxElment(){
		List<HKSpriteDefine.ElmentUnit> elements = GetAllElments ();
		HKSpriteDefine.ElmentUnit ele = new HKSpriteDefine.ElmentUnit ();
		int _turnedElmentValue = (int)this.TurnedElement;
		// This relies on the element states lying in one contiguous range of the enum,
		// from Fire up to Wind.
		if (( _turnedElmentValue >=(int)(HKSpriteDefine.HKPlayerState.Fire)) 
			&& (_turnedElmentValue <= (int)(HKSpriteDefine.HKPlayerState.Wind))) {
			HKSpriteDefine.HKElementDefine element = HKSpriteDefine.GetElmentByPlayerState (TurnedElement);
			foreach(HKSpriteDefine.ElmentUnit _ele in elements){
				if(_ele.type == element){
					ele = _ele;
					return ele;
				}
			}
		}
		// Here m_element is cast to HKPlayerState, not to HKElementDefine, before it is mapped to
		// an element.
		ele = GetElment (HKSpriteDefine.GetElmentByPlayerState ((HKSpriteDefine.HKPlayerState)m_element));
		return ele;


	}
    /// <summary>
    /// 获取当前所有钻石
    /// </summary>
    /// <returns></returns>
    public int GetAllDiamond()
    {
        // Both balances convert implicitly to int before adding, so 30 diamond and 20 bound gives
        // 50.
        return diamond + bindDiamond;
    }
	/// <summary>
	/// Builds a fresh unit on each call that holds a copy of the current value, so changing the
	/// returned num does not touch the element fields. A type outside the six cases leaves num at
	/// its default.
	/// </summary>
	public HKSpriteDefine.ElmentUnit GetElment(HKSpriteDefine.HKElementDefine _type){
		HKSpriteDefine.ElmentUnit ele = new HKSpriteDefine.ElmentUnit ();
		ele.type = _type;
		switch (ele.type) {
		case HKSpriteDefine.HKElementDefine.Fire:
			ele.num = elment_fire;
			break;
		case HKSpriteDefine.HKElementDefine.Thunder:
			ele.num = elment_thunder;
			break;
		case HKSpriteDefine.HKElementDefine.Poison:
			ele.num = elment_poison;
			break;
		case HKSpriteDefine.HKElementDefine.Wind:
			ele.num = elment_wind;
			break;
		case HKSpriteDefine.HKElementDefine.Light:
			ele.num = elment_light;
			break;
		case HKSpriteDefine.HKElementDefine.Ice:
			ele.num = elment_ice;
			break;
		}
		return ele;
	}
	/// <summary>
	/// Returns six entries in the fixed order Fire, Ice, Light, Poison, Thunder, Wind; GetMaxElment
	/// searches this list.
	/// </summary>
	public List<HKSpriteDefine.ElmentUnit> GetAllElments(){
        return new List<HKSpriteDefine.ElmentUnit>() {
            GetElment(HKSpriteDefine.HKElementDefine.Fire),
            GetElment(HKSpriteDefine.HKElementDefine.Ice),
            GetElment(HKSpriteDefine.HKElementDefine.Light),
            GetElment(HKSpriteDefine.HKElementDefine.Poison),
            GetElment(HKSpriteDefine.HKElementDefine.Thunder),
            GetElment(HKSpriteDefine.HKElementDefine.Wind)
        };
	}
	public string skill;
	/// <summary>
	/// m_type, public_cd and drop_soul go through the serialization pair; skill, hp_num and ai_type
	/// do not.
	/// </summary>
	public ObscuredInt m_type;
	public ObscuredFloat public_cd;
	public int hp_num;
	public ObscuredFloat drop_soul;
	public List<int> ai_type;
    /// <summary>
    /// MemberwiseClone makes a shallow copy. Value fields, including the Obscured structs, are
    /// duplicated, but reference fields such as local_sprite_resistance, items, ai_type and
    /// spell_attack_force are shared with the source. The copy has this object's runtime type, so
    /// the cast also succeeds for subclasses.
    /// </summary>
    public HKSpriteData HKClone()
    {
        return this.MemberwiseClone() as HKSpriteData;
    }
    /// <summary>
    /// Reads and writes id, so LUID changes along with it.
    /// </summary>
    public int PRIMARY_KEY
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
        }
    }

    /// <summary>
    /// Backed by its own auto field, unrelated to id, and not written by GetObjectData.
    /// </summary>
    public int ASSIST_KEY
    {
        get;set;
    }

    /// <summary>
    /// Always derived from id; the setter discards its value, so assigning LUID has no effect.
    /// </summary>
    public string LUID
    {
        get
        {
            return id.ToString ();
        }
        set
        {
        }
    }

    /// <summary>
    /// Returns false for every field name and value.
    /// </summary>
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }

    public ObscuredInt queromitDiceTimes;
    public ObscuredInt QueromitDice_buyNum;
    public ObscuredFloat QueromitDice_Recover_time;
    public ObscuredInt QueromitDice_Recover_Unit_Time;
    public ObscuredInt QueromitDice_Recover_Unit_Value;
    public string sprite_resistance;
	public int damage_type;
	public List<HKItemDataL> items;
	public HKSpriteAttackForce spell_attack_force;
	public float spell_link_odds;
	public float spell_warring_time;

    /// <summary>
    /// Every field from here to attackBlockValue is written and read by the serialization pair;
    /// IsStatic is not.
    /// </summary>
    public ObscuredInt energy;
    public ObscuredInt Sp_buyNum;
    public ObscuredInt max_energy;
    public ObscuredFloat Sp_Recover_Time;
    public ObscuredInt Sp_Recover_Unit_Time;
    public ObscuredInt Sp_Recover_Unit_Value;
    public ObscuredInt blockValue;
    public ObscuredInt guildDonation;
    public ObscuredInt attackBlockValue;
    public bool IsStatic;
    #region 主角
    public ObscuredInt VipLevel;
    public ObscuredInt gold;
    /// <summary>
    /// 钻石
    /// </summary>
    private ObscuredInt diamond;
    /// <summary>
    /// 绑定钻石
    /// </summary>
    private ObscuredInt bindDiamond;
    public ObscuredInt skillPoint;
    public int modelId;
    public string deadSoundPath;
    public ObscuredFloat attackSpeed;
    public ObscuredInt currHonor;
    public ObscuredInt currTitleIntegral;
    public ObscuredInt currPVPVigor;
    /// <summary>
    /// maxPVPVigor and Gold_BuyNum are left out of the serialization pair, while PVPVigor_BuyNum is
    /// included, as a plain int.
    /// </summary>
    public ObscuredInt maxPVPVigor;
    public int PVPVigor_BuyNum;
    public int Gold_BuyNum;
    #endregion
}

[System.Serializable]
public class HKMonsterData : HKSpriteData{


	public HKMonsterData(){
	}
    /// <summary>
    /// The new keyword hides the base HKClone instead of overriding it, so a call through an
    /// HKSpriteData reference runs the base version. Both return a shallow copy of the same runtime
    /// type; only the static return type differs.
    /// </summary>
    public new HKMonsterData HKClone()
    {
        return this.MemberwiseClone() as HKMonsterData;
    }

}
/// <summary>
/// Each new instance starts with 10 for each resistance and with hitBackAnimation on.
/// </summary>
[System.Serializable]
public class HKSpriteResistance{
	public float ResistanceHit = 10;
	public float ResistanceHitBack = 10;
	public bool hitBackAnimation = true;
	public float ResistanceDown = 10;
	public HKSpriteResistance(){
	}
}
/// <summary>
/// All three forces default to 0. HKSpriteData gives spell_attack_force no initializer, so that
/// field is null until something assigns it.
/// </summary>
[System.Serializable]
public class HKSpriteAttackForce{
	public float sprite_attackForce_hit;
	public float sprite_attackForce_back;
	public float sprite_attackForce_down;
	public HKSpriteAttackForce(){
	}
}
