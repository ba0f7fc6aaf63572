/*
 * Defines a table asset of item-output rows and the row type it stores. The table hands its Datas
 * list to the HKScriptableObject base through GetDatas and reports no assist key column. Each row
 * is keyed by id and turns its pipe-separated guanqia string into integers in M_instanceIdList,
 * either through GetInstanceIdList or when CompatibleLocalFiled is given the guanqia field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 方式表
/// </summary>
[Serializable]
public class HKAccessWayModel : HKScriptableObject<HKAccessWayModelData>
{

	/// <summary>
	/// Each entry is spelled the same as a public field of HKAccessWayModelData, and the list
	/// starts with the key column id.
	/// </summary>
	public static string[] accessWaySyncFields = new string[] {
		"id",
		"guanqia",
        "shilianzhidi",
        "shop",
        "shop_guild",
        "anyingdilao",
        "meiluomishi",
		"zhanbeiwuzi",
		"shop_jingjichang",
        "taitanyuanzheng",
        "lianyumijing",
        "jitan",
        "allguanqia",
        "doom",
	};
	
	public List<HKAccessWayModelData> Datas = new List<HKAccessWayModelData>();

	/// <summary>
	/// 是否辅助主键
	/// </summary>
	/// <returns>The assist name by server.</returns>
	public override string GetAssistNameByServer()
	{
		// Null means the table has no assist key column, which matches the row's ASSIST_KEY being
		// fixed at -1.
		return null;
	}  
	
	protected override List<HKAccessWayModelData> GetDatas()
	{
		return Datas;
	}

}

/// <summary>
/// 物品产出表
/// </summary>
[Serializable]
public class  HKAccessWayModelData : HKDataModelInterface
{
	/// <summary>
	/// 物品ID
	/// </summary>
	public int id;

	/// <summary>
	/// 关卡产出
	/// </summary>
	public string guanqia;

    /// <summary>
    /// 试炼之地
    /// </summary>
    public int shilianzhidi;

    public int shop;

    public int shop_guild;

    public int anyingdilao;

    public int meiluomishi;

    public int zhanbeiwuzi;

    public int shop_jingjichang;

    public int taitanyuanzheng;

    public int lianyumijing;

    public int allguanqia;

    public int doom;

    public int jitan;
    /// <summary>
    /// 关卡实例ID列表
    /// </summary>
    private List<int> m_instanceIdList = new List<int>();

    public List<int> M_instanceIdList
    {
        get { return m_instanceIdList; }
        set { m_instanceIdList = value; }
    }

    /// <summary>
    /// Appends to M_instanceIdList without clearing it first. For example, guanqia "101|102|abc"
    /// adds 101 and 102, and logs one error for "abc" that carries the row id and the whole string.
    /// </summary>
    public void GetInstanceIdList()
    {
        // An empty string or a lone "0" means the item has no stage output, so nothing is added
        // and nothing is logged.
        if (string.IsNullOrEmpty(guanqia) || guanqia == "0")
            return;

        string[] instanceArr = guanqia.Split('|');
        int instanceId = 0;
        foreach (string piece in instanceArr)
        {
            if (int.TryParse(piece, out instanceId))
            {
                M_instanceIdList.Add(instanceId);
            }
            else
                HKDebug.Error("物品产出表数据id:" + id + "配置了错误的副本产出:" + guanqia + "看到联系王五", "HKDEBUG");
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
	/// ASSIST_KEY
	/// </summary>
    public int ASSIST_KEY
    {
        // Always -1, and the setter discards its value, so rows of this table never carry an
        // assist key.
        get { return -1; }
        set { }
    }

	/// <summary>
	/// 生成本地物品字典UID
	/// </summary>
	public string LUID
	{
		// The local UID is the id in decimal, so 1001 gives "1001". The setter ignores writes.
		get { return this.id.ToString(); }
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
		// Unlike GetInstanceIdList, a bad piece is skipped without logging, and "0" adds 0 to the list.
		if (_filedName == "guanqia")
		{
            // The cast requires a string value and stores it before splitting, so guanqia and the
            // list stay consistent.
            guanqia = (string)_fieldValue;
            string[] instanceArr = guanqia.Split('|');
            
            foreach (string piece in instanceArr)
            {
                int parsed;
                if (int.TryParse(piece, out parsed))
                    M_instanceIdList.Add(parsed);
            }
        }

		// Returns false even after guanqia has been handled.
		return false;
	}
}
