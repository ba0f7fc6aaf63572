/*
 * One title row: icon, type, names and descriptions, stat bonuses, buff id, grouping view_type and
 * valid_time. It uses id as the primary key and as LUID text. The LUID setter ignores writes and
 * CompatibleLocalFiled always returns false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TitleModel : HKDataModelInterface
{
    public int id;
    public string title_icon;
    /// <summary>
    /// Types 3 and 4 mark a title as one shown alone (TitleUnit.isOnly and TitleGroup.JustShowOne).
    /// </summary>
    public int title_type;
    public string title_name;
    public string title_name_i18n;
    public string title_desc;
    public string title_desc_i18n;
    public string value;
    public int add_attack;
    public int add_defence;
    public int add_hp;
    public int add_crit;
    public int add_crit_resistance;
    public int add_crit_magnification;
    public int add_crit_magnification_reduction;
    public int add_fire;
    public int add_thunder;
    public int add_poison;
    public int add_light;
    public int add_ice;
    public int add_wind;
    public int add_turned_time;
    public string add_buffid;
    public string view_type;
    public int valid_time;
    public int title_group_index;
    /// <summary>
    /// Left out of serialization. HKTitleDataManager.PauseProperty fills it at load from the
    /// positive add_* fields.
    /// </summary>
    [NonSerialized]
    public Dictionary<int, int> PropertiesDict = new Dictionary<int, int>();

    public int ASSIST_KEY { get; set; }

    public string LUID
    {
        get
        {
            return this.id.ToString();
        }
        set
        {
        }
    }

    public int PRIMARY_KEY
    {
        get
        {
            return this.id;
        }
        set
        {
            this.id = value;
        }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
