/*
 * Holds suit bonus property rows in Datas, which HKScriptableObject reads through GetDatas. The
 * server primary key name is the literal "id", and there is no assist key name. Each
 * item_suit_property row carries stat, skill, element, monster, gold and experience bonus fields
 * keyed by id.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKItem_suit_property : HKScriptableObject<item_suit_property>
{
    public List<item_suit_property> Datas = new List<item_suit_property>();

    public override string GetPrimaryNameByServer()
    {
        return "id";
    }
    public override string GetAssistNameByServer()
    {
        return null;
    }
    protected override List<item_suit_property> GetDatas()
    {
        return Datas;
    }
}

[System.Serializable]
public class item_suit_property : HKDataModelInterface
{
    public int id;
    public string pro_desc;
    public string pro_desc_i18n;
    public int type;
    public int property_type;
    public int property_add_value;
    public int property_add_percent;
    public int skill_id;
    public float skill_cd_del;
    public int skill_add_hurt;
    public int ele_hurt_type;
    public int ele_hurt_value;
    public int ele_hurt_percent;
    public int monster_type;
    public int monster_hurt_percent;
    public int add_gold_percent;
    public int add_exp_percent;




    /// <summary>
    /// Only PRIMARY_KEY writes back to id. ASSIST_KEY stays -1 and LUID is id as text, and both
    /// ignore assignments.
    /// </summary>
    public int PRIMARY_KEY { get { return this.id; } set { this.id = value; } }
    public int ASSIST_KEY { get { return -1; } set { } }
    public string LUID { get { return this.id.ToString(); } set { } }
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        // Always false, so no local field is reported as compatible.
        return false;
    }
}
