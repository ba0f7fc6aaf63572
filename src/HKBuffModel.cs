using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Buff表
/// </summary>
[Serializable]
public class HKTableBuffModel : HKScriptableObject<HKBuffData>
{
	/// <summary>
	/// "buffgroupid", "delbuff" and "bufftips" appear twice in this list.
	/// </summary>
	public static string[] buffSyncFields = new string[] {
		"id",
		"alone",
		"turned_type",
		"buff_level",
		"upgrade_role_level_limit",
		"unlock_level",
		"study_mondy",
		"study_skill_point",
		"des_i18n",
		"name_i18n",
		"buff_des_i18n",
		"buff_icon",
		"head_icon",
		"isFriend",
		"time_type",
		"continued_time",
		"interval_time",
		"target",
		"is_infectious",
		"infectious_radius",
		"buffgroupid",
		"delbuff",
		"bufftips",
		"param_type",
		"param_key",
		"parmams",
        "overlayType",

        "buffgroupid",
        "delbuff",
        "bufftips",
        "nameColor",
    };
	
	/// <summary>
	/// LocalDatas holds the effect and sound setup per buff and is not synced from the server.
	/// </summary>
	public List<HKBuffData> Datas = new List<HKBuffData>();
    public List<Local_BuffData> LocalDatas = new List<Local_BuffData>();

	/// <summary>
	/// 是否辅助主键
	/// </summary>
	/// <returns>The assist name by server.</returns>
	public override string GetAssistNameByServer()
	{
		// Rows are keyed by id plus buff_level, so one buff id can have several levels.
		return "buff_level";
	}  
	
	protected override List<HKBuffData> GetDatas()
	{
		return Datas;
	}
}

/// <summary>
/// Buff条目
/// </summary>
[Serializable]
public class  HKBuffData : HKDataModelInterface
{
    /// <summary>
    /// 忽略的BuffID_列表
    /// </summary>
    private List<int> rejectBuffList = new List<int>();
    /// <summary>
    /// 名字颜色
    /// </summary>
    private Color colorByName = new Color(0.7647059f, 0.7647059f, 0.7647059f, 1);

    /// <summary>
    /// 保存key = Buff ID，使用规则 10102 userid，10103：表示物品ID，10104 （决斗） 其他的怪物npc
    /// </summary>
    public int id;


    /// <summary>
    /// 技能类型 0-增益（默认）1-减益（默认） 2-状态（默认）3-立即buff 
    /// </summary>
    public int turned_type;

    /// <summary>
    /// Buff等级
    /// </summary>
    public int buff_level;

    /// <summary>
    /// 名字
    /// </summary>
    public string name_i18n;

    /// <summary>
    /// 描述
    /// </summary>
    public string des_i18n;

    /// <summary>
    /// 显示描述
    /// </summary>
    public string buff_des_i18n;

    /// <summary>
    /// 图标
    /// </summary>
    public string buff_icon;

    /// <summary>
    /// 头像图标
    /// </summary>
    public string head_icon;

    /// <summary>
    /// 是否正面(0 玩家不可见,1 玩家可见)
    /// </summary>
    public int isFriend;

    /// <summary>
    /// 持续类型 0-持续时间 1-触发时间
    /// </summary>
    public int time_type;

    /// <summary>
    /// 持续时间
    /// </summary>
    public float continued_time;

    /// <summary>
    /// 触发间隔时间
    /// </summary>
    public float interval_time;

    /// <summary>
    /// 目标类型 0-自己 1-队员-玩家 2技能本体 3队伍2-身边玩家 4团队2-身边战友(包括NPC)
    /// </summary>
    public int target;

    /// <summary>
    /// 是否可传染 0-可以 1-不可以
    /// </summary>
    public int is_infectious;


    /// <summary>
    /// 传染范围
    /// </summary>
    public float infectious_radius;

    /// <summary>
    /// buff组ID
    /// </summary>
    public int buffgroupid;

    /// <summary>
    /// delbuff
    /// </summary>
    public int delbuff;

    /// <summary>
    /// bufftips
    /// </summary>
    public string bufftips;

    /// <summary>
    /// 修改数值类型:0属性，1数学公式，2表达式脚本
    /// </summary>
    public string param_type;

    /// <summary>
    /// 修改数值键
    /// </summary>
    public string param_key;

    /// <summary>
    /// 修改数值参数
    /// </summary>
    public string parmams;

    /// <summary>
    /// BuffID_配置的表现效果资源
    /// </summary>
    public string buffeffect;


    /// <summary>
    /// BUFF叠加方式（覆盖，叠加）
    /// </summary>
    public int overlayType;
    /// <summary>
    /// 名字颜色
    /// </summary>
    public string nameColor;

    /// <summary>
    /// 忽略的BuffID_列表
    /// </summary>
    public List<int> RejectBuffList
    {
        get { return rejectBuffList; }
        set { rejectBuffList = value; }
    }

    /// <summary>
    /// 名字颜色
    /// </summary>
    public Color ColorByName
    {
        get
        {
            return colorByName;
        }
        set
        {
            colorByName = value;
        }
    }

    /// <summary>
    /// 物品字典
    /// </summary>
    public int PRIMARY_KEY
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}
	
	/// <summary>
	/// 物品字典
	/// </summary>
	public int ASSIST_KEY
	{
		get
		{
			return buff_level;
		}
		set
		{
			buff_level = value;
		}
	}
	
	/// <summary>
	/// 生成本地物品字典UID
	/// </summary>
	public string LUID
	{
		// LUID uses only id, so different levels of one buff share it.
		get { return this.id.ToString() ; }
		set { }
	}

    /// <summary>
    /// 本地结算方法
    /// </summary>
    /// <param name="_filedName"></param>
    /// <param name="_fieldValue"></param>
    /// <returns></returns>
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        // The raw string is always kept; the colour changes only when parsing gives something
        // other than Color.clear, so fully transparent cannot be set from a string.
        if (_filedName == "nameColor")
        {
            nameColor = (string)_fieldValue;
            Color _color = HKTranslateTools.StringToColor(nameColor);
            if (_color != Color.clear)
            {
                ColorByName = _color;
            }
            // true marks nameColor as handled here; other fields return false.
            return true;
        }
        return false;
    }

}

/// <summary>
/// BuffModel 使用
/// </summary>
[Serializable]
public class Local_BuffData
{

    /// <summary>
    /// Links to HKBuffData.id; a stage may appear in more than one entry of each list.
    /// </summary>
    public int buffId;

    public List<BuffEffectStage> buffEffects = new List<BuffEffectStage>();
    public List<BuffAudioStage> buffSounds = new List<BuffAudioStage>();

}

[Serializable]
public class BuffEffectStage
{
    public HKBuffDefine.HKBuffStage buffStage;

    public List<HKEffectDataBase> effectList = new List<HKEffectDataBase>();
}

/// <summary>
/// Buff 声效控制
/// </summary>
[Serializable]
public class BuffAudioStage
{
    public HKBuffDefine.HKBuffStage buffStage;

    public List<HKAudioDataBase> buffSounds = new List<HKAudioDataBase>();
}
