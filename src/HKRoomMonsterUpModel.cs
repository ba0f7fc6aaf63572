/*
 * Row type holding per-monster stat bonuses as floats, keyed by monster_id; its LUID is that id as
 * text, its assist key is a free stored value, and its compatibility hook returns false for every
 * field.
 */
using System;
using UnityEngine;

[Serializable]
public class HKRoomMonsterUpModel : HKDataModelInterface
{
    public int monster_id;
	public string monster_name;
	public float add_attack;
	public float add_defense;
	public float add_maxhp;
	public float add_crit;
	public float add_crit_resistance;
	public float add_crit_magnification;
	public float add_crit_magnification_reduction;

    public int PRIMARY_KEY {
        get { return monster_id; }
        set { monster_id = value; }
    }
    public int ASSIST_KEY { get; set; }

    public string LUID {
        get { return monster_id.ToString(); }
        set { }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
