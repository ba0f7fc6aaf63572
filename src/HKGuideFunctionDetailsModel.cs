using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 功能指引详情表
/// </summary>
public class HKTableGuideFunctionDetailsModel : HKScriptableObject<GuideFunctionDetailsModel>
{
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public List<GuideFunctionDetailsModel> Datas = new List<GuideFunctionDetailsModel>();

    protected override List<GuideFunctionDetailsModel> GetDatas()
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
/// 功能指引详情_功能条目
/// </summary>
[Serializable]
public class GuideFunctionDetailsModel : HKDataModelInterface
{
    /// <summary>
    /// 功能ID
    /// </summary>
    public int id;
    /// <summary>
    /// 类型（1指引，2提示）
    /// </summary>
    public int type;
    /// <summary>
    /// 功能名称
    /// </summary>
    public string name_i18n;
    /// <summary>
    /// 功能描述
    /// </summary>
    public string desc_i18n;
    /// <summary>
    /// 推荐星级（x星以上角色推荐）
    /// </summary>
    public int recommend_star;
    /// <summary>
    /// 开放等级要求
    /// </summary>
    public int level_limit;
    /// <summary>
    /// 时限描述
    /// </summary>
    public string time_limit_i18n;
    /// <summary>
    /// 图标
    /// </summary>
    public string icon;
    /// <summary>
    /// 功能挂载的NPC
    /// </summary>
    public int npc_id;
    /// <summary>
    /// 功能界面路径_指引界面ID
    /// </summary>
    public int layer_id;
    /// <summary>
    /// 功能界面路径_界面菜单ID
    /// </summary>
    public int layer_menu_id;
    /// <summary>
    /// 功能位置坐标
    /// </summary>
    public string position;

    /// <summary>
    /// 推荐类型（pve/pvp/其他）
    /// </summary>
    public int recommend_type;

    /// <summary>
    /// posotion转Vector3
    /// </summary>
    public Vector3 positionVector3;

    /// <summary>
    /// positionVector3 is not filled in this class and stays zero until set elsewhere.
    /// </summary>
    public int ASSIST_KEY
    {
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
        // No field gets local handling; false returned for all.
        return false;
    }
}
