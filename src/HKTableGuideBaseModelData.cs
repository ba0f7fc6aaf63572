using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Guide step table. syncFields lists the columns taken from server data, and rows are told apart
/// by subseq_index as the assist key.
/// </summary>
[System.Serializable]
public class HKTableGuideBaseModelData : HKScriptableObject<HKGuideBaseModel>
{
    /// <summary>
    /// highlight_parentName is not in this list, so it is never synced from the server.
    /// </summary>
    public  static string[] syncFields = new string[]
        {
            "id",
            "level",
            "subseq_index",
            "scene_name", 
            "script_name",
            "highlight_name",
            "tip_type1",
            "tip_type2",
            "showmask",
            "offset",
            "openwindow_auto",
            "talksomehting_start",
            "talksomehting_end",
            "event_type",
            "tip_font_i18n",
            "anchor",
            "showjoy",
            "offset_x",
            "mask_guidestart",
			"window_name",
			"highlight_offeset",
			"waittime_action",
            "showJoy_finish",
            "waittime_search",
			"pause",
			"commit"
        };

    public List<HKGuideBaseModel> Datas = new List<HKGuideBaseModel>();

    protected override List<HKGuideBaseModel> GetDatas()
    {
        return Datas;
    }


    public override string GetAssistNameByServer()
    {
        return "subseq_index";
    }
}

[System.Serializable]
public class HKGuideBaseModel:HKDataModelInterface
{
    /// <summary>
    /// 引导组id
    /// </summary>
    public int id;
    /// <summary>
    /// 触发该引导的等级
    /// </summary>
    public int level;
    /// <summary>
    /// 子引导序号（填写数字，如1，2，3，若引导步骤内无上下级关系，可以均填写1）
    /// </summary>
    public int subseq_index;
    /// <summary>
    /// 场景名 (当script_name 为步骤三的时候 那么这个值不为空)
    /// </summary>
    public string scene_name;
    /// <summary>
    /// （单步引导奖励：资源路径与步骤四一致。）
    /// </summary>
    public string script_name;
    /// <summary>
    /// 高亮的对象的名称
    /// </summary>
    public string highlight_name;

    /// <summary>
    /// 高亮对象的父节点名称
    /// </summary>
    public string highlight_parentName;

    /// <summary>
    /// 手指点击类型:1 直接找当前高亮对象上的点击方法 2 查找当前对象父节点下的方法
    /// </summary>
    public string tip_type1;

    public string tip_type2;

    /// <summary>
    /// 是否显示遮罩，1显示，0不显示。空或其他值表示不显示
    /// </summary>
    public int showmask;
    /// <summary>
    /// 动画起始坐标（X，Y，Z）
    /// </summary>
    public string offset;
    /// <summary>
    ///自动打开界面 1 自动打开 其他值表示不操作
    /// </summary>
    public string openwindow_auto;
    /// <summary>
    /// 引导开始前告诉一些东西
    /// </summary>
    public string talksomehting_start;
    /// <summary>
    /// 引导结束后告诉一些东西
    /// </summary>
    public string talksomehting_end;

    public string event_type;
    /// <summary>
    /// 显示的字体的键值 i18n
    /// </summary>
    public string tip_font_i18n;
    /// <summary>
    /// 锚点方向:1用以提示装备穿戴时左侧手指动画制定（手指方向偏左）2用以提示进入背包点击操作时右侧手指动画指定（手指方向偏右）3用以提示指定扫荡NPC触发扫荡的手指动画指定（手指方向偏左）4用以提示活动中点击需要进入的按钮时右侧手指动画指定（手指方向偏右）5用以提示活动中或计数按钮点击进入时右侧手指动画指定（手指方向偏右）
    /// </summary>
    public string anchor;

    public int showjoy;

    public float offset_x;
    /// <summary>
    /// 手指出现前遮罩是否透明处理 1表示执行 其他表示不执行  [读取决定高亮]
    /// </summary>
    public int mask_guidestart;

    public int window_name;

    /// <summary>
    /// 高亮对象的偏移
    /// </summary>
    public string highlight_offeset;

    /// <summary>
    /// 等待动作
    /// </summary>
    public float waittime_action;


    /// <summary>
    /// 引导步骤结束手指结束后，手指是否还要出现
    /// </summary>
    public int showJoy_finish;


    /// <summary>
    /// 搜索UI失败带末等待时间
    /// </summary>
    public float waittime_search;

    /// <summary>
    /// 引导步结束后，是否暂停当前引导
    /// </summary>
    public int pause;

    /// <summary>
    /// 引导结束后是否向服务器提交
    /// </summary>
    public int commit;

    /// <summary>
    /// These booleans are not set by any code in this file; they come from the serialized asset or
    /// other code.
    /// </summary>
    public bool showmask_bool;
    public bool openwindow_auto_bool;
    public bool showjoy_bool;
    public bool mask_guidestart_bool;
    public bool showJoy_finish_bool;
    public bool pause_bool;
    public bool commit_bool;
    /// <summary>
    /// 引导步骤指向的对象选择
    /// </summary>
    public GameObject m_guideObject;

    /// <summary>
    /// 引导步骤的控制
    /// </summary>
    public HKGuideCommpant m_guideCommpant;

    /// <summary>
    /// 判断是否添加过高亮
    /// </summary>
    public bool AddHighLight = false;

    /// <summary>
    /// 当前是否有剧情对话框正在显示
    /// </summary>
    public bool m_canShowHighLight;

    /// <summary>
    /// 结束时显示对话框？
    /// </summary>
    public bool m_finishShowDialog = false;

    /// <summary>
    /// 高亮的偏移值
    /// </summary>
    public Vector3 highlight_offeset_v3 = Vector3.one;

    /// <summary>
    /// 箭头的偏移值
    /// </summary>
    public Vector3 offset_v3 = Vector3.one;

    /// <summary>
    /// 是否加载剧情对话框
    /// </summary>
    public bool m_loadedDialog = false;

    /// <summary>
    /// 清理相应的标志位
    /// </summary>
    public void ClearData()
    {
        AddHighLight = false;
        m_loadedDialog = false;

        if (string.IsNullOrEmpty(talksomehting_start))
        {
            m_canShowHighLight = true;
        }
        else
        {
            m_canShowHighLight = false;
        }

        if (!string.IsNullOrEmpty(talksomehting_end))
        {
            m_finishShowDialog = true;
        }
        else
        {
            m_finishShowDialog = false;
        }
    }


    /// <summary>
    /// The group id is the primary key, so several steps share one key and are separated by
    /// ASSIST_KEY.
    /// </summary>
    public int PRIMARY_KEY
    {
        get { 
            return this.id;
        }
        set
        {
            this.id = value;
        }
    }

    public int ASSIST_KEY
    {
        get
        {
            return this.subseq_index;
        }
        set
        {
            this.subseq_index = value;
        }
    }

    /// <summary>
    /// Built from id and level; the setter ignores the value it is given.
    /// </summary>
    public string LUID
    {
        get
        {
            return this.id + "_" + this.level;
        }
        set
        {

        }
    }
    /// <summary>
    /// Always returns false, so no field gets local handling.
    /// </summary>
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue) 
    {
        
        return false;
    }
}
