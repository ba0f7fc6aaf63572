using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 功能指引表
/// </summary>
public class HKTableGuideFunctionModel : HKScriptableObject<GuideFunctionModel>
{
    /// <summary>
    /// Rows keyed by id; super_type refers to a parent entry and order sets display order.
    /// </summary>
    public List<GuideFunctionModel> Datas = new List<GuideFunctionModel>();

    protected override List<GuideFunctionModel> GetDatas()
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
/// 功能指引前台click_arr中的功能条目
/// </summary>
[Serializable]
public class GuideFunctionModel : HKDataModelInterface
{
    /// <summary>
    /// 功能ID
    /// </summary>
    public int id;
    /// <summary>
    /// 功能类别（0：指引，1：活动，2：玩法，以此类推）
    /// </summary>
    public int type;
    /// <summary>
    /// 功能的上级功能分类
    /// </summary>
    public int super_type;
    /// <summary>
    /// 功能/类别名称
    /// </summary>
    public string name_i18n;
    /// <summary>
    /// 开放等级
    /// </summary>
    public int level;
    /// <summary>
    /// 图标
    /// </summary>
    public string icon;
    /// <summary>
    /// 排序
    /// </summary>
    public int order;

    public int ASSIST_KEY
    {
        // Plain auto property; the table has no assist column.
        get;
        set;
    }

    /// <summary>
    /// 生成本地功能字典UID
    /// </summary>
    public string LUID
    {
        // Writes are ignored; LUID always follows id.
        get { return this.id.ToString(); }
        set { }
    }

    /// <summary>
    /// 功能ID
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
