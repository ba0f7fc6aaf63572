/*
 * Holds instance_main rows in Datas, which GetDatas returns. Each row has chapter, type,
 * difficulty, level and gs limits, costs and unlock information. GetDailyLimit picks the count
 * from the VIP data controller for one combination of instance_type and difficulty and from the
 * row's own daily_limit for every other row.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class HKTableInstanceModel : HKScriptableObject<HKInstanceModel>
{
    /// <summary>
    /// Lists the 20 table columns; the order differs from declaration order only in putting
    /// unlock_instance_model_ids last.
    /// </summary>
    public static string[] syncFields =
    {
        "id", "chapter_id", "instance_name_i18n", "instance_icon", "instance_type", "icon_type",
        "defence_instance_config_id",
        "difficulty", "hide", "grade_limit_low", "grade_limit_high", "gs_limit", "daily_limit", "cost_physical",
        "time_limit", "combo_limit", "hurt_limit",
        "instance_order", "doom_open_level", "unlock_instance_model_ids"
    };

    public List<HKInstanceModel> Datas = new List<HKInstanceModel>();

    protected override List<HKInstanceModel> GetDatas()
    {
        return Datas;
    }
}


//HKInstanceModel对应instance_main.xls表
[Serializable]
public class HKInstanceModel : HKDataModelInterface
{
    public int id;
    public int chapter_id;
    public string instance_name_i18n;
    public string instance_icon;
    public int instance_type;
    public int icon_type;
    public string unlock_instance_model_ids;
    public int defence_instance_config_id;
    public int difficulty;
    public int hide;
    public int grade_limit_low;
    public int grade_limit_high;
    public int gs_limit;
    public int daily_limit;
    public int cost_physical;
    public int time_limit;
    public int combo_limit;
    public int hurt_limit;
    public int instance_order;
    public int doom_open_level;

    /// <summary>
    /// For instance_type 1 with difficulty 2, it returns count_ins_elite from the VIP controller's
    /// current model, so the value follows VIP state and that controller must be ready. Every other
    /// pair returns daily_limit; for example, instance_type 1 with difficulty 1 uses the table
    /// value.
    /// </summary>
    public int GetDailyLimit()
    {
        if (instance_type == 1 && difficulty == 2)
        {
            return HKSingletonMonoBehaviour<HKVIPDataController>.GetInstance().CurrentModel.count_ins_elite;
        }
        else
        {
            return daily_limit;
        }
    }

//自定义 Field结束
    public int PRIMARY_KEY
    {
        // The key reads id; the setter is empty, so assigning PRIMARY_KEY leaves id unchanged.
        get { return id; }
        set { }
    }

    public int ASSIST_KEY { get; set; }

    //service sync使用，作为unique ID，一般是填PRIMARY_KEY
    public string LUID
    {
        // E.g. id 2003 gives "2003"; the setter drops any assigned value.
        get { return id.ToString(); }
        set { }
    }

    //根据 serverfiled 赋值 ，可以初始化 modle里 服务器没有 仅客户端使用的字段
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
