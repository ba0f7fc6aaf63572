/*
 * One row of the mercenary table: base stats, per-level growth, grade, star and element, and how
 * the model is shown in the UI. The UI transform strings and the skill string are parsed each time
 * their properties are read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 佣兵表的一行：佣兵基础属性、成长、品级星级、元素与界面展示参数
/// </summary>
[Serializable]
public class HKMercenModel : HKSpriteData
{
    /// <summary>
    /// 佣兵元素属性，element 的取值(1火 2暗 3地 4光 5水 6草)
    /// </summary>
    public enum attrType
    {
        fire = 1,
        dark = 2,
        earth = 3,
        light = 4,
        water = 5,
        grass = 6,
    }

    public int grade;                   //品级
    public int star;                    //星级
    /// <summary>
    /// Holds one of the attrType values.
    /// </summary>
    public int element;                 //元素属性 attrType
    public int exp;                     //被吞噬时提供的经验
    public string icon;
    public string tips;                 //职业说明
    public string mercen_des_i18n;      //佣兵描述
    public string mercen_audio;         //佣兵音效
    /// <summary>
    /// The add_ fields are growth per level, not totals.
    /// </summary>
    public int add_hp;                  //每级增加的血量
    public int add_attack;              //每级增加的攻击
    public int add_defence;             //每级增加的防御
    public string ui_position;          //界面展示模型的位置 "x,y,z"
    public string ui_angle;             //界面展示模型的角度
    public string ui_scale;             //界面展示模型的缩放

    public Vector3 ui_position_vector3
    {
        // "x,y,z" is parsed on every read, so a caller that reads this often gets a new parse each
        // time.
        get { return HKTranslateTools.StringToVector3(ui_position); }
    }

    public Vector3 ui_angle_vector3
    {
        get { return HKTranslateTools.StringToVector3(ui_angle); }
    }

    public Vector3 ui_scale_vector3
    {
        get { return HKTranslateTools.StringToVector3(ui_scale); }
    }

    /// <summary>
    /// 技能id列表，skill 以 '#' 分隔
    /// </summary>
    public List<int> SkillList
    {
        // A new list is built on each read, so changing the returned list does not change the row.
        get
        {
            List<int> list = new List<int>();
            if (string.IsNullOrEmpty(skill))
            {
                return list;
            }
            foreach (string str in skill.Split('#'))
            {
                int id;
                // Pieces that are not numbers are skipped; for example, "101#102#x" gives [101,
                // 102], and a null or empty skill gives an empty list.
                if (int.TryParse(str, out id))
                {
                    list.Add(id);
                }
            }
            return list;
        }
    }
}
