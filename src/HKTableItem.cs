/*
 * Holds item_models rows as HKItemDataBase objects in Datas, which GetDatas returns. Each row has
 * display data, occupation and grade limits, sale and use flags, stat bonuses and strings listing
 * sources and materials. Next to the columns, each row carries lists and properties that
 * syncFields does not cover. IsEquip hands the decision to HKItemDefine, and IsUse reads is_use.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class HKTableItemModel : HKScriptableObject<HKItemDataBase>
{
    /// <summary>
    /// Lists the table columns; smeltingItemList, itemMergeList and the NonSerialized members are
    /// not among them.
    /// </summary>
    public static string[] syncFields =
    {
        "id", "icon", "special_effects", "name", "name_i18n", "avatar", "des", "des_i18n", "grade", "occupation_limit",
        "kind", "kind_param", "child_kind", "num", "equipment_position", "grade_limit", "added_limit", "strengthen_exp",
        "is_sale", "resource", "is_use", "sale_price", "sale_is_ui", "is_bind", "is_drop", "log", "cool_time",
        "add_attack", "add_defense", "add_attackspeed", "add_movespeed", "add_maxhp", "add_turned_time", "add_crit",
        "add_crit_resistance", "add_crit_magnification", "add_crit_magnification_reduction", "ref_buffid", "power",
        "live_time_type", "come_from_ids", "come_from_instance", "decompose_items", "refine_cost", "sophisticate_cost",
        "item_suit_group",
        "compose_items", "add_attack_percent", "add_defense_percent", "add_maxhp_percent", "add_crit_percent",
        "add_crit_resistance_percent", "add_crit_mag_percent", "add_crit_mag_red_percent", "add_turned_time_percent"
    };

    public List<HKItemDataBase> Datas = new List<HKItemDataBase>();

    protected override List<HKItemDataBase> GetDatas()
    {
        return Datas;
    }
}


//HKItemDataBase对应item_models.xls表
[Serializable]
public class HKItemDataBase : HKDataModelInterface
{
    public int id;
    public string icon;
    public string special_effects;
    public string name;
    public string name_i18n;
    public string avatar;
    public string des;
    public string des_i18n;
    public int grade;
    /// <summary>
    /// Starts at -1 when a row is created. GetRewardList in HKInstanceConfig treats -1 as usable by
    /// every occupation.
    /// </summary>
    public int occupation_limit = -1;
    public int kind;
    public string kind_param;
    public int child_kind;
    public int num;
    public int equipment_position;
    public int grade_limit;
    public int added_limit;
    public int strengthen_exp;
    public int is_sale;
    public int resource;
    public int is_use;
    public int sale_price;
    public int sale_is_ui;
    public int is_bind;
    public int is_drop;
    public int log;
    public int cool_time;
    public int add_attack;
    public int add_defense;
    public int add_attackspeed;
    public int add_movespeed;
    public int add_maxhp;
    public float add_turned_time;
    public int add_crit;
    public int add_crit_resistance;
    public int add_crit_magnification;
    public int add_crit_magnification_reduction;
    public int ref_buffid;
    public int power;
    public int live_time_type;
    public string come_from_ids;
    public string come_from_instance;
    public string decompose_items;
    /// <summary>
    /// Has no initializer and is not in syncFields, so it stays null until assigned.
    /// </summary>
    public List<KeyValuePair<int, int>> smeltingItemList;
    public int refine_cost;
    public int sophisticate_cost;
    public int item_suit_group;
    public string compose_items;
    public int add_attack_percent;
    public int add_defense_percent;
    public int add_maxhp_percent;
    public int add_crit_percent;
    public int add_crit_resistance_percent;
    public int add_crit_mag_percent;
    public int add_crit_mag_red_percent;
    public int add_turned_time_percent;

    /// <summary>
    /// Like smeltingItemList, it has no initializer and no entry in syncFields, so it is null until
    /// assigned.
    /// </summary>
    public List<KeyValuePair<int, int>> itemMergeList;

    /// <summary>
    /// This and the three property members below are NonSerialized and have no initializer, so they
    /// are null on every row until assigned.
    /// </summary>
    [NonSerialized] public List<int> fromSystemInfos;

    [NonSerialized] public List<HKProperty> baseProperty;

    [NonSerialized] public List<HKProperty> fashionProperty;

    [NonSerialized] public HKProperty stoneProperty;

    /// <summary>
    /// The result comes entirely from HKItemDefine.IsEquip, which receives the whole row.
    /// </summary>
    public bool IsEquip()
    {
        return HKItemDefine.IsEquip(this);
    }

    /// <summary>
    /// Only the value 1 counts as usable; 0, 2 or any other value returns false.
    /// </summary>
    public bool IsUse()
    {
        return is_use == 1;
    }

    public int PRIMARY_KEY
    {
        get { return id; }
        set { id = value; }
    }

    public int ASSIST_KEY { get; set; }

    //service sync使用，作为unique ID，一般是填PRIMARY_KEY
    public string LUID
    {
        // E.g. id 50001 gives "50001"; the setter drops any assigned value.
        get { return id.ToString(); }
        set { }
    }

    //根据 serverfiled 赋值 ，可以初始化 modle里 服务器没有 仅客户端使用的字段
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
