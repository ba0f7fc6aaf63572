using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 指引评估表
/// </summary>
public class HKTableGuideEvaluateModel : HKScriptableObject<GuideEvaluateModel>
{
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public List<GuideEvaluateModel> Datas = new List<GuideEvaluateModel>();

    protected override List<GuideEvaluateModel> GetDatas()
    {
        return Datas;
    }   

    /// <summary>
    /// 设置侧调用客户端主键，参数将会使用GetPrimaryNameByServer重新读取
    /// </summary>
    /// <returns>The primary name by server.</returns>
    public override string GetPrimaryNameByServer()
    {
        // Must match the server column name, or rows will not line up with PRIMARY_KEY.
        return "id";
    }

    /// <summary>
    /// 是否辅助主键
    /// </summary>
    /// <returns>The assist name by server.</returns>
    public override string GetAssistNameByServer()
    {
        return null;
    }
}

/// <summary>
/// 指引评估条目
/// </summary>
[Serializable]
public class GuideEvaluateModel : HKDataModelInterface
{
    /// <summary>
    /// ID
    /// </summary>
    public int id;
    /// <summary>
    /// 类别
    /// </summary>
    public int type;
    /// <summary>
    /// 最小值
    /// </summary>
    public int min;
    /// <summary>
    /// 最大值
    /// </summary>
    public int max;
    /// <summary>
    /// 评估描述
    /// </summary>
    public string evaluate_i18n;


    /// <summary>
    /// Plain auto property; the table has no assist column.
    /// </summary>
    public int ASSIST_KEY
    {
        get;
        set;
    }

    /// <summary>
    /// 生成本地评估字典UID
    /// </summary>
    public string LUID
    {
        // Writes are ignored; LUID always follows id.
        get { return this.id.ToString(); }
        set { }
    }

    /// <summary>
    /// ID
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
    /// 本地结算方法
    /// </summary>
    /// <param name="_filedName"></param>
    /// <param name="_fieldValue"></param>
    /// <returns></returns>
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
