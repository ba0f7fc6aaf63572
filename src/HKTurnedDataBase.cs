using System;
using UnityEngine;
using ProtoBuf;
/// <summary>
/// 变身数据
/// </summary>
[Serializable]
public class HKTurnedDataBase : HKDataModelInterface
{
    /// <summary>
    /// id
    /// </summary>
    public int    id;            
    /// <summary>
    /// 下一级ID
    /// </summary>
    public int    next_id;       
    /// <summary>
    /// 变身类型 1升星 2升级
    /// </summary>
    public int    root_type;    
    /// <summary>
    /// 变身类型 1-人类 2-圣魔对立类型（提升都是返回0）
    /// </summary>
    public int    turned_type;   
    /// <summary>
    /// 变身进度数
    /// </summary>
    public int    turned_progress;
    /// <summary>
    /// 等级
    /// </summary>
    public int    turned_level;   
    /// <summary>
    /// 人物所需要等级
    /// </summary>
    public int    limit_role_level;
    /// <summary>
    /// 所需商店币
    /// </summary>
    public int    limit_soul_stone;
    /// <summary>
    /// 下级所需经验
    /// </summary>
    public int    next_level_exp;  
    /// -------------------- 性能加成 --------------------
    /// <summary>
    /// 额外获得的经验概率
    /// </summary>
    public int    add_exp_odds;    
    /// <summary>
    /// 升级概率
    /// </summary>
    public int    next_level_odds; 
    /// <summary>
    /// 唯一
    /// [ 物理攻击 ]
    /// </summary>
    public int    add_atk;         
    /// <summary>
    /// 唯一
    /// [ 物理暴击 ]
    /// </summary>
    public int    add_crt;         
    /// <summary>
    /// 唯一
    /// [ 物理暴击倍率 ]
    /// </summary>
    public int    add_crt_magnification;
    /// <summary>
    /// 唯一
    /// [    最大生命值 ]
    /// </summary>
    public int    add_hp;          
    /// <summary>
    /// 唯一
    /// [ 物理防御 ]
    /// </summary>
    public int    add_def;        
    /// <summary>
    /// 唯一
    /// [ 物理暴击抵抗 ]
    /// </summary>
    public int    add_crt_resistance;
    /// <summary>
    /// 唯一
    /// [ 物理暴击减伤 ]
    /// </summary>
    public int    add_crt_magnification_resistance;
    /// <summary>
    /// 变身名称
    /// </summary>
    public string name;            
    /// <summary>
    /// 变身名称翻译
    /// </summary>
    public string name_i18n;
    /// <summary>
    /// 属性加成
    /// </summary>
    public int add_elment_value;       
    /// <summary>
    /// The fields below are raw strings, which this class never parses.
    /// </summary>
    public string open_conditions_ids;       
    public string turned_des;      
    public string turned_des_i18n;
    public string power_type_value;       
    public string progress_des;      
    public string progress_des_i18n;

    /// <summary>
    /// Star position within a group of ten levels, from 1 to 10. A level of 23 gives 3, and a level
    /// of 20 gives 10 instead of 0. A negative level gives a negative result.
    /// </summary>
    public int StarCount
    {
        get
        {
            int starNum = turned_level % 10;
            if (starNum == 0)
            {
                starNum = 10;
            }
            return starNum;
        }
    }


    #region HKDataModelInterface implementation
    
    public int   PRIMARY_KEY
    {
        get{ return id; }
        set{ id = value; }        
    }
    
    public int  ASSIST_KEY
    {
        get; set;
    }
    
    /// <summary>
    /// LUID is id as a string. Setting it has no effect.
    /// </summary>
    public string LUID
    {
        get{ return id.ToString(); }
        set { }
    }

    /// <summary>
    /// Always false, so no local field is treated as compatible.
    /// </summary>
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }

    #endregion
}
