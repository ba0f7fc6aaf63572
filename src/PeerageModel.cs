/*
 * One peerage level row: the integral needed, a daily cost, rewards and stat bonuses. As a data
 * model it uses level as the primary key and as LUID text, so level 3 gives "3". The LUID setter
 * ignores writes and CompatibleLocalFiled always returns false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PeerageModel : HKDataModelInterface
{
    public int level;
    public string name;
    public string name_i18n;
    public int need_integral;
    public int day_consume;
    public int reward_gold;
    public int reward_pvp;
    public int reward_honor;
    public int add_hp;
    public int add_attack;
    public int add_defence;
    public int add_turned_time;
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
    public Dictionary<int, int> PropertiesDict = new Dictionary<int, int>();

    public int ASSIST_KEY { get; set; }

    public string LUID
    {
        get
        {
            return this.level.ToString();
        }
        set
        {
        }
    }

    public int PRIMARY_KEY
    {
        get
        {
            return this.level;
        }
        set
        {
            // Writing the primary key changes level and therefore LUID too.
            this.level = value;
        }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
