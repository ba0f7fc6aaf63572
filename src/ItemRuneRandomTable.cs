using System;
using System.Collections.Generic;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

public class ItemRuneRandomTable : HKScriptableObject<ItemRuneRandom>
{
    public List<ItemRuneRandom> Datas = new List<ItemRuneRandom>();

    public override string GetAssistNameByServer()
    {
        return null;
    }

    protected override List<ItemRuneRandom> GetDatas()
    {
        return Datas;
    }
}

[Serializable]
public class ItemRuneRandom : HKDataModelInterface
{
    public int id;
    public int occupation;
    public int position;
    public int item_level;
    public string des_i18n;
    public int skill_id;
    public int grade;
    public int odds_min;
    public int odds_max;
    public int buff_id;
    public int buff_level_min;
    public int buff_level_max;
    public int trigger_type;

    #region HKDataModelInterface implementation

    public int PRIMARY_KEY
    {
        get { return id; }
        set { id = value; }
    }

    public int ASSIST_KEY { get; set; }

    public string LUID
    {
        get { return id.ToString(); }
        set { }
    }

    #endregion

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
