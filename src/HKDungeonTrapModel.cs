using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 陷阱表
/// </summary>
[Serializable]
public class HKDungeonTrapModel : HKScriptableObject<Table_DungeonTrapModel>
{
	/// <summary>
	/// Column names pulled from the server table; the parsed Vector3 fields and m_trapType are not
	/// among them.
	/// </summary>
	public static string[] dungeonModeSyncFields = new string[] {
		"id",
		"name_i18n",
		"icon",
		"avatarid",
		"is_output",
		"model_size",
		"trap_desc_i18n",
        "model_position",
        "model_angle",
	};

	/// <summary>
	/// Rows keyed by id, with no assist key.
	/// </summary>
	public List<Table_DungeonTrapModel> Datas = new List<Table_DungeonTrapModel>();
    /// <summary>
    /// 设置侧调用客户端主键，参数将会使用GetPrimaryNameByServer重新读取
    /// </summary>
    /// <returns>The primary name by server.</returns>
    public override string GetPrimaryNameByServer()
    {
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


	protected override List<Table_DungeonTrapModel> GetDatas()
	{
		return Datas;
	}
}

/// <summary>
/// 陷阱条目
/// </summary>
[Serializable]
public class Table_DungeonTrapModel : HKDataModelInterface
{
	/// <summary>
	/// 陷阱ID
	/// </summary>
	public int id;
	/// <summary>
	/// 名字
	/// </summary>
	public string name_i18n;
	/// <summary>
	/// 图标
	/// </summary>
	public string icon;
	/// <summary>
	/// 对应avatar表的ID（模型路径）
	/// </summary>
	public string avatarid;
	/// <summary>
	/// 是否为主产出
	/// </summary>
	public int is_output;
	/// <summary>
	/// 模型大小
	/// </summary>
	public int model_size;
    /// <summary>
    /// 陷阱介绍
    /// </summary>
    public string trap_desc_i18n;
    /// <summary>
    /// 模型位置
    /// </summary>
    public string model_position;
    /// <summary>
    /// 模型角度
    /// </summary>
    public string model_angle;
    /// <summary>
    /// 模型局部坐标
    /// </summary>
    public Vector3 local_model_position;
    /// <summary>
    /// 模型局部旋转角度
    /// </summary>
    public Vector3 local_model_angle;

    /// <summary>
    /// 陷阱类型
    /// </summary>
    public HKDungeonNetData.TrapType m_trapType;
    /// <summary>
    /// 解析数据
    /// </summary>
    public void AnalysisData()
    {
        // model_position and model_angle are "x|y|z", e.g. "0|1.5|-2" becomes (0, 1.5, -2). A null
        // string throws here.
        string[] model_positionArr = model_position.Split('|');
        string[] model_angleArr = model_angle.Split('|');
        // Any other piece count leaves the vector unchanged; a non-numeric piece makes float.Parse
        // throw.
        if (model_positionArr != null && model_positionArr.Length == 3)
        {
            local_model_position = new Vector3(float.Parse(model_positionArr[0]), float.Parse(model_positionArr[1]), float.Parse(model_positionArr[2]));
        }
        if (model_angleArr != null && model_angleArr.Length == 3)
        {
            local_model_angle = new Vector3(float.Parse(model_angleArr[0]), float.Parse(model_angleArr[1]), float.Parse(model_angleArr[2]));
        }
    }

    /// <summary>
    /// ASSIST_KEY
    /// </summary>
    public int ASSIST_KEY
    {
        get;
        set;
    }

    /// <summary>
    /// 生成本地物品字典UID
    /// </summary>
    public string LUID
    {
        get { return this.id.ToString(); }
        set { }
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
