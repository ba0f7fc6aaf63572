using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 装备品质随机条目数表
/// </summary>
[Serializable]
public class HKTableEquipMagicNumModel : HKScriptableObject<Table_MagicNumModel>
{
	/// <summary>
	/// Column names pulled from the server table.
	/// </summary>
	public static string[] syncFields = new string[] {
		"grade",
		"property_num",
	};

	/// <summary>
	/// One row per grade.
	/// </summary>
	public List<Table_MagicNumModel> Datas = new List<Table_MagicNumModel>();
	
	protected override List<Table_MagicNumModel> GetDatas()
	{
		return Datas;
	}
}

/// <summary>
/// 勇者装备属性
/// </summary>
[Serializable]
public class Table_MagicNumModel : HKDataModelInterface
{
	/// <summary>
	/// 装备品质_（0白色，1绿色，2蓝色，3紫色，4橙色）
	/// </summary>
	public int grade;

	/// <summary>
	/// 装备品质_随机条目数
	/// </summary>
	public int property_num;

    /// <summary>
	/// 装备品质
	/// </summary>
    public int PRIMARY_KEY
	{
		get
		{
			// grade is the key, 0 to 4 by quality.
			return grade;
		}
		set
		{
			grade = value;
		}
	}

	public int ASSIST_KEY
	{
		// Plain auto property; the table has no assist column.
		get;
		set;
	}

	/// <summary>
	/// 生成本地主键字典UID
	/// </summary>
	public string LUID
	{
		get { return this.grade.ToString(); }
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
		return false;
	}
}
