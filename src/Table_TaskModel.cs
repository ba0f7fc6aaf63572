/*
 * Describes one task row and turns its delimited text columns into ready-to-use collections. Once
 * the columns and local_target_type are filled in, SetLocalData parses target_conditions into a
 * target id, a count or an id-to-count map. It then splits the list-like columns on '#' and '|',
 * and finally derives local_progressTotal from the target results. The fixed target-type lists
 * classify the task for callers: whether progress is counted, whether only a description is shown,
 * which UI window to open, and whether the target lies inside an instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
[Serializable]
public class Table_TaskModel : HKDataModelInterface
{
    public int id;
    public int task_type;
    /// <summary>
    /// next_ids and unlock_instance_ids are '#'-separated integers, parsed into local_next_ids and
    /// local_unlock_instance_ids.
    /// </summary>
    public string next_ids;
    public int instance_id;
    public string unlock_instance_ids;
    public int level_trigger;
    public int instance_config_id;
    /// <summary>
    /// Both hidden_state columns use "a|b#c|d" pairs; each pair becomes its own one-entry
    /// dictionary in the matching local list.
    /// </summary>
    public string take_task_instance_hidden_state;
    public string handin_task_instance_hidden_state;
    public string name_i18n;
    public string content_desc_i18n;
    public string target_desc_i18n;
    public int begin_npc_id;
    public int end_npc_id;
    public int target_type;
    /// <summary>
    /// Read differently per target type in SetTaskTargetData and GetProgressTotal, e.g. "2001|10"
    /// for KillMonster, "1|12|30" for StarGather_Chapter, or a bare integer.
    /// </summary>
    public string target_conditions;
    public int time_limit;
    public int add_gold;
    public int add_diamond;
    public int add_exp;
    /// <summary>
    /// Entries are "key|value|group" triples joined by '#', grouped into local_add_goods.
    /// </summary>
    public string add_goods;

    public int min_level_limit;
    public int max_level_limit;
    public string open_time_limit;
    /// <summary>
    /// Uses "key|value#key|value"; keys must be distinct because Dictionary.Add throws on a repeat.
    /// </summary>
    public string state_trigger_id;
    public int plot_config_id;
    public int timeLimit;

    /// <summary>
    /// Unlike the fields below, this is not marked NonSerialized; MainLine and BreachLine read it.
    /// </summary>
    public HKTaskDefine.HKTaskType local_task_type;
    /// <summary>
    /// The NonSerialized collections below start empty and are filled by SetLocalData.
    /// </summary>
    [NonSerialized]
    public List<int> local_next_ids = new List<int> ();
    [NonSerialized]
    public List<int> local_unlock_instance_ids = new List<int> ();
    [NonSerialized]
    public List<Dictionary<int,int>> local_take_task_instance_hidden_state = new List<Dictionary<int,int>> ();
    [NonSerialized]
    public List<Dictionary<int,int>> local_handin_task_instance_hidden_state = new List<Dictionary<int,int>> ();
    /// <summary>
    /// Drives every classification method and parser branch; nothing in this class assigns it, so
    /// it must be set before SetLocalData.
    /// </summary>
    [NonSerialized]
    public HKTaskDefine.HKTargetType local_target_type;
    [NonSerialized]
    public Dictionary<int,List<KeyValuePair<int,int>>> local_add_goods = new Dictionary<int, List<KeyValuePair<int,int>>> ();
    [NonSerialized]
    public Dictionary<int,int> local_state_trigger_id = new Dictionary<int, int> ();
    /// <summary>
    /// Filled only for KillMonster and CollectThing, mapping one target id to its required count.
    /// </summary>
    [NonSerialized]
    public Dictionary<int,int> local_target_Dic = new Dictionary<int, int> ();
    /// <summary>
    /// local_targetId and local_targetCount change only when SetTaskTargetData parses a value for
    /// the current target type.
    /// </summary>
    public int local_targetId;
    public int local_targetCount;
    /// <summary>
    /// Number of progress steps, computed by GetProgressTotal at the end of SetLocalData.
    /// </summary>
    public int local_progressTotal;

    /// <summary>
    /// Target types whose progress is a count; EquipInstensify is here, but GetProgressTotal gives
    /// it a fixed 8.
    /// </summary>
    List<HKTaskDefine.HKTargetType> m_tragetCountType = new List<HKTaskDefine.HKTargetType>{
        HKTaskDefine.HKTargetType.KillMonster,
        HKTaskDefine.HKTargetType.CollectThing,
        HKTaskDefine.HKTargetType.DungeonAttack_Num,
        HKTaskDefine.HKTargetType.Pvp_Num,
        HKTaskDefine.HKTargetType.Arena_Num,
        HKTaskDefine.HKTargetType.EquipInstensify
    };
    /// <summary>
    /// Subset of the count types whose target is parsed as "id|count" into local_target_Dic.
    /// </summary>
    List<HKTaskDefine.HKTargetType> m_tragetDicType = new List<HKTaskDefine.HKTargetType>{
        HKTaskDefine.HKTargetType.KillMonster,
        HKTaskDefine.HKTargetType.CollectThing
    };
    /// <summary>
    /// Types whose target_conditions yield an id (and for some a count) rather than a plain count.
    /// </summary>
    List<HKTaskDefine.HKTargetType> m_tragetIdType = new List<HKTaskDefine.HKTargetType> {
        HKTaskDefine.HKTargetType.FindNpc,
        HKTaskDefine.HKTargetType.ReachArea,
        HKTaskDefine.HKTargetType.StarGather_Chapter,
        HKTaskDefine.HKTargetType.Pass_Chapter,
        HKTaskDefine.HKTargetType.EquipLight_Instensify,
        HKTaskDefine.HKTargetType.EquipLight_inlay
    };
    /// <summary>
    /// Types shown by description only; the lists overlap, e.g. StarGather_Chapter is also in the
    /// id list.
    /// </summary>
    List<HKTaskDefine.HKTargetType> m_targetDes = new List<HKTaskDefine.HKTargetType> {
        HKTaskDefine.HKTargetType.ReachArea,
        HKTaskDefine.HKTargetType.FindNpc,
        HKTaskDefine.HKTargetType.UpgradeLevel,
        HKTaskDefine.HKTargetType.PassFuBen,
        HKTaskDefine.HKTargetType.EquipInlay,
        HKTaskDefine.HKTargetType.UseJiGuan,
        HKTaskDefine.HKTargetType.PlayerDead,
        HKTaskDefine.HKTargetType.PutOnEquip,
        HKTaskDefine.HKTargetType.MercenChuZhan,
        HKTaskDefine.HKTargetType.EquipIntensify,
        HKTaskDefine.HKTargetType.ShiLian,
        HKTaskDefine.HKTargetType.SpellInlay,
        HKTaskDefine.HKTargetType.XueChi,
        HKTaskDefine.HKTargetType.ShapeShift,
        HKTaskDefine.HKTargetType.MiShi,
        HKTaskDefine.HKTargetType.PVP,
        HKTaskDefine.HKTargetType.MercenRecruit,
        HKTaskDefine.HKTargetType.MercenRecruit_Diamond,
        HKTaskDefine.HKTargetType.StarGather_Chapter,
        HKTaskDefine.HKTargetType.Pass_Chapter,
        HKTaskDefine.HKTargetType.EquipInlay_Body,
        HKTaskDefine.HKTargetType.Shapde_Grow,
        HKTaskDefine.HKTargetType.TalkingWithSomething,
        HKTaskDefine.HKTargetType.EquipLight_Instensify,
        HKTaskDefine.HKTargetType.EquipLight_inlay,
        HKTaskDefine.HKTargetType.SelectTruned
    };
    /// <summary>
    /// Maps a target type to the window to open; GetUIWindow indexes it directly.
    /// </summary>
    Dictionary<HKTaskDefine.HKTargetType,HKUIDefine.WindowType> m_uiTargetType = new Dictionary<HKTaskDefine.HKTargetType, HKUIDefine.WindowType> {
        { HKTaskDefine.HKTargetType.EquipInlay, HKUIDefine.WindowType.HeroDetailedInfoWindow},
        { HKTaskDefine.HKTargetType.PutOnEquip, HKUIDefine.WindowType.HeroDetailedInfoWindow},
        { HKTaskDefine.HKTargetType.MercenChuZhan, HKUIDefine.WindowType.MercenListWindow},
        { HKTaskDefine.HKTargetType.EquipIntensify, HKUIDefine.WindowType.HeroDetailedInfoWindow},
        { HKTaskDefine.HKTargetType.ShiLian, HKUIDefine.WindowType.ShiLianZhiDiWindow},
        { HKTaskDefine.HKTargetType.SpellInlay, HKUIDefine.WindowType.SkillWindow},
        { HKTaskDefine.HKTargetType.ShapeShift, HKUIDefine.WindowType.TrunedWindow},
        { HKTaskDefine.HKTargetType.PVP, HKUIDefine.WindowType.JingJiChang1V1MathWindow},
        { HKTaskDefine.HKTargetType.MercenRecruit, HKUIDefine.WindowType.MercenRecruitWindow},
        { HKTaskDefine.HKTargetType.MercenRecruit_Diamond, HKUIDefine.WindowType.MercenRecruitWindow},
        { HKTaskDefine.HKTargetType.SpellLevel_Num, HKUIDefine.WindowType.SkillWindow},
        { HKTaskDefine.HKTargetType.EquipInstensify, HKUIDefine.WindowType.HeroDetailedInfoWindow},
        { HKTaskDefine.HKTargetType.Pvp_Num, HKUIDefine.WindowType.JingJiChang1V1MathWindow},
        { HKTaskDefine.HKTargetType.Arena_Num, HKUIDefine.WindowType.LadderWindow},
        { HKTaskDefine.HKTargetType.EquipInlay_Body, HKUIDefine.WindowType.HeroDetailedInfoWindow},
        { HKTaskDefine.HKTargetType.Shapde_Grow, HKUIDefine.WindowType.TrunedWindow},
        { HKTaskDefine.HKTargetType.EquipLight_Instensify, HKUIDefine.WindowType.HeroDetailedInfoWindow},
        { HKTaskDefine.HKTargetType.EquipLight_inlay, HKUIDefine.WindowType.HeroDetailedInfoWindow},
        { HKTaskDefine.HKTargetType.SelectTruned, HKUIDefine.WindowType.TrunedWindow}
    };
    /// <summary>
    /// Target types that IsEnterInatance reports as lying inside an instance.
    /// </summary>
    List<HKTaskDefine.HKTargetType> m_fubenTargetType = new List<HKTaskDefine.HKTargetType>{
        HKTaskDefine.HKTargetType.KillMonster,
        HKTaskDefine.HKTargetType.CollectThing,
        HKTaskDefine.HKTargetType.ReachArea,
        HKTaskDefine.HKTargetType.PassFuBen,
        HKTaskDefine.HKTargetType.UseJiGuan,
        HKTaskDefine.HKTargetType.PlayerDead,
        HKTaskDefine.HKTargetType.XueChi
    };
    public int premise_task_id;

    /// <summary>
    /// Compares on local_task_type only; any other type, Branch included, gives false.
    /// </summary>
    public bool MainLine()
    {
        if (local_task_type == HKTaskDefine.HKTaskType.MainLine) {
            return true;
        }
        return false;
    }

    public bool BreachLine()
    {
        if (local_task_type == HKTaskDefine.HKTaskType.Branch) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Order matters: SetTaskTargetData fills local_target_Dic and local_targetCount, which
    /// GetProgressTotal reads last. AnalysisAllLocalData is independent of both.
    /// </summary>
    public void SetLocalData()
    {
        SetTaskTargetData ();
        AnalysisAllLocalData ();
        local_progressTotal = GetProgressTotal ();
    }

    /// <summary>
    /// True for count-based targets such as KillMonster or Arena_Num.
    /// </summary>
    public bool IsTaskTypeObjectTotal()
    {
        if (m_tragetCountType.Contains (local_target_type)) {
            return true;
        }
        return false;
    }

    public bool OnlyDesc()
    {
        if (m_targetDes.Contains (local_target_type)) {
            return true;
        }
        return false;
    }

    public bool IsOpenUIWindow()
    {
        return m_uiTargetType.ContainsKey (local_target_type) ? true : false;
    }

    /// <summary>
    /// Throws KeyNotFoundException for a type absent from m_uiTargetType, so check IsOpenUIWindow
    /// first.
    /// </summary>
    public HKUIDefine.WindowType GetUIWindow()
    {
        return m_uiTargetType [local_target_type];
    }

    public bool IsEnterInatance()
    {
        return m_fubenTargetType.Contains (local_target_type) ? true : false;
    }

    /// <summary>
    /// Map types are checked before count types, and KillMonster and CollectThing are in both
    /// lists. So "2001|10" for KillMonster yields 1 (one map entry), not 10. Arena_Num with "5"
    /// yields 5. SpellLevel_Num with "3|5" yields 3, and anything else yields 0.
    /// </summary>
    int GetProgressTotal()
    {
        if (m_tragetDicType.Contains (local_target_type)) {
            return local_target_Dic.Count;
        } else if (m_tragetCountType.Contains (local_target_type)) {
            if (local_target_type == HKTaskDefine.HKTargetType.EquipInstensify) {
                // A fixed total, whatever target_conditions holds.
                return 8;
            }
            return local_targetCount;
        } else if (local_target_type == HKTaskDefine.HKTargetType.SpellLevel_Num) {
            // SpellLevel_Num is in none of SetTaskTargetData's lists, so its else branch fails
            // TryParse on "3|5" and leaves local_targetCount unchanged; the total is read here
            // instead.
            string[] targetTemp = target_conditions.Split ('|');
            if (targetTemp.Length == 2) {
                // int.Parse throws FormatException if the first part is not an integer.
                return int.Parse (targetTemp [0]);
            }
        }
        return 0;
    }

    /// <summary>
    /// Each overload clears its target before refilling, so repeated calls replace these
    /// collections rather than append to them.
    /// </summary>
    void AnalysisAllLocalData()
    {
        HKDebug.Log ("解析任务数据 taskid = " + id, "g", "HKDEBUG");
        // The overload is chosen by the collection's type.
        AnalysisData (local_add_goods,add_goods);
        AnalysisData (local_next_ids,next_ids);
        AnalysisData (local_unlock_instance_ids,unlock_instance_ids);
        AnalysisData (local_state_trigger_id,state_trigger_id);
        AnalysisData (local_handin_task_instance_hidden_state,handin_task_instance_hidden_state);
        AnalysisData (local_take_task_instance_hidden_state,take_task_instance_hidden_state);
    }
    /*
     * 单个int
     */
    void AnalysisData(List<int> _list,string _string)
    {
        // Clearing first means a null or empty column leaves an empty list.
        _list.Clear ();
        string testSting = _string;
        if (!string.IsNullOrEmpty (testSting)) {
            // "3#5#7" gives [3,5,7]; a trailing '#' leaves an empty piece, and int.Parse throws
            // FormatException on it.
            string[] strSplit = testSting.Split ('#');
            for (int i = 0; i < strSplit.Length; i++) {
                _list.Add( int.Parse (strSplit [i]));
            }
        }
    }

    void AnalysisData(Dictionary<int,int> _dic,string _string)
    {
        _dic.Clear ();
        string testSting = _string;
        if (!string.IsNullOrEmpty (testSting)) {
            string[] strSplit = testSting.Split ('#');
            for (int i = 0; i < strSplit.Length; i++) {
                // "1|2#3|4" gives {1:2, 3:4}; a piece without '|' throws IndexOutOfRangeException,
                // and a repeated key throws ArgumentException.
                string[] secondString = strSplit [i].Split ('|');
                _dic.Add(int.Parse(secondString[0]),int.Parse(secondString[1]));
            }
        }
    }
    /// <summary>
    /// key = group value = 对应的列表
    /// </summary>
    void AnalysisData(Dictionary<int,List<KeyValuePair<int,int>>> _dic,string _string)
    {
        _dic.Clear ();
        string testSting = _string;
        if (!string.IsNullOrEmpty (testSting)) {
            // The third field is the group: "101|5|1#102|3|1#103|2|2" gives {1:[(101,5),(102,3)],
            // 2:[(103,2)]}.
            string[] strSplit = testSting.Split ('#');
            for (int i = 0; i < strSplit.Length; i++) {
                string[] secondString = strSplit [i].Split ('|');
                int nextGroup = int.Parse (secondString [2]);
                List<KeyValuePair<int,int>> valueList;
                // For an existing group the pair is appended, which keeps input order within the
                // group.
                if (_dic.TryGetValue (nextGroup, out valueList)) {
                    KeyValuePair<int,int> kvp = new KeyValuePair<int,int>(int.Parse(secondString[0]),int.Parse(secondString[1]));
                    valueList.Add (kvp);
                } else {
                    valueList = new List<KeyValuePair<int,int>> ();
                    KeyValuePair<int,int> kvp = new KeyValuePair<int,int>(int.Parse(secondString[0]),int.Parse(secondString[1]));
                    valueList.Add (kvp);
                    _dic.Add (nextGroup, valueList);
                }
            }
        }
    }

    void AnalysisData(List<Dictionary<string,string>> _dicList,string _string)
    {
        _dicList.Clear ();
        string testSting = _string;
        if (!string.IsNullOrEmpty (testSting)) {
            string[] strSplit = testSting.Split ('#');
            for (int i = 0; i < strSplit.Length; i++) {
                string[] secondString = strSplit [i].Split ('|');
                Dictionary<string,string> tempDic = new Dictionary<string, string> ();
                tempDic.Add (secondString [0], secondString [1]);
                _dicList.Add (tempDic);
            }
        }
    }

    /// <summary>
    /// Each pair becomes a separate one-entry dictionary, so "1|0#1|1" gives [{1:0},{1:1}] and
    /// repeated keys are kept.
    /// </summary>
    void AnalysisData(List<Dictionary<int,int>> _dicList,string _string)
    {
        _dicList.Clear ();
        string testSting = _string;
        if (!string.IsNullOrEmpty (testSting)) {
            string[] strSplit = testSting.Split ('#');
            for (int i = 0; i < strSplit.Length; i++) {
                string[] secondString = strSplit [i].Split ('|');
                Dictionary<int,int> tempDic = new Dictionary<int, int> ();
                tempDic.Add (int.Parse(secondString [0]), int.Parse(secondString [1]));
                _dicList.Add (tempDic);
            }
        }
    }



    /// <summary>
    /// Branches on local_target_type with the same precedence as GetProgressTotal: map types first,
    /// then id types, then everything else as a plain count.
    /// </summary>
    void SetTaskTargetData()
    {
        if (m_tragetDicType.Contains (local_target_type)) {
            // KillMonster "2001|10" adds 2001 -> 10; any other shape adds nothing and logs
            // nothing.
            string[] targetTemp = target_conditions.Split ('|');
            if (targetTemp.Length == 2) {
                local_target_Dic.Add (int.Parse(targetTemp[0]), int.Parse(targetTemp[1]));
            }
            return;
        } else if (m_tragetIdType.Contains (local_target_type)) {
            if (local_target_type == HKTaskDefine.HKTargetType.StarGather_Chapter) {
                // Expects three parts, second the id and third the count: "1|12|30" gives id 12,
                // count 30.
                string[] targetTemp = target_conditions.Split('|');
                if (targetTemp.Length == 3) {
                    local_targetId = int.Parse (targetTemp [1]);
                    local_targetCount = int.Parse (targetTemp [2]);
                } else {
                    Debug.LogError ("章节收集星星数 配置错误 联系王明 任务id = " + id);
                }
            }else if(local_target_type == HKTaskDefine.HKTargetType.Pass_Chapter) {
                // Expects two parts, the second being the id: "1|12" gives id 12.
                string[] targetTemp = target_conditions.Split('|');
                if (targetTemp.Length == 2) {
                    local_targetId = int.Parse (targetTemp [1]);
                } else {
                    Debug.LogError ("章节通关 配置错误 联系王明 任务id = " + id);
                }
            }else if(local_target_type == HKTaskDefine.HKTargetType.EquipLight_Instensify || local_target_type == HKTaskDefine.HKTargetType.EquipLight_inlay) {
                // Expects two parts, the first being the count: "5|2" gives count 5.
                string[] targetTemp = target_conditions.Split('|');
                if (targetTemp.Length == 2) {
                    local_targetCount = int.Parse (targetTemp [0]);
                } else {
                    Debug.LogError ("章节通关 配置错误 联系王明 任务id = " + id);
                }
            }
            else {
                // The remaining id types, such as FindNpc or ReachArea, take the whole column as
                // the id; non-integer text leaves local_targetId unchanged without a log.
                int _value;
                if (int.TryParse (target_conditions, out _value)) {
                    local_targetId = _value;
                    return;
                }
            }

            return;
        } else {
            // Every other type reads the whole column as a count, e.g. "30" gives 30; text like
            // "3|5" fails TryParse and leaves local_targetCount unchanged.
            int _value;
            if(int.TryParse(target_conditions,out _value))
            {
                local_targetCount = _value;
            }
        }
    }

    #region HKDataModelInterface implementation

    public int   PRIMARY_KEY {
        get{ return id; }
        set{ id = value; }
    }

    /// <summary>
    /// Auto-property with its own storage, independent of id.
    /// </summary>
    public int  ASSIST_KEY {
        get;
        set;
    }

    /// <summary>
    /// The setter discards its value; LUID follows id, e.g. id 1001 gives "1001".
    /// </summary>
    public string LUID {
        get{ return id.ToString (); }
        set { }
    }

    /// <summary>
    /// Returns false for every field name and value.
    /// </summary>
    public bool CompatibleLocalFiled (string _filedName, object _fieldValue)
    {
        return false;
    }

    #endregion
}
